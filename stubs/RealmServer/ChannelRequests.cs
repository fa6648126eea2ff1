// A stand-in for the realm server: its answers to the channel, queue, join and realm requests.
using System;
using System.Collections.Generic;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nbase;
using com.lanritro.nirvana.nbase.events;
using nChannelAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;
using nId = com.lanritro.nirvana.nbase.events.nId;

namespace stubs.RealmServer
{
	/// <summary>
	/// The client library's store requests (ids 20-35, see nId): create, delete and list
	/// channels and queues; publish, push, peek and purge events; add, delete and list joins; add
	/// and delete known realms. Each answers from the realm's state and changes it; admin sessions
	/// are told of each change inside an nAdminContainer. Events published to a channel pass on
	/// through its joins, to stores of this realm or, as a client session, of another realm.
	/// </summary>
	public class ChannelRequests
	{
		private readonly RequestHandlers myHandlers;
		private readonly RealmState myState;
		private readonly Dictionary<string, nSession> myRemoteSessions = new Dictionary<string, nSession>(StringComparer.OrdinalIgnoreCase);

		public ChannelRequests(RequestHandlers handlers, RealmState state)
		{
			myHandlers = handlers;
			myState = state;
		}

		/// <summary>
		/// The reply to a store request, or null when the id is not one of them.
		/// </summary>
		public virtual nEvent handle(nEvent request)
		{
			switch (request.getId())
			{
				case nId.CREATE_CHANNEL_ID:
					return create((nCreateChannelRequest) request);
				case nId.DELETE_CHANNEL_ID:
					return delete((nDeleteChannelRequest) request);
				case nId.CHANNEL_LIST_ID:
					return list((nChannelListRequest) request);
				case nId.PUBLISH_ID:
				case nId.QUEUE_PUSH_ID:
					return publish((nPublishRequest) request);
				case nId.PURGE_ID:
					return purge((nPurgeRequest) request);
				case nId.QUEUE_PEEK_ID:
					return peek((nQueuePeekRequest) request);
				case nId.JOIN_ID:
					return join((nJoinRequest) request);
				case nId.DELETE_JOIN_REQUEST_ID:
					return deleteJoin((nDeleteJoinRequest) request);
				case nId.JOIN_INFO_ID:
					return joinInfo((nJoinInfoRequest) request);
				case nId.ADD_REALM_ID:
					return addRealm((nAddRealmRequest) request);
				case nId.DELETE_REALM_ID:
					return deleteRealm((nDeleteRealmRequest) request);
				default:
					return null;
			}
		}

		/// <summary>
		/// Closes the sessions opened to other realms for their joins.
		/// </summary>
		public virtual void close()
		{
			List<nSession> sessions;
			lock (myRemoteSessions)
			{
				sessions = new List<nSession>(myRemoteSessions.Values);
				myRemoteSessions.Clear();
			}
			foreach (nSession session in sessions)
			{
				try
				{
					session.close();
				}
				catch (Exception e)
				{
					fLogger.log.report(fLog.DEBUG, "RealmServer " + myState.getName() + ": closing a session to another realm: " + e.Message);
				}
			}
		}

		/// <summary>
		/// A new channel or queue; its ACL, like the realm's at the start, lets everyone do
		/// everything. Its name is kept with a leading "/"; a dead-event store it names must exist.
		/// A negative initial event id (the caller gave none) is the default, 0.
		/// </summary>
		private nEvent create(nCreateChannelRequest request)
		{
			nChannelAttributes attributes = copy(request.getChannelAttributes());
			if (attributes.getName() == null || attributes.getName().Trim('/').Length == 0)
			{
				return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "A channel needs a name");
			}
			attributes.setName(RealmState.canonicalName(attributes.getName()));
			if (request.isQueue())
			{
				attributes.setChannelMode(nChannelAttributes.QUEUE_TYPE);
			}
			if (attributes.getDeadEventHandler() != 0 && myState.findChannel(attributes.getDeadEventHandler()) == null)
			{
				return new nExceptionEvent(nExceptionFactory.CHANNEL_NOT_FOUND, "No dead-event store with id " + attributes.getDeadEventHandler());
			}
			fAclList acl = new fAclList();
			acl.add(new fSubject(RealmState.sEveryone), RealmState.sAllPermissions);
			ChannelRecord record = myState.addChannel(attributes, acl, Math.Max(0, request.getInitialEID()));
			if (record == null)
			{
				return new nExceptionEvent(nExceptionFactory.NAME_SPACE_CONFLICT, "The name " + attributes.getName() + " is taken or does not fit the tree");
			}
			myHandlers.pushAdmin(new nMakeChannel(copy(record.getAttributes())));
			return new nCreateChannelRequest(request, copy(record.getAttributes()));
		}

		private nEvent delete(nDeleteChannelRequest request)
		{
			ChannelRecord record = myHandlers.findChannel(request.getChannelAttributes());
			if (record == null || record.isQueue() != request.isQueue() || !myState.removeChannel(record))
			{
				return RequestHandlers.channelNotFound(request.getChannelAttributes());
			}
			myHandlers.pushAdmin(new nDeleteChannel(copy(record.getAttributes())));
			return request;
		}

		private nEvent list(nChannelListRequest request)
		{
			List<nChannelAttributes> channels = new List<nChannelAttributes>();
			foreach (ChannelRecord record in myState.getChannels())
			{
				if (request.includeQueues() || !record.isQueue())
				{
					channels.Add(copy(record.getAttributes()));
				}
			}
			return new nChannelListRequest(request, channels);
		}

		/// <summary>
		/// Stores the batch under consecutive event ids (a publish to a channel, a push to a queue)
		/// and passes it on through the channel's joins.
		/// </summary>
		private nEvent publish(nPublishRequest request)
		{
			ChannelRecord record = myState.findChannel(request.getChannelId());
			bool toQueue = request.getId() == nId.QUEUE_PUSH_ID;
			if (record == null || record.isQueue() != toQueue)
			{
				return new nExceptionEvent(nExceptionFactory.CHANNEL_NOT_FOUND, "No " + (toQueue ? "queue" : "channel") + " with id " + request.getChannelId());
			}
			long[] range = store(record, request.getEvents(), new HashSet<ChannelRecord>(), -1);
			request.setStoredRange(range[0], range[1]);
			return request;
		}

		/// <summary>
		/// Stores the events in the record and in the destinations of its joins (each store once;
		/// hopsLeft -1 is no limit); returns the first and last event id the record gave them.
		/// </summary>
		private long[] store(ChannelRecord record, List<nConsumeEvent> events, HashSet<ChannelRecord> reached, int hopsLeft)
		{
			long[] range = new long[] { -1, -1 };
			reached.Add(record);
			foreach (nConsumeEvent evt in events)
			{
				nPublished stored = record.publish(evt.getEventTag(), evt.getEventData(), evt.getProperties());
				range[0] = range[0] == -1 ? stored.getEID() : range[0];
				range[1] = stored.getEID();
			}
			if (hopsLeft == 0 || events.Count == 0)
			{
				return range;
			}
			foreach (JoinRecord join in record.getJoins())
			{
				if (join.getLocal() != null)
				{
					if (!reached.Contains(join.getLocal()))
					{
						store(join.getLocal(), events, reached, hopsAfter(join, hopsLeft));
						join.passed(events.Count);
					}
				}
				else if (forward(join, events))
				{
					join.passed(events.Count);
				}
			}
			return range;
		}

		/// <summary>
		/// How many more joins events may pass after passing this one (-1: no limit): the join's own
		/// hop count and what was left before both bound it.
		/// </summary>
		private static int hopsAfter(JoinRecord join, int hopsLeft)
		{
			if (join.getHopCount() < 0)
			{
				return hopsLeft < 0 ? -1 : hopsLeft - 1;
			}
			int limit = hopsLeft < 0 ? join.getHopCount() : Math.Min(join.getHopCount(), hopsLeft);
			return Math.Max(0, limit - 1);
		}

		/// <summary>
		/// Publishes the events to a join's destination in another realm, through a client session
		/// to that realm; false (logged) when that fails.
		/// </summary>
		private bool forward(JoinRecord join, List<nConsumeEvent> events)
		{
			nChannelAttributes destination = join.getRemote();
			try
			{
				nSession session = remoteSession(destination.getRealm());
				if (destination.getUniqueId() == 0)
				{
					nEvent found = session.writeEvent(new nUserFind(copy(destination)));
					if (!(found is nUserFind))
					{
						throw new InvalidOperationException("no store " + destination.getName() + " in realm " + destination.getRealm().getName());
					}
					destination.setUniqueId(((nUserFind) found).getChannelAttributes().getUniqueId());
					destination.setChannelMode(((nUserFind) found).getChannelAttributes().getChannelMode());
				}
				nEvent reply = session.writeEvent(destination.getChannelMode() == nChannelAttributes.QUEUE_TYPE
					? new nQueuePushRequest(destination.getUniqueId(), events) : new nPublishRequest(destination.getUniqueId(), events));
				if (!(reply is nPublishRequest))
				{
					throw new InvalidOperationException("realm " + destination.getRealm().getName() + " refused the events");
				}
				return true;
			}
			catch (Exception e)
			{
				fLogger.log.report(fLog.WARN, "RealmServer " + myState.getName() + ": join to " + join.getDestinationName() + " failed: " + e.Message);
				return false;
			}
		}

		private nSession remoteSession(nRealm realm)
		{
			lock (myRemoteSessions)
			{
				nSession session;
				if (!myRemoteSessions.TryGetValue(realm.getName(), out session))
				{
					session = new nSession(new nSessionAttributes(realm.getProtocols()), (System.Net.NetworkCredential) null);
					session.init(true);
					myRemoteSessions[realm.getName()] = session;
				}
				return session;
			}
		}

		private nEvent purge(nPurgeRequest request)
		{
			ChannelRecord record = myState.findChannel(request.getChannelId());
			if (record == null)
			{
				return RequestHandlers.channelNotFound("with id " + request.getChannelId());
			}
			request.setPurgedCount(record.purge(request.getStartEID(), request.getEndEID()));
			return request;
		}

		/// <summary>
		/// Up to count queued events after afterEID, oldest first, without taking them.
		/// </summary>
		private nEvent peek(nQueuePeekRequest request)
		{
			ChannelRecord record = myState.findChannel(request.getQueueId());
			if (record == null || !record.isQueue())
			{
				return new nExceptionEvent(nExceptionFactory.CHANNEL_NOT_FOUND, "No queue with id " + request.getQueueId());
			}
			List<nConsumeEvent> events = new List<nConsumeEvent>();
			bool more = false;
			foreach (nPublished stored in record.getEvents())
			{
				if (stored.getEID() <= request.getAfterEID())
				{
					continue;
				}
				if (events.Count == request.getCount())
				{
					more = true;
					break;
				}
				events.Add(new nConsumeEvent(stored.getTag(), stored.getData(), stored.getProperties(), stored.getEID(), record.getName()));
			}
			request.setResult(events, more);
			return request;
		}

		/// <summary>
		/// A join from a channel to a store of this realm or (attributes with a realm) of another.
		/// </summary>
		private nEvent join(nJoinRequest request)
		{
			ChannelRecord source = myState.findChannel(request.getSourceId());
			nChannelAttributes destination = copy(request.getDestination());
			if (source == null || source.isQueue())
			{
				return new nExceptionEvent(nExceptionFactory.CHANNEL_NOT_FOUND, "No channel with id " + request.getSourceId());
			}
			ChannelRecord local = null;
			if (destination.getRealm() == null || destination.getRealm().getName().Equals(myState.getName(), StringComparison.OrdinalIgnoreCase))
			{
				destination.setRealm(null);
				local = myHandlers.findChannel(destination);
				if (local == null)
				{
					return RequestHandlers.channelNotFound(destination);
				}
				if (local == source)
				{
					return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "A channel cannot be joined to itself");
				}
				destination = copy(local.getAttributes());
			}
			JoinRecord join = new JoinRecord(local, local == null ? destination : null, request.getSelector(), request.getHopCount(), request.allowPurge(), request.isArchival());
			if (!source.addJoin(join, destination))
			{
				return new nExceptionEvent(nExceptionFactory.NAME_SPACE_CONFLICT, "The join from " + source.getName() + " to " + join.getDestinationName() + " exists");
			}
			myHandlers.pushAdmin(new nAddJoin(copy(source.getAttributes()), copy(destination), request.getSelector(), request.getHopCount(), request.allowPurge(), request.isArchival()));
			return request;
		}

		private nEvent deleteJoin(nDeleteJoinRequest request)
		{
			ChannelRecord source = myState.findChannel(request.getSourceId());
			JoinRecord join = source == null ? null : source.findJoin(request.getDestination());
			if (join == null || !source.removeJoin(join))
			{
				return new nExceptionEvent(nExceptionFactory.CHANNEL_NOT_FOUND, "No join from channel " + request.getSourceId() + " to " + request.getDestination().getName());
			}
			nChannelAttributes destination = join.getLocal() != null ? copy(join.getLocal().getAttributes()) : copy(join.getRemote());
			myHandlers.pushAdmin(new nDelJoin(copy(source.getAttributes()), destination));
			return request;
		}

		private nEvent joinInfo(nJoinInfoRequest request)
		{
			ChannelRecord source = myState.findChannel(request.getChannelId());
			if (source == null)
			{
				return new nExceptionEvent(nExceptionFactory.CHANNEL_NOT_FOUND, "No channel with id " + request.getChannelId());
			}
			List<nJoinInformation> joins = new List<nJoinInformation>();
			foreach (JoinRecord join in source.getJoins())
			{
				joins.Add(new nJoinInformation(join.getDestinationName(), join.getSelector(), join.getHopCount(), join.allowPurge(), join.getArchival()));
			}
			request.setJoins(joins);
			return request;
		}

		private nEvent addRealm(nAddRealmRequest request)
		{
			if (!myState.addRealm(request.getRealm()))
			{
				return new nExceptionEvent(nExceptionFactory.REALM_ALREADY_BOUND, "Realm " + request.getRealm().getName() + " is known already");
			}
			myHandlers.pushAdmin(new nRealmSubscriber(nId.CREATE_REALM_SUBSCRIBER_ID, request.getRealm()));
			return request;
		}

		private nEvent deleteRealm(nDeleteRealmRequest request)
		{
			if (!myState.removeRealm(request.getRealm().getName()))
			{
				return new nExceptionEvent(nExceptionFactory.REALM_NOT_FOUND, "Realm " + request.getRealm().getName() + " is not known");
			}
			myHandlers.pushAdmin(new nRealmSubscriber(nId.DELETE_REALM_SUBSCRIBER_ID, request.getRealm()));
			return request;
		}

		internal static nChannelAttributes copy(nChannelAttributes attributes)
		{
			nChannelAttributes copied = new nChannelAttributes();
			copied.copy(attributes);
			return copied;
		}
	}
}
