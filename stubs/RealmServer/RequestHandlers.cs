// A stand-in for the realm server: its answers to the requests sessions send.
using System;
using System.Collections;
using System.Collections.Generic;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.io;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase;
using com.lanritro.nirvana.nbase.events;
using nChannelAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;
using nId = com.lanritro.nirvana.nbase.events.nId;
using nAdminId = com.lanritro.nirvana.nAdmin.events.nId;

namespace stubs.RealmServer
{
	/// <summary>
	/// Answers each request from the realm's state (RealmState) and changes it. A reply carries the
	/// request's id. Before login only nLogin is accepted; a request the stand-in has no answer for,
	/// or that fails, gets nExceptionEvent (the client's nExceptionFactory ids), a refused one
	/// nSecurity.
	/// </summary>
	public partial class RequestHandlers
	{
		/// <summary>Exception id of a request the stand-in does not serve (a plain client exception).</summary>
		public const int sUnsupported = 0;

		private readonly RealmServer myServer;
		private readonly RealmState myState;
		private readonly ChannelRequests myChannelRequests;

		public RequestHandlers(RealmServer server, RealmState state)
		{
			myServer = server;
			myState = state;
			myChannelRequests = new ChannelRequests(this, state);
		}

		/// <summary>
		/// Ends what the handlers opened (sessions to other realms).
		/// </summary>
		public virtual void close()
		{
			myChannelRequests.close();
			closeCluster();
		}

		/// <summary>
		/// Tells every logged-in session of a change, inside an nAdminContainer (admin sessions hand
		/// it to their admin listener; other sessions ignore it).
		/// </summary>
		public virtual void pushAdmin(nEvent change)
		{
			audit(change);
			nAdminContainer container = new nAdminContainer(change);
			foreach (ServerConnection con in myServer.getSessions())
			{
				con.send(container);
			}
		}

		/// <summary>
		/// Answers one request: the reply is sent unless the handler sent it itself.
		/// </summary>
		public virtual void handle(ServerConnection con, nEvent request)
		{
			nEvent reply;
			beginRequest(con, request);
			try
			{
				if (!con.isLoggedIn() && !(request is nLogin))
				{
					reply = new nSecurity("Log in before any other request");
				}
				else
				{
					reply = dispatch(con, request);
				}
			}
			catch (Exception e)
			{
				fLogger.log.report(fLog.DEBUG, "RealmServer " + myState.getName() + ": request " + request.getId() + " failed: " + e);
				reply = new nExceptionEvent(sUnsupported, e.Message);
			}
			endRequest(con, request, reply);
			if (reply == null)
			{
				return;
			}
			if (reply is nSynchronous && request is nSynchronous)
			{
				((nSynchronous) reply).setRequestId(((nSynchronous) request).getRequestId());
			}
			con.send(reply);
		}

		/// <summary>
		/// Called when a session's connection closes.
		/// </summary>
		public virtual void sessionClosed(ServerConnection con)
		{
			int left = forgetConnection(con);
			myState.sessionClosed(con);
			if (con.isLoggedIn())
			{
				pushConnectionUpdate(con, left);
				dataStreamEnded(con);
			}
		}

		private nEvent dispatch(ServerConnection con, nEvent request)
		{
			switch (request.getId())
			{
				case nId.LOGIN_ID:
					return login(con, (nLogin) request);
				case nId.USER_FIND_ID:
					return findChannel((nUserFind) request);
				case nId.USER_SUBSCRIBE_ID:
					return subscribe(con, (nUserSubscribe) request);
				case nId.CONNECTION_SUBSCRIBE_ID:
					return connectionSubscribe(con, (nConnectionSubscribe) request);
				case nId.TIMEOUT_UPDATE_ID:
					return clientTimeouts((nTimeOutUpdate) request);
				case nId.LAST_EID_ID:
					return lastEID((nLastEIDRequest) request);
				case nId.UNSUBSCRIBE_ID:
					return unsubscribe(con, (nUnsubscribeRequest) request);
				case nId.MASTER_REALM_ID:
					((nMasterRealmRequest) request).setMaster(myState.getMasterRealm());
					return request;
				case nId.DATA_GROUP_ID:
					return dataGroups(con, (nDataGroupEvent) request);
				case nId.CHANNEL_CHANGE_ATTRIBUTES_ID:
					return changeAttributes((nChangeAttributes) request);
				case 44:
					return channelMaintenance((nChannelMaintenance) request);
				case 105:
					return diagnostic((nDiagEvent) request);
				case 52:
					return new nConfiguration(52, myState.getConfiguration());
				case 53:
					return changeConfiguration((nConfiguration) request);
				case 55:
					nServerMap map = new nServerMap();
					map.setHostName(myState.getHost());
					map.setRealmName(myState.getName());
					return map;
				case 56:
					return realmMap();
				case 57:
					return channelMap((nChannelMap) request);
				case nAdminId.SECURITY_REQUEST_NODE_ID:
					return changeAclEntries((nACLEntryRequests) request);
				case nAdminId.CHANNEL_SET_ACL_ID: case nAdminId.REALM_SET_ACL_ID: case nAdminId.CONTAINER_SET_ACL_ID:
					return setAcl((nSecurityEvent) request);
				case nAdminId.GROUPS_EVENT_ID:
					return groups((nGroupEvent) request);
				case 82:
					nGetAdapters adapters = new nGetAdapters();
					adapters.setAdapters(myState.getInterfaces());
					return adapters;
				case 83:
					return new nPluginRequest(myState.getPlugins());
				case nAdminId.ADAPTER_MANAGEMENT_ID:
					return manageAdapters((nManageAdapters) request);
				case nAdminId.ADAPTER_CONTROL_ID:
					return controlAdapters((nControlAdapters) request);
				case nAdminId.INTERFACE_VIAS_SET_ACL_ID:
					return interfaceVias((nSecurityEvent) request);
				case nAdminId.CLUSTER_REQUEST_EVENT_ID:
					return cluster((nClusterRequest) request);
				case nAdminId.CLUSTER_EVENT_ID:
					return clusterEvent((nClusterEvent) request);
				case nAdminId.REMOTE_INTEREST_EVENT_ID:
					return remoteInterest((nRemoteInterestEvent) request);
				case 43:
					return removeConnection((nDisconnectionRequestEvent) request);
				case 77:
					return logListener(con, (nLogEvent) request);
				case 78:
					return auditListener(con, (nAuditEvent) request);
				case nAdminId.ZONE_EVENT_ID:
					return zone((nZoneEvent) request);
				case nAdminId.SCHEDULER_REQUEST_EVENT_ID:
					return scheduler((nSchedulerRequest) request);
				case 28:
					return joinInformation();
				default:
					nEvent reply = myChannelRequests.handle(request);
					return reply != null ? reply : unsupported(request);
			}
		}

		private static nEvent unsupported(nEvent request)
		{
			string name = nEventFactory.getDefault().getName(request.getId());
			return new nExceptionEvent(sUnsupported, "The realm server does not serve " + (name == null ? "event " + request.getId() : name) + " requests");
		}

		/// <summary>
		/// Lets the user in when the realm ACL gives its subject ("user@client host") the access
		/// permission, and, once MaxNoOfConnections sessions are logged in, the permission to
		/// override that count; the reply names the realm and how it was reached.
		/// </summary>
		private nEvent login(ServerConnection con, nLogin request)
		{
			string subject = request.getUser() + "@" + con.getHost();
			string refusal = null;
			if (!myState.hasRealmPermission(subject, RealmState.sAccessBit))
			{
				refusal = "Subject " + subject + " may not access realm " + myState.getName();
			}
			else if (myState.getMaxConnections() >= 0 && myServer.getSessions().Count >= myState.getMaxConnections()
				&& !myState.hasRealmPermission(subject, RealmState.sOverrideConnectionCountBit))
			{
				refusal = "Realm " + myState.getName() + " has its maximum of " + myState.getMaxConnections() + " connections";
			}
			if (refusal != null)
			{
				myServer.countRefused();
				return new nSecurity(refusal);
			}
			con.loggedIn(subject);
			myState.connectionOpened();
			pushConnectionUpdate(con, nConnectionUpdate.NEW_CONNECTION);
			dataStreamStarted(con, request);
			return new nLogin(request, myState.getName(), myState.getRemoteId());
		}

		private nEvent findChannel(nUserFind request)
		{
			ChannelRecord record = myState.findChannel(request.getChannelAttributes().getName());
			if (record == null)
			{
				return channelNotFound(request.getChannelAttributes().getName());
			}
			return new nUserFind(ChannelRequests.copy(record.getAttributes()));
		}

		/// <summary>
		/// The channel named by unique id, or by name when the id is 0.
		/// </summary>
		internal ChannelRecord findChannel(nChannelAttributes attributes)
		{
			return attributes.getUniqueId() != 0 ? myState.findChannel(attributes.getUniqueId()) : myState.findChannel(attributes.getName());
		}

		private nEvent subscribe(ServerConnection con, nUserSubscribe request)
		{
			ChannelRecord record = findChannel(request.getChannelAttributes());
			if (record == null)
			{
				return channelNotFound(request.getChannelAttributes().getName());
			}
			// the record sends the reply before the stored events
			subscribeAndTell(record, con, request.getEID(), request);
			return null;
		}

		private nEvent unsubscribe(ServerConnection con, nUnsubscribeRequest request)
		{
			ChannelRecord record = myState.findChannel(request.getChannelId());
			if (record == null)
			{
				return channelNotFound("with id " + request.getChannelId());
			}
			unsubscribeAndTell(record, con);
			return request;
		}

		private nEvent lastEID(nLastEIDRequest request)
		{
			ChannelRecord record = myState.findChannel(request.getChannelId());
			if (record == null)
			{
				return channelNotFound("with id " + request.getChannelId());
			}
			request.setResult(record.getLastEID(), record.getLastStoredEID());
			return request;
		}

		/// <summary>
		/// Realm-wide connection updates (unique id -1): the session is told of every session that is
		/// logged in now and, from then on, of each that logs in or leaves. A channel's unique id asks
		/// for the sessions using that channel (channelConnectionSubscribe).
		/// </summary>
		private nEvent connectionSubscribe(ServerConnection con, nConnectionSubscribe request)
		{
			if (request.getChannelAttributes().getUniqueId() != -1)
			{
				return channelConnectionSubscribe(con, request);
			}
			con.setConnectionListener(request.isSubscribe());
			con.send(request);
			if (request.isSubscribe())
			{
				foreach (ServerConnection other in myServer.getSessions())
				{
					con.send(connectionUpdate(0, other, nConnectionUpdate.NEW_CONNECTION));
				}
			}
			return null;
		}

		private void pushConnectionUpdate(ServerConnection con, int state)
		{
			nConnectionUpdate update = connectionUpdate(0, con, state);
			foreach (ServerConnection listener in myServer.getConnections())
			{
				if (listener != con && listener.getConnectionListener())
				{
					listener.send(update);
				}
			}
		}

		/// <summary>
		/// An update about the session: realm-wide (channel id 0) or about the channel with that unique id.
		/// </summary>
		private static nConnectionUpdate connectionUpdate(long channelId, ServerConnection con, int state)
		{
			return new nConnectionUpdate(channelId, state, con.getId(), new fSubject(con.getSubject()), "nsp");
		}

		/// <summary>
		/// A configuration change (53): the valid changes take effect (the status interval among
		/// them), every session is told of the changed groups (53) and the reply holds them.
		/// </summary>
		private nEvent changeConfiguration(nConfiguration request)
		{
			ArrayList changed = myState.changeConfiguration(request.getConfigObjects());
			if (changed.Count > 0)
			{
				nConfiguration update = new nConfiguration(53, changed);
				audit(update);
				foreach (ServerConnection other in myServer.getSessions())
				{
					other.send(update);
				}
			}
			return new nConfiguration(53, changed);
		}

		/// <summary>
		/// The realm map: this realm (mount point "/", its address and realm ACL) and the realms added
		/// to it.
		/// </summary>
		private nEvent realmMap()
		{
			nRealmMap map = new nRealmMap();
			foreach (nSecureRealm realm in myState.getRealms())
			{
				map.addRealm(realm);
			}
			return map;
		}

		/// <summary>
		/// The channel map: every channel and queue a client sees, or the one named in the request
		/// (an empty list when there is none of that name).
		/// </summary>
		private nEvent channelMap(nChannelMap request)
		{
			string name = request.getRequestChannel();
			nChannelMap map = new nChannelMap(name);
			if (name == null)
			{
				foreach (ChannelRecord record in myState.getChannels())
				{
					map.addChannel(record.getSecureChannel());
				}
			}
			else
			{
				ChannelRecord record = myState.findChannel(name);
				if (record != null)
				{
					map.addChannel(record.getSecureChannel());
				}
			}
			return map;
		}

		private nEvent groups(nGroupEvent request)
		{
			if (request.getType() != nGroupEvent.GET_GROUPS)
			{
				return changeGroups(request);
			}
			nGroupEvent reply = new nGroupEvent(nGroupEvent.GET_GROUPS);
			reply.setGroups(myState.getSecurityGroups());
			return reply;
		}

		internal static nEvent channelNotFound(string name)
		{
			return new nExceptionEvent(nExceptionFactory.CHANNEL_NOT_FOUND, "No channel or queue " + name);
		}

		/// <summary>
		/// No channel or queue as the attributes name it: by name, or by unique id when they have none.
		/// </summary>
		internal static nEvent channelNotFound(nChannelAttributes attributes)
		{
			return channelNotFound(attributes.getName() != null ? attributes.getName() : "with id " + attributes.getUniqueId());
		}
	}
}
