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

namespace stubs.RealmServer
{
	/// <summary>
	/// Answers each request from the realm's state (RealmState) and changes it. A reply carries the
	/// request's id. Before login only nLogin is accepted; a request the stand-in has no answer for,
	/// or that fails, gets nExceptionEvent (the client's nExceptionFactory ids), a refused one
	/// nSecurity.
	/// </summary>
	public class RequestHandlers
	{
		/// <summary>Exception id of a request the stand-in does not serve (a plain client exception).</summary>
		public const int sUnsupported = 0;

		private readonly RealmServer myServer;
		private readonly RealmState myState;

		public RequestHandlers(RealmServer server, RealmState state)
		{
			myServer = server;
			myState = state;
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
				fLogger.log.report(3, "RealmServer " + myState.getName() + ": request " + request.getId() + " failed: " + e);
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
				case 52:
					return new nConfiguration(52, myState.getConfiguration());
				case 55:
					nServerMap map = new nServerMap();
					map.setHostName(myState.getHost());
					map.setRealmName(myState.getName());
					return map;
				case 56:
					return realmMap();
				case 57:
					return channelMap((nChannelMap) request);
				case 64:
					return groups((nGroupEvent) request);
				case 82:
					nGetAdapters adapters = new nGetAdapters();
					adapters.setAdapters(myState.getInterfaces());
					return adapters;
				case 83:
					return new nPluginRequest(myState.getPlugins());
				case 102:
					return cluster((nClusterRequest) request);
				case 111:
					return remoteInterest((nRemoteInterestEvent) request);
				case 112:
					return zone(request);
				default:
					return unsupported(request);
			}
		}

		private static nEvent unsupported(nEvent request)
		{
			string name = nEventFactory.getDefault().getName(request.getId());
			return new nExceptionEvent(sUnsupported, "The realm server does not serve " + (name == null ? "event " + request.getId() : name) + " requests");
		}

		/// <summary>
		/// Lets the user in when the realm ACL gives its subject ("user@client host") the access
		/// permission; the reply names the realm and how it was reached.
		/// </summary>
		private nEvent login(ServerConnection con, nLogin request)
		{
			string subject = request.getUser() + "@" + con.getHost();
			if (!myState.hasRealmPermission(subject, RealmState.sAccessBit))
			{
				myServer.countRefused();
				return new nSecurity("Subject " + subject + " may not access realm " + myState.getName());
			}
			con.loggedIn(subject);
			myState.connectionOpened();
			pushConnectionUpdate(con, nConnectionUpdate.NEW_CONNECTION);
			return new nLogin(request, myState.getName(), myState.getRemoteId());
		}

		private nEvent findChannel(nUserFind request)
		{
			ChannelRecord record = myState.findChannel(request.getChannelAttributes().getName());
			if (record == null)
			{
				return channelNotFound(request.getChannelAttributes().getName());
			}
			return new nUserFind(copy(record.getAttributes()));
		}

		/// <summary>
		/// The channel named by unique id, or by name when the id is 0.
		/// </summary>
		private ChannelRecord findChannel(nChannelAttributes attributes)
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
				foreach (ServerConnection other in myServer.getConnections())
				{
					if (other.isLoggedIn())
					{
						con.send(connectionUpdate(other, nConnectionUpdate.NEW_CONNECTION));
					}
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
		/// The realm map: this realm (mount point "/", its address and realm ACL).
		/// </summary>
		private nEvent realmMap()
		{
			nRealmMap map = new nRealmMap();
			map.addRealm(myState.getSecureRealm());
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
				return unsupported(request);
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

		private nEvent remoteInterest(nRemoteInterestEvent request)
		{
			if (request.getCommand() != nRemoteInterestEvent.GET)
			{
				return unsupported(request);
			}
			return new nRemoteInterestEvent(nRemoteInterestEvent.GET, myState.getRemoteInterest());
		}

		/// <summary>
		/// The zone the realm is in (command 0, get); no zone gives a reply without names.
		/// </summary>
		private nEvent zone(nEvent request)
		{
			if (zoneCommand(request) != ZoneReply.sGet)
			{
				return unsupported(request);
			}
			return new ZoneReply(ZoneReply.sGet, myState.getZoneName(), myState.getZoneId());
		}

		/// <summary>
		/// The command of an nZoneEvent request (a class internal to the library), read from its wire
		/// form: the int after the request id.
		/// </summary>
		private static int zoneCommand(nEvent request)
		{
			System.IO.MemoryStream bytes = new System.IO.MemoryStream();
			request.writeExternal(new fEventOutputStream(bytes));
			fEventInputStream eis = new fEventInputStream(new System.IO.MemoryStream(bytes.ToArray()));
			eis.readInt();
			return eis.readInt();
		}

		private static nEvent channelNotFound(string name)
		{
			return new nExceptionEvent(nExceptionFactory.CHANNEL_NOT_FOUND, "No channel or queue " + name);
		}

		private static nChannelAttributes copy(nChannelAttributes attributes)
		{
			nChannelAttributes copied = new nChannelAttributes();
			copied.copy(attributes);
			return copied;
		}

		/// <summary>
		/// The zone reply in nAdmin.events.nZoneEvent's wire form (that class is internal to the
		/// library): int command, long presence flag, then zone name and unique id when present.
		/// </summary>
		private sealed class ZoneReply : nSynchronous
		{
			/// <summary>nZoneEvent.ZONE_GET</summary>
			internal const int sGet = 0;
			private readonly int myCommand;
			private readonly string myZoneName;
			private readonly string myZoneId;

			internal ZoneReply(int command, string zoneName, string zoneId) : base(112)
			{
				myCommand = command;
				myZoneName = zoneName;
				myZoneId = zoneId;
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
		}
	}
}
