using System;
using System.Collections.Generic;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.nbase.events;
using nbaseAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// A session's record of one channel it has a handle on: the channel implementation, its
	/// attributes, the subscribers its events go to (each through the channel queue it subscribed
	/// with), the connection listener, and where the session's subscription stands (so it can be
	/// renewed after a reconnect).
	/// </summary>
	public class nClientChannelList
	{
		private readonly nChannelImpl myChannel;
		private nbaseAttributes myAttributes;
		private readonly List<KeyValuePair<nEventListener, nChannelQueue>> mySubscribers = new List<KeyValuePair<nEventListener, nChannelQueue>>();
		private nChannelConnectionListener myConnectionListener;
		private bool mySubscribed;
		private string mySelector;
		private long myNextEID;

		public nClientChannelList(nChannelImpl cl)
		{
			if (cl == null)
			{
				throw new nIllegalArgumentException("No channel implementation supplied");
			}
			myChannel = cl;
			myAttributes = cl.getAttributes();
		}

		public virtual nChannelImpl getChannel()
		{
			return myChannel;
		}

		public virtual nbaseAttributes getAttributes()
		{
			return myAttributes;
		}

		/// <summary>
		/// The attributes the session files the channel under (its unique id and name).
		/// </summary>
		public virtual void setAttributes(nbaseAttributes nca)
		{
			myAttributes = nca;
		}

		/// <summary>
		/// Adds a subscriber whose events are handed over by queue's thread.
		/// </summary>
		public virtual void addSub(nEventListener listener, nChannelQueue queue)
		{
			if (listener == null || queue == null)
			{
				throw new nIllegalArgumentException("A subscriber needs a listener and a channel queue");
			}
			lock (mySubscribers)
			{
				mySubscribers.Add(new KeyValuePair<nEventListener, nChannelQueue>(listener, queue));
			}
		}

		/// <summary>
		/// Removes the listener's (first) subscription; returns true while other subscribers remain.
		/// </summary>
		public virtual bool removeSub(nEventListener listener)
		{
			lock (mySubscribers)
			{
				for (int i = 0; i < mySubscribers.Count; i++)
				{
					if (mySubscribers[i].Key == listener)
					{
						mySubscribers.RemoveAt(i);
						break;
					}
				}
				return mySubscribers.Count > 0;
			}
		}

		public virtual bool hasSubscribers()
		{
			lock (mySubscribers)
			{
				return mySubscribers.Count > 0;
			}
		}

		/// <summary>
		/// Notes that the session subscribed from eid with the selector (or, with subscribed false,
		/// that it no longer is).
		/// </summary>
		public virtual void setSubscription(bool subscribed, long eid, string selector)
		{
			lock (mySubscribers)
			{
				mySubscribed = subscribed;
				mySelector = selector;
				myNextEID = eid;
			}
		}

		public virtual bool isSubscribed()
		{
			lock (mySubscribers)
			{
				return mySubscribed;
			}
		}

		/// <summary>
		/// The id to subscribe from after a reconnect: the one after the last event delivered.
		/// </summary>
		public virtual long getNextEID()
		{
			lock (mySubscribers)
			{
				return myNextEID;
			}
		}

		public virtual string getSelector()
		{
			lock (mySubscribers)
			{
				return mySelector;
			}
		}

		/// <summary>
		/// Hands the event to every subscriber, through each one's channel queue.
		/// </summary>
		public virtual void push(nConsumeEvent consumeEvt)
		{
			KeyValuePair<nEventListener, nChannelQueue>[] subscribers;
			lock (mySubscribers)
			{
				if (consumeEvt.getEventID() >= myNextEID)
				{
					myNextEID = consumeEvt.getEventID() + 1;
				}
				subscribers = mySubscribers.ToArray();
			}
			foreach (KeyValuePair<nEventListener, nChannelQueue> sub in subscribers)
			{
				sub.Value.deliver(sub.Key, consumeEvt);
			}
		}

		public virtual void setConnectionListener(nChannelConnectionListener listener)
		{
			myConnectionListener = listener;
		}

		public virtual nChannelConnectionListener getConnectionListener()
		{
			return myConnectionListener;
		}

		/// <summary>
		/// Tells the connection listener (if any) of a connection that came (state NEW_CONNECTION) or
		/// went (any other state), on the channel's queue thread.
		/// </summary>
		public virtual void connectionUpdate(nConnectionUpdate update)
		{
			nChannelConnectionListener listener = myConnectionListener;
			nChannelQueue queue = myChannel as nChannelQueue;
			if (listener == null || queue == null)
			{
				return;
			}
			if (update.getState() == nConnectionUpdate.NEW_CONNECTION)
			{
				fSubject subject = update.getSubject();
				string name = subject == null ? null : subject.getName();
				string[] names;
				if (subject == null)
				{
					names = new string[0];
				}
				else
				{
					List<string> list = new List<string>();
					foreach (fPrincipal principal in subject.getPrincipals())
					{
						list.Add(principal.getName());
					}
					if (list.Count == 0 && name != null)
					{
						list.Add(name);
					}
					names = list.ToArray();
				}
				queue.deliver(delegate { listener.newConnection(update.getConnectionId(), names, "", update.getProtocol(), name); });
			}
			else
			{
				queue.deliver(delegate { listener.delConnection(update.getConnectionId()); });
			}
		}

		/// <summary>
		/// Ends the delivery threads of the subscribers' channel queues.
		/// </summary>
		public virtual void close()
		{
			List<nChannelQueue> queues = new List<nChannelQueue>();
			lock (mySubscribers)
			{
				foreach (KeyValuePair<nEventListener, nChannelQueue> sub in mySubscribers)
				{
					if (!queues.Contains(sub.Value))
					{
						queues.Add(sub.Value);
					}
				}
			}
			if (myChannel is nChannelQueue && !queues.Contains((nChannelQueue) myChannel))
			{
				queues.Add((nChannelQueue) myChannel);
			}
			foreach (nChannelQueue queue in queues)
			{
				queue.close();
			}
		}
	}
}
