using System;
using com.lanritro.nirvana.nbase.events;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// A handle on a channel of the session's server: its events (last ids, purge, subscribers), its
	/// joins and its connection listener. Every call is a request to the server through the session.
	/// </summary>
	public class nChannel : nAbstractChannel
	{
		public nChannel(nChannelImpl channel) : base(channel)
		{
		}

		/// <summary>
		/// Sends an event through the channel's session (see nSession.writeEvent).
		/// </summary>
		public virtual nEvent writeEvent(nEvent evt)
		{
			return getSession().writeEvent(evt);
		}

		/// <summary>
		/// A copy of the channel's attributes.
		/// </summary>
		public virtual nChannelAttributes getChannelAttributes()
		{
			return new nChannelAttributes(getAttributes());
		}

		/// <summary>
		/// The session's record of the channel (its subscribers); made when the session has none.
		/// </summary>
		public virtual nClientChannelList getChannelList()
		{
			return getSession().getChannelList(myChannel);
		}

		public virtual long getLastEID()
		{
			return myChannel.getLastEID();
		}

		public virtual long getLastStoredEID()
		{
			return myChannel.getLastStoredEID();
		}

		public virtual void purgeEvents(long startEid, long endEid)
		{
			myChannel.purgeEvents(startEid, endEid);
		}

		/// <summary>
		/// Subscribes the listener to the channel's events from eid on. If the server refuses, the
		/// listener is taken off again and the refusal thrown.
		/// </summary>
		public virtual void addSubscriber(nEventListener listener, long eid)
		{
			addSubscriber(listener, null, eid);
		}

		public virtual void addSubscriber(nEventListener listener, string selector, long eid)
		{
			nClientChannelList list = getChannelList();
			list.addSub(listener, (nChannelQueue) myChannel);
			try
			{
				myChannel.subscribe(eid, selector);
			}
			catch (Exception)
			{
				list.removeSub(listener);
				throw;
			}
		}

		/// <summary>
		/// Takes the listener off; when it was the last one, the session's subscription ends too.
		/// </summary>
		public virtual void removeSubscriber(nEventListener listener)
		{
			nClientChannelList list = getChannelList();
			if (!list.removeSub(listener) && list.isSubscribed())
			{
				list.setSubscription(false, list.getNextEID(), null);
				myChannel.unsubscribe();
			}
		}

		/// <summary>
		/// Sets the listener told of connections using the channel (one per channel and session).
		/// </summary>
		public virtual void addConnectionListener(nChannelConnectionListener listener)
		{
			nClientChannelList list = getChannelList();
			list.setConnectionListener(listener);
			try
			{
				myChannel.subscribeConnections(true);
			}
			catch (Exception)
			{
				list.setConnectionListener(null);
				throw;
			}
		}

		public virtual void removeConnectionListener()
		{
			nClientChannelList list = getChannelList();
			if (list.getConnectionListener() != null)
			{
				list.setConnectionListener(null);
				myChannel.subscribeConnections(false);
			}
		}

		/// <summary>
		/// Joins every event of this channel to dest (not routed on, no hop limit; purges are passed on
		/// unless dest is a queue).
		/// </summary>
		public virtual void joinChannel(nAbstractChannel dest)
		{
			joinChannel(dest, false, -1, null, !(dest is nQueue));
		}

		/// <summary>
		/// Joins the events that pass the selector to dest.
		/// </summary>
		public virtual void joinChannel(nAbstractChannel dest, string selector)
		{
			joinChannel(dest, false, -1, selector, !(dest is nQueue));
		}

		public virtual void joinChannel(nAbstractChannel dest, bool isRouted, int hopCount, string selector)
		{
			joinChannel(dest, isRouted, hopCount, selector, !(dest is nQueue));
		}

		/// <param name="isRouted">whether events may travel on over dest's own joins</param>
		/// <param name="hopCount">how many joins an event may cross (-1 = no limit)</param>
		/// <param name="selector">the filter on event properties, or null</param>
		/// <param name="allowPurge">whether purges of this channel are passed on (never to a queue)</param>
		public virtual void joinChannel(nAbstractChannel dest, bool isRouted, int hopCount, string selector, bool allowPurge)
		{
			myChannel.join(dest, isRouted, hopCount, selector, allowPurge && !(dest is nQueue), false);
		}

		/// <summary>
		/// An archive join: the events that pass the selector are kept on the queue dest.
		/// </summary>
		public virtual void joinChannelToArchive(nAbstractChannel dest, string selector)
		{
			if (!(dest is nQueue))
			{
				throw new nIllegalArgumentException("An archive join needs a queue as destination");
			}
			myChannel.join(dest, false, -1, selector, false, true);
		}

		public virtual void deleteJoin(nAbstractChannel dest)
		{
			myChannel.deleteJoin(dest);
		}

		public virtual nJoinInformation[] getJoinInformation()
		{
			return myChannel.getJoinInformation();
		}
	}
}
