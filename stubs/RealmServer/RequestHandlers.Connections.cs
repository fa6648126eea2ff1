// A stand-in for the realm server: who is told of sessions using a channel, sessions that close, and connections an admin removes.
using System;
using System.Collections.Generic;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase.events;

namespace stubs.RealmServer
{
	/// <summary>
	/// Connection updates for a channel: a session that sent nConnectionSubscribe with the channel's
	/// unique id is told (nConnectionUpdate 76 with that id) of the sessions subscribed to the channel
	/// now and of each that subscribes to it or leaves it later. A session that closes is told gone
	/// (state 1) when an admin removed it (nDisconnectionRequestEvent 43), else closed by its client
	/// (state 2); it leaves its channels and its listeners are forgotten.
	/// </summary>
	public partial class RequestHandlers
	{
		/// <summary>The sessions told of connections to each channel (by unique id).</summary>
		private readonly Dictionary<long, List<ServerConnection>> myChannelConnectionListeners = new Dictionary<long, List<ServerConnection>>();
		/// <summary>Connections an admin removed, until they have closed.</summary>
		private readonly HashSet<ServerConnection> myRemoved = new HashSet<ServerConnection>();

		/// <summary>
		/// nConnectionSubscribe for a channel: the session is told (after the reply) of the sessions
		/// subscribed to it, or, unsubscribing, of no more.
		/// </summary>
		private nEvent channelConnectionSubscribe(ServerConnection con, nConnectionSubscribe request)
		{
			ChannelRecord record = myState.findChannel(request.getChannelAttributes().getUniqueId());
			if (record == null)
			{
				return channelNotFound("with id " + request.getChannelAttributes().getUniqueId());
			}
			lock (myChannelConnectionListeners)
			{
				List<ServerConnection> listeners;
				if (!myChannelConnectionListeners.TryGetValue(record.getUniqueId(), out listeners))
				{
					listeners = new List<ServerConnection>();
					myChannelConnectionListeners[record.getUniqueId()] = listeners;
				}
				listeners.Remove(con);
				con.send(request);
				if (request.isSubscribe())
				{
					listeners.Add(con);
					foreach (ServerConnection subscriber in record.getSubscribers())
					{
						con.send(connectionUpdate(record.getUniqueId(), subscriber, nConnectionUpdate.NEW_CONNECTION));
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Subscribes the session to the channel (the record sends the reply); the channel's connection
		/// listeners are told when the session was not subscribed before.
		/// </summary>
		private void subscribeAndTell(ChannelRecord record, ServerConnection con, long eid, nEvent reply)
		{
			bool subscribed = record.getSubscribers().Contains(con);
			record.subscribe(con, eid, reply);
			if (!subscribed)
			{
				tellChannelListeners(record, con, nConnectionUpdate.NEW_CONNECTION);
			}
		}

		/// <summary>
		/// Unsubscribes the session from the channel; the channel's connection listeners are told when
		/// it was subscribed.
		/// </summary>
		private void unsubscribeAndTell(ChannelRecord record, ServerConnection con)
		{
			if (record.unsubscribe(con))
			{
				tellChannelListeners(record, con, nConnectionUpdate.CONNECTION_CLOSED);
			}
		}

		private void tellChannelListeners(ChannelRecord record, ServerConnection con, int state)
		{
			lock (myChannelConnectionListeners)
			{
				List<ServerConnection> listeners;
				if (myChannelConnectionListeners.TryGetValue(record.getUniqueId(), out listeners))
				{
					nConnectionUpdate update = connectionUpdate(record.getUniqueId(), con, state);
					foreach (ServerConnection listener in listeners)
					{
						listener.send(update);
					}
				}
			}
		}

		/// <summary>
		/// Before the realm forgets a session whose connection closed: the listeners of the channels it
		/// was subscribed to are told it left, its own listeners are forgotten, and the log tells of it.
		/// Returns the state connection updates give it: gone when an admin removed it, else closed by
		/// its client.
		/// </summary>
		private int forgetConnection(ServerConnection con)
		{
			int state;
			lock (myRemoved)
			{
				state = myRemoved.Remove(con) ? nConnectionUpdate.CONNECTION_GONE : nConnectionUpdate.CONNECTION_CLOSED;
			}
			foreach (ChannelRecord record in myState.getChannels())
			{
				if (record.getSubscribers().Contains(con))
				{
					tellChannelListeners(record, con, state);
				}
			}
			lock (myChannelConnectionListeners)
			{
				foreach (List<ServerConnection> listeners in myChannelConnectionListeners.Values)
				{
					listeners.Remove(con);
				}
			}
			forgetLogListener(con);
			forgetAuditListener(con);
			log(describe(con) + (state == nConnectionUpdate.CONNECTION_GONE ? ": connection removed" : ": connection closed"), sAccessTag);
			return state;
		}

		/// <summary>
		/// nDisconnectionRequestEvent: closes the named connection, whose session sees it dropped. No
		/// redirection is sent (the client library has no event to carry one), which the log notes when
		/// one was asked for. Nothing is answered (the request is not synchronous); an unknown id is
		/// logged as an error.
		/// </summary>
		private nEvent removeConnection(nDisconnectionRequestEvent request)
		{
			ServerConnection target = myServer.getConnections().Find(delegate (ServerConnection con) { return con.getId().Equals(request.getConnectionID()); });
			if (target == null)
			{
				log("No connection " + request.getConnectionID() + " to remove", sErrorTag);
				return null;
			}
			if (request.sendRedirection())
			{
				noteForLog("no realm to redirect " + target.getId() + " to");
			}
			lock (myRemoved)
			{
				myRemoved.Add(target);
			}
			noteForLog("removed " + target.getId());
			target.close();
			return null;
		}
	}
}
