// A stand-in for the realm server: its answers to the interface (driver) requests.
using System;
using com.lanritro.foundation.drivers.configuration;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase;
using com.lanritro.nirvana.nbase.events;
using nAdminId = com.lanritro.nirvana.nAdmin.events.nId;

namespace stubs.RealmServer
{
	/// <summary>
	/// Interfaces: adding, deleting and changing them (nManageAdapters), stopping and starting them
	/// (nControlAdapters) and setting their via lists (nSecurityEvent 62). Each change is pushed to
	/// every admin session, whose interface manager follows it.
	/// </summary>
	public partial class RequestHandlers
	{
		/// <summary>
		/// Adds (the realm names an unnamed interface), deletes or changes an interface (multicast
		/// configurations among them); the reply and the push carry its configuration and status.
		/// </summary>
		private nEvent manageAdapters(nManageAdapters request)
		{
			fDriverConfig cfg = request.getConfig();
			if (cfg == null || cfg is fLoopConfig)
			{
				return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "An interface request needs the configuration of a network interface");
			}
			nDriverStatus result;
			switch (request.getCommand())
			{
				case nManageAdapters.ADD:
					result = myState.addInterface(cfg);
					if (result == null)
					{
						return new nExceptionEvent(nExceptionFactory.NAME_SPACE_CONFLICT, "Realm " + myState.getName() + " has an interface named " + cfg.Name);
					}
					break;
				case nManageAdapters.DEL:
					result = myState.removeInterface(cfg.Name);
					if (result == null)
					{
						return interfaceNotFound(cfg.Name);
					}
					break;
				case nManageAdapters.MOD:
					result = myState.modifyInterface(cfg);
					if (result == null)
					{
						return interfaceNotFound(cfg.getProtocol() + " " + cfg.Name);
					}
					break;
				default:
					return unsupported(request);
			}
			pushAdmin(new nManageAdapters(result.getConfig(), request.getCommand(), result.getStatus()));
			return new nManageAdapters(result.getConfig(), request.getCommand(), result.getStatus());
		}

		/// <summary>
		/// Stops, starts, pauses or resumes (or restarts) the named interface: its status changes.
		/// </summary>
		private nEvent controlAdapters(nControlAdapters request)
		{
			int status;
			switch (request.getCommand())
			{
				case nControlAdapters.STOP:
					status = RealmState.sInterfaceStopped;
					break;
				case nControlAdapters.START:
				case nControlAdapters.RESUME:
				case nControlAdapters.RESTART:
					status = RealmState.sInterfaceStarted;
					break;
				case nControlAdapters.PAUSE:
					status = RealmState.sInterfacePaused;
					break;
				default:
					return unsupported(request);
			}
			nDriverStatus result = myState.setInterfaceStatus(request.Name, status);
			if (result == null)
			{
				return interfaceNotFound(request.Name);
			}
			pushAdmin(new nControlAdapters(result.getConfig().Name, request.getCommand()));
			return request;
		}

		/// <summary>
		/// Makes the request's list the via list of the named interface.
		/// </summary>
		private nEvent interfaceVias(nSecurityEvent request)
		{
			if (request.isAclEntry() || request.Name == null)
			{
				return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "A via list is set whole, on an interface named in the request");
			}
			nDriverStatus result = myState.setInterfaceAcl(request.Name, request.getAcl());
			if (result == null)
			{
				return interfaceNotFound(request.Name);
			}
			fDriverConfig cfg = result.getConfig();
			pushAdmin(new nSecurityEvent(nAdminId.INTERFACE_VIAS_SET_ACL_ID, cfg.Name, cfg.getACL()));
			return new nSecurityEvent(nAdminId.INTERFACE_VIAS_SET_ACL_ID, cfg.Name, cfg.getACL());
		}

		private nEvent interfaceNotFound(string name)
		{
			return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "Realm " + myState.getName() + " has no interface " + name);
		}
	}
}
