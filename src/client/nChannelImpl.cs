using System;
using System.Collections.Generic;
using com.lanritro.nirvana.nbase.events;
using nbaseAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// What a channel or queue handle stands on: the store's attributes and the session, and the
	/// requests about the store, each sent through the session and answered by the server (errors
	/// come back as exceptions, see nSession.request).
	/// </summary>
	public class nChannelImpl
	{
		private nbaseAttributes myAttributes;
		private readonly nSession mySession;

		public nChannelImpl(nbaseAttributes attributes, nSession session)
		{
			if (attributes == null || session == null)
			{
				throw new nIllegalArgumentException("A channel needs its attributes and a session");
			}
			myAttributes = attributes;
			mySession = session;
		}

		public virtual nbaseAttributes getAttributes()
		{
			return myAttributes;
		}

		public virtual nSession getSession()
		{
			return mySession;
		}

		public virtual long getUniqueId()
		{
			return myAttributes.getUniqueId();
		}

		/// <summary>
		/// The id the last published event got (-1 when none was).
		/// </summary>
		public virtual long getLastEID()
		{
			return mySession.request<nLastEIDRequest>(new nLastEIDRequest(getUniqueId())).getLastEID();
		}

		/// <summary>
		/// The id of the last event still stored (-1 when none is).
		/// </summary>
		public virtual long getLastStoredEID()
		{
			return mySession.request<nLastEIDRequest>(new nLastEIDRequest(getUniqueId())).getLastStoredEID();
		}

		/// <summary>
		/// Removes the stored events with ids from startEid to endEid; returns how many there were.
		/// </summary>
		public virtual long purgeEvents(long startEid, long endEid)
		{
			if (endEid < startEid)
			{
				throw new nIllegalArgumentException("Purge range " + startEid + " to " + endEid + " is empty");
			}
			return mySession.request<nPurgeRequest>(new nPurgeRequest(getUniqueId(), startEid, endEid)).getPurgedCount();
		}

		/// <summary>
		/// Publishes the events as one transaction; returns the id the last one got.
		/// </summary>
		public virtual long publish(List<nConsumeEvent> events)
		{
			return mySession.request<nPublishRequest>(new nPublishRequest(getUniqueId(), events)).getLastEID();
		}

		/// <summary>
		/// Pushes the events onto the queue as one transaction; returns the id the last one got.
		/// </summary>
		public virtual long push(List<nConsumeEvent> events)
		{
			return mySession.request<nPublishRequest>(new nQueuePushRequest(getUniqueId(), events)).getLastEID();
		}

		/// <summary>
		/// Up to count of the queue's events after afterEid, without taking them.
		/// </summary>
		public virtual nQueuePeekRequest peek(long afterEid, int count)
		{
			return mySession.request<nQueuePeekRequest>(new nQueuePeekRequest(getUniqueId(), afterEid, count));
		}

		/// <summary>
		/// Joins this channel to dest (see nJoinRequest for the arguments).
		/// </summary>
		public virtual void join(nAbstractChannel dest, bool routed, int hopCount, string selector, bool allowPurge, bool archival)
		{
			if (dest == null)
			{
				throw new nIllegalArgumentException("No join destination supplied");
			}
			mySession.request<nJoinRequest>(new nJoinRequest(getUniqueId(), dest.getAttributesAsSeenFrom(mySession), routed, hopCount, selector, allowPurge, archival));
		}

		public virtual void deleteJoin(nAbstractChannel dest)
		{
			if (dest == null)
			{
				throw new nIllegalArgumentException("No join destination supplied");
			}
			mySession.request<nDeleteJoinRequest>(new nDeleteJoinRequest(getUniqueId(), dest.getAttributesAsSeenFrom(mySession)));
		}

		public virtual nJoinInformation[] getJoinInformation()
		{
			return mySession.request<nJoinInfoRequest>(new nJoinInfoRequest(getUniqueId())).getJoins().ToArray();
		}

		/// <summary>
		/// Subscribes the session to the channel's events from eid on (the server then pushes them).
		/// </summary>
		public virtual void subscribe(long eid, string selector)
		{
			mySession.request<nUserSubscribe>(new nUserSubscribe(myAttributes, eid, selector, -1, -1, false));
		}

		public virtual void unsubscribe()
		{
			mySession.request<nUnsubscribeRequest>(new nUnsubscribeRequest(getUniqueId()));
		}

		/// <summary>
		/// Asks for (or, with false, stops) the notices of connections using the channel.
		/// </summary>
		public virtual void subscribeConnections(bool subscribe)
		{
			mySession.request<nConnectionSubscribe>(new nConnectionSubscribe(myAttributes, subscribe));
		}
	}
}
