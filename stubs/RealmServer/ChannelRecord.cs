// A stand-in for the realm server: one channel or queue of its realm, with its stored events.
using System;
using System.Collections;
using System.Collections.Generic;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase;
using com.lanritro.nirvana.nbase.events;
using nChannelAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;

namespace stubs.RealmServer
{
	/// <summary>
	/// A channel or queue the stand-in holds: its attributes and ACL (as the channel map lists them),
	/// its stored events (oldest first, at most the capacity when it has one), the next event id, its
	/// subscribed sessions and its counters. Members lock the record.
	/// The space of an event that leaves the store (purged, or dropped past the capacity) stays
	/// reserved for the store: later events fill it first, and it counts as used space until
	/// freeUnusedSpace releases it.
	/// </summary>
	public class ChannelRecord
	{
		private readonly nSecureChannel myChannel;
		private readonly bool isStatusChannel;
		private readonly List<nPublished> myEvents = new List<nPublished>();
		private readonly List<ServerConnection> mySubscribers = new List<ServerConnection>();
		private readonly List<JoinRecord> myJoins = new List<JoinRecord>();
		private long myNextEID;
		private long myUsedSpace;
		private long myUnusedSpace;
		private long myTotalPublished;
		private long myTotalConsumed;
		private long myTotalSubscribers;

		/// <param name="channel">the attributes (unique id set) and ACL</param>
		/// <param name="initialEID">the id the first event published gets</param>
		/// <param name="statusChannel">true for the realm's status channel, whose events reach
		/// subscribers as nStatusEvent</param>
		public ChannelRecord(nSecureChannel channel, long initialEID, bool statusChannel)
		{
			myChannel = channel;
			myNextEID = initialEID;
			isStatusChannel = statusChannel;
		}

		public virtual string getName()
		{
			return myChannel.Name;
		}

		public virtual long getUniqueId()
		{
			return myChannel.getAttributes().getUniqueId();
		}

		public virtual bool isQueue()
		{
			return myChannel.getAttributes().getChannelMode() == nChannelAttributes.QUEUE_TYPE;
		}

		/// <summary>
		/// The channel's attributes and ACL, as the channel map sends them.
		/// </summary>
		public virtual nSecureChannel getSecureChannel()
		{
			return myChannel;
		}

		public virtual nChannelAttributes getAttributes()
		{
			return myChannel.getAttributes();
		}

		/// <summary>
		/// Stores an event under the next event id (dropping the oldest beyond the capacity) and
		/// sends it to every subscriber; returns the stored event.
		/// </summary>
		public virtual nPublished publish(string tag, byte[] data, nEventProperties properties)
		{
			lock (this)
			{
				nPublished evt = new nPublished(getUniqueId(), myNextEID++, tag, data, properties);
				myEvents.Add(evt);
				long reused = Math.Min(sizeOf(evt), myUnusedSpace);
				myUnusedSpace -= reused;
				myUsedSpace += sizeOf(evt) - reused;
				myTotalPublished++;
				dropBeyondCapacity();
				foreach (ServerConnection con in mySubscribers.ToArray())
				{
					deliver(con, evt);
				}
				return evt;
			}
		}

		/// <summary>
		/// Adds a join from this channel; false when one to the same destination exists.
		/// </summary>
		public virtual bool addJoin(JoinRecord join, nChannelAttributes destination)
		{
			lock (this)
			{
				if (findJoin(destination) != null)
				{
					return false;
				}
				myJoins.Add(join);
				return true;
			}
		}

		/// <summary>
		/// The join from this channel to the destination (unique id, else name; and realm), or null.
		/// </summary>
		public virtual JoinRecord findJoin(nChannelAttributes destination)
		{
			lock (this)
			{
				foreach (JoinRecord join in myJoins)
				{
					if (join.leadsTo(destination))
					{
						return join;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Removes a join; false when it was not there.
		/// </summary>
		public virtual bool removeJoin(JoinRecord join)
		{
			lock (this)
			{
				return myJoins.Remove(join);
			}
		}

		/// <summary>
		/// The joins from this channel (a copy).
		/// </summary>
		public virtual List<JoinRecord> getJoins()
		{
			lock (this)
			{
				return new List<JoinRecord>(myJoins);
			}
		}

		/// <summary>
		/// Subscribes the session from event id eid on: sends reply, then every stored event from
		/// eid on, then each later event as it is published. A session subscribed already starts
		/// again from eid.
		/// </summary>
		public virtual void subscribe(ServerConnection con, long eid, nEvent reply)
		{
			lock (this)
			{
				mySubscribers.Remove(con);
				con.send(reply);
				foreach (nPublished evt in myEvents)
				{
					if (evt.getEID() >= eid)
					{
						deliver(con, evt);
					}
				}
				mySubscribers.Add(con);
				myTotalSubscribers++;
			}
		}

		/// <summary>
		/// Drops every subscriber (the store is deleted).
		/// </summary>
		public virtual void unsubscribeAll()
		{
			lock (this)
			{
				mySubscribers.Clear();
			}
		}

		/// <summary>
		/// The sessions subscribed now (a copy).
		/// </summary>
		public virtual List<ServerConnection> getSubscribers()
		{
			lock (this)
			{
				return new List<ServerConnection>(mySubscribers);
			}
		}

		/// <summary>
		/// Stops sending events to the session; false when it was not subscribed.
		/// </summary>
		public virtual bool unsubscribe(ServerConnection con)
		{
			lock (this)
			{
				return mySubscribers.Remove(con);
			}
		}

		/// <summary>
		/// The id the last published event got (-1 when none was ever published).
		/// </summary>
		public virtual long getLastEID()
		{
			lock (this)
			{
				return myNextEID - 1;
			}
		}

		/// <summary>
		/// The id of the newest event still stored (-1 when none is).
		/// </summary>
		public virtual long getLastStoredEID()
		{
			lock (this)
			{
				return myEvents.Count == 0 ? -1 : myEvents[myEvents.Count - 1].getEID();
			}
		}

		/// <summary>
		/// Removes the stored events with startEID &lt;= id &lt;= endEID; returns how many.
		/// </summary>
		public virtual long purge(long startEID, long endEID)
		{
			lock (this)
			{
				long purged = 0;
				for (int i = myEvents.Count - 1; i >= 0; i--)
				{
					long eid = myEvents[i].getEID();
					if (eid >= startEID && eid <= endEID)
					{
						removeAt(i);
						purged++;
					}
				}
				return purged;
			}
		}

		/// <summary>
		/// Gives the store a new capacity (0: no limit), time to live and storage type, dropping the
		/// oldest stored events beyond the capacity; returns the attributes it had before.
		/// </summary>
		public virtual nChannelAttributes changeAttributes(int capacity, long ttl, int type)
		{
			lock (this)
			{
				nChannelAttributes before = ChannelRequests.copy(myChannel.getAttributes());
				myChannel.getAttributes().setMaxEvents(capacity);
				myChannel.getAttributes().setTTL(ttl);
				myChannel.getAttributes().setType(type);
				dropBeyondCapacity();
				return before;
			}
		}

		/// <summary>
		/// Releases the space reserved by events that left the store; returns how many bytes.
		/// </summary>
		public virtual long freeUnusedSpace()
		{
			lock (this)
			{
				long freed = myUnusedSpace;
				myUsedSpace -= freed;
				myUnusedSpace = 0;
				myEvents.TrimExcess();
				return freed;
			}
		}

		private void dropBeyondCapacity()
		{
			int capacity = myChannel.getAttributes().getMaxEvents();
			while (capacity > 0 && myEvents.Count > capacity)
			{
				removeAt(0);
			}
		}

		/// <summary>
		/// Takes a stored event out; its space stays reserved for the store.
		/// </summary>
		private void removeAt(int index)
		{
			myUnusedSpace += sizeOf(myEvents[index]);
			myEvents.RemoveAt(index);
		}

		/// <summary>
		/// Events ever published to it.
		/// </summary>
		public virtual long getTotalPublished()
		{
			lock (this)
			{
				return myTotalPublished;
			}
		}

		/// <summary>
		/// Events ever sent to its subscribers.
		/// </summary>
		public virtual long getTotalConsumed()
		{
			lock (this)
			{
				return myTotalConsumed;
			}
		}

		/// <summary>
		/// The stored events (a copy, oldest first).
		/// </summary>
		public virtual List<nPublished> getEvents()
		{
			lock (this)
			{
				return new List<nPublished>(myEvents);
			}
		}

		/// <summary>
		/// The channel's counters as one "ChannelStatus" record; realm is this realm's name, which
		/// the counters of its joins carry.
		/// </summary>
		public virtual nChannelStatus getStatus(string realm)
		{
			lock (this)
			{
				ArrayList joins = new ArrayList();
				foreach (JoinRecord join in myJoins)
				{
					joins.Add(join.getCounter(getName(), realm));
				}
				int capacity = myChannel.getAttributes().getMaxEvents();
				int free = capacity > 0 ? (int) (100 - (100L * myEvents.Count) / capacity) : 100;
				// every stored event is held in memory, so every read is a cache hit
				return new nChannelStatus(getUniqueId(), getLastEID(), myEvents.Count, myUsedSpace, free, 1.0f,
					mySubscribers.Count, myTotalSubscribers, myTotalPublished, myTotalConsumed, joins);
			}
		}

		private void deliver(ServerConnection con, nPublished evt)
		{
			con.send(isStatusChannel ? new nStatusEvent(evt) : evt);
			myTotalConsumed++;
		}

		private static long sizeOf(nPublished evt)
		{
			return (evt.getData() == null ? 0 : evt.getData().Length) + (evt.getTag() == null ? 0 : evt.getTag().Length);
		}
	}
}
