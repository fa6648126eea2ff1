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
		}

		/// <summary>
		/// Tells every logged-in session of a change, inside an nAdminContainer (admin sessions hand
		/// it to their admin listener; other sessions ignore it).
		/// </summary>
		public virtual void pushAdmin(nEvent change)
		{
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
			myState.sessionClosed(con);
			if (con.isLoggedIn())
			{
				pushConnectionUpdate(con, nConnectionUpdate.CONNECTION_GONE);
				pushDataGroupEvent(new nDataGroupEvent(nDataGroupEvent.STREAM_DELETED, myState.getDefaultGroupId(), 0, con.getId(), false));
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
					// the stand-in keeps no per-session timeouts: the change is acknowledged
					return request;
				case nClientRequestId.LAST_EID_ID:
					return lastEID((nLastEIDRequest) request);
				case nClientRequestId.UNSUBSCRIBE_ID:
					return unsubscribe(con, (nUnsubscribeRequest) request);
				case nClientRequestId.MASTER_REALM_ID:
					((nMasterRealmRequest) request).setMaster(myState.getMasterRealm());
					return request;
				case nClientRequestId.DATA_GROUP_ID:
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
				case nAdminId.REMOTE_INTEREST_EVENT_ID:
					return remoteInterest((nRemoteInterestEvent) request);
				case nAdminId.ZONE_EVENT_ID:
					return zone(request);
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
			pushDataGroupEvent(new nDataGroupEvent(nDataGroupEvent.STREAM_ADDED, myState.getDefaultGroupId(), 0, con.getId(), false));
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
			record.subscribe(con, request.getEID(), request);
			return null;
		}

		private nEvent unsubscribe(ServerConnection con, nUnsubscribeRequest request)
		{
			ChannelRecord record = myState.findChannel(request.getChannelId());
			if (record == null)
			{
				return channelNotFound("with id " + request.getChannelId());
			}
			record.unsubscribe(con);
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
		/// logged in now and, from then on, of each that logs in or leaves.
		/// </summary>
		private nEvent connectionSubscribe(ServerConnection con, nConnectionSubscribe request)
		{
			if (request.getChannelAttributes().getUniqueId() != -1)
			{
				return unsupported(request);
			}
			con.setConnectionListener(request.isSubscribe());
			con.send(request);
			if (request.isSubscribe())
			{
				foreach (ServerConnection other in myServer.getSessions())
				{
					con.send(connectionUpdate(other, nConnectionUpdate.NEW_CONNECTION));
				}
			}
			return null;
		}

		private void pushConnectionUpdate(ServerConnection con, int state)
		{
			nConnectionUpdate update = connectionUpdate(con, state);
			foreach (ServerConnection listener in myServer.getConnections())
			{
				if (listener != con && listener.getConnectionListener())
				{
					listener.send(update);
				}
			}
		}

		private static nConnectionUpdate connectionUpdate(ServerConnection con, int state)
		{
			return new nConnectionUpdate(0, state, con.getId(), new fSubject(con.getSubject()), "nsp");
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
				foreach (ServerConnection other in myServer.getSessions())
				{
					other.send(update);
				}
			}
			return new nConfiguration(53, changed);
		}

		/// <summary>
		/// The data groups (command LIST): the default group, read only, holding every logged-in
		/// session's data stream (named by connection id). The session is then told of streams that
		/// come and go.
		/// </summary>
		private nEvent dataGroups(ServerConnection con, nDataGroupEvent request)
		{
			if (request.getCommand() != nDataGroupEvent.LIST)
			{
				return unsupported(request);
			}
			nDataGroupEvent.GroupRecord group = new nDataGroupEvent.GroupRecord(myState.getDefaultGroupId(), RealmState.sDefaultGroupName, true);
			foreach (ServerConnection other in myServer.getSessions())
			{
				group.myStreams.Add(other.getId());
			}
			List<nDataGroupEvent.GroupRecord> records = new List<nDataGroupEvent.GroupRecord>();
			records.Add(group);
			request.setRecords(records);
			request.setDefaultGroupId(myState.getDefaultGroupId());
			con.setDataGroupListener(true);
			return request;
		}

		private void pushDataGroupEvent(nDataGroupEvent evt)
		{
			foreach (ServerConnection listener in myServer.getConnections())
			{
				if (listener.getDataGroupListener())
				{
					listener.send(evt);
				}
			}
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

		/// <summary>
		/// The cluster status (command 20) in the form nClusterRequest reads: a realm in no cluster
		/// answers with the empty cluster name and no members.
		/// </summary>
		private nEvent cluster(nClusterRequest request)
		{
			if (request.getCommand() != nClusterRequest.sGetMembers)
			{
				return unsupported(request);
			}
			nClusterRequest reply = new nClusterRequest(nClusterRequest.sGetMembers);
			reply.setClusterName(myState.getClusterName() == null ? "" : myState.getClusterName());
			return reply;
		}

		/// <summary>
		/// Remote interest: GET lists the entries; ADD adds (or updates, by channel name), DELETE
		/// removes and REPLACE replaces them all, and sessions are told of the change.
		/// </summary>
		private nEvent remoteInterest(nRemoteInterestEvent request)
		{
			switch (request.getCommand())
			{
				case nRemoteInterestEvent.GET:
					return new nRemoteInterestEvent(nRemoteInterestEvent.GET, myState.getRemoteInterest());
				case nRemoteInterestEvent.ADD:
				case nRemoteInterestEvent.DELETE:
				case nRemoteInterestEvent.REPLACE:
					myState.changeRemoteInterest(request.getCommand(), request.getEntries());
					pushAdmin(new nRemoteInterestEvent(request.getCommand(), request.getEntries()));
					return request;
				default:
					return unsupported(request);
			}
		}

		/// <summary>
		/// The zone: GET answers with the zone the realm is in (no names when none); SET (and
		/// REPLACE) put it in the request's zone, REMOVE takes it out; sessions are told of a change.
		/// </summary>
		private nEvent zone(nEvent request)
		{
			ZoneReply zone = ZoneReply.read(request);
			switch (zone.getCommand())
			{
				case ZoneReply.sGet:
					return new ZoneReply(ZoneReply.sGet, myState.getZoneName(), myState.getZoneId());
				case ZoneReply.sSet:
				case ZoneReply.sReplace:
					if (zone.getZoneName() == null)
					{
						return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "A zone needs a name and an id");
					}
					myState.setZone(zone.getZoneName(), zone.getZoneId());
					break;
				case ZoneReply.sRemove:
					myState.setZone(null, null);
					break;
				default:
					return unsupported(request);
			}
			pushAdmin(zone);
			return new ZoneReply(zone.getCommand(), myState.getZoneName(), myState.getZoneId());
		}

		private static nEvent channelNotFound(string name)
		{
			return new nExceptionEvent(nExceptionFactory.CHANNEL_NOT_FOUND, "No channel or queue " + name);
		}

		/// <summary>
		/// A zone event in nAdmin.events.nZoneEvent's wire form (that class is internal to the
		/// library): int command, long presence flag, then zone name and unique id when present.
		/// </summary>
		private sealed class ZoneReply : nSynchronous
		{
			/// <summary>nZoneEvent.ZONE_GET, ZONE_SET, ZONE_REMOVE and ZONE_REPLACE.</summary>
			internal const int sGet = 0;
			internal const int sSet = 1;
			internal const int sRemove = 2;
			internal const int sReplace = 3;
			private int myCommand;
			private string myZoneName;
			private string myZoneId;

			internal ZoneReply(int command, string zoneName, string zoneId) : base(nAdminId.ZONE_EVENT_ID)
			{
				myCommand = command;
				myZoneName = zoneName;
				myZoneId = zoneId;
			}

			/// <summary>
			/// The fields of an nZoneEvent request, through its wire form.
			/// </summary>
			internal static ZoneReply read(nEvent request)
			{
				System.IO.MemoryStream bytes = new System.IO.MemoryStream();
				request.writeExternal(new fEventOutputStream(bytes));
				ZoneReply zone = new ZoneReply(0, null, null);
				zone.readExternal(new fEventInputStream(new System.IO.MemoryStream(bytes.ToArray())));
				return zone;
			}

			internal int getCommand()
			{
				return myCommand;
			}

			internal string getZoneName()
			{
				return myZoneName;
			}

			internal string getZoneId()
			{
				return myZoneId;
			}

			public override void performWrite(fEventOutputStream eos)
			{
				base.performWrite(eos);
				eos.writeInt(myCommand);
				eos.writeLong(myZoneName != null && myZoneId != null ? 1 : 0);
				if (myZoneName != null && myZoneId != null)
				{
					eos.writeString(myZoneName);
					eos.writeString(myZoneId);
				}
			}

			public override void performRead(fEventInputStream eis)
			{
				base.performRead(eis);
				myCommand = eis.readInt();
				if (eis.readLong() != 0)
				{
					myZoneName = eis.readString();
					myZoneId = eis.readString();
				}
			}
		}
	}
}
