using System;
using System.Collections;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// One record of the "ChannelStatus" stream: the counters of a channel or queue (by unique id) and
	/// its join counters, each "source:destination@realm>count".
	/// </summary>
	public class nChannelStatus
	{
		private long myUniqueId;
		private long myLastEID;
		private long myCurrentNumberOfEvents;
		private long myUsedSpace;
		private int myPercentageFreeInStore;
		private float myCacheHitRatio;
		private long myCurrentNoOfConnections;
		private long myTotalNoOfConnections;
		private long myTotalPublished;
		private long myTotalConsumed;
		private ArrayList myJoins = new ArrayList();

		public nChannelStatus()
		{
		}

		/// <param name="uniqueId">the channel's unique id</param>
		/// <param name="lastEID">the id of its last event</param>
		/// <param name="currentNumberOfEvents">the events it holds</param>
		/// <param name="usedSpace">the bytes its store uses</param>
		/// <param name="percentageFreeInStore">the share of its store that is free</param>
		/// <param name="cacheHitRatio">the share of reads served from memory</param>
		/// <param name="currentNoOfConnections">its current subscribers</param>
		/// <param name="totalNoOfConnections">all subscribers it has had</param>
		/// <param name="totalPublished">all events published to it</param>
		/// <param name="totalConsumed">all events consumed from it</param>
		/// <param name="joins">its join counters, strings "source:destination@realm>count"</param>
		public nChannelStatus(long uniqueId, long lastEID, long currentNumberOfEvents, long usedSpace, int percentageFreeInStore, float cacheHitRatio,
			long currentNoOfConnections, long totalNoOfConnections, long totalPublished, long totalConsumed, ArrayList joins)
		{
			myUniqueId = uniqueId;
			myLastEID = lastEID;
			myCurrentNumberOfEvents = currentNumberOfEvents;
			myUsedSpace = usedSpace;
			myPercentageFreeInStore = percentageFreeInStore;
			myCacheHitRatio = cacheHitRatio;
			myCurrentNoOfConnections = currentNoOfConnections;
			myTotalNoOfConnections = totalNoOfConnections;
			myTotalPublished = totalPublished;
			myTotalConsumed = totalConsumed;
			myJoins = joins;
		}

		public virtual long getUniqueId()
		{
			return myUniqueId;
		}

		public virtual long getLastEID()
		{
			return myLastEID;
		}

		public virtual long getCurrentNumberOfEvents()
		{
			return myCurrentNumberOfEvents;
		}

		public virtual long getUsedSpace()
		{
			return myUsedSpace;
		}

		public virtual int getPercentageFreeInStore()
		{
			return myPercentageFreeInStore;
		}

		public virtual float getCacheHitRatio()
		{
			return myCacheHitRatio;
		}

		public virtual long getCurrentNoOfConnections()
		{
			return myCurrentNoOfConnections;
		}

		public virtual long getTotalNoOfConnections()
		{
			return myTotalNoOfConnections;
		}

		public virtual long getTotalPublished()
		{
			return myTotalPublished;
		}

		public virtual long getTotalConsumed()
		{
			return myTotalConsumed;
		}

		/// <summary>
		/// The join counters, strings "source:destination@realm>count".
		/// </summary>
		public virtual ArrayList getJoins()
		{
			return myJoins;
		}

		/// <summary>
		/// Order: unique id, last event id, events, used space, free share, cache hit ratio (float bits
		/// as an int), current and total connections, published, consumed, join count and joins.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream outputStream)
		{
			outputStream.writeLong(myUniqueId);
			outputStream.writeLong(myLastEID);
			outputStream.writeLong(myCurrentNumberOfEvents);
			outputStream.writeLong(myUsedSpace);
			outputStream.writeInt(myPercentageFreeInStore);
			outputStream.writeInt(BitConverter.SingleToInt32Bits(myCacheHitRatio));
			outputStream.writeLong(myCurrentNoOfConnections);
			outputStream.writeLong(myTotalNoOfConnections);
			outputStream.writeLong(myTotalPublished);
			outputStream.writeLong(myTotalConsumed);
			outputStream.writeInt(myJoins.Count);
			foreach (object join in myJoins)
			{
				outputStream.writeString(join.ToString());
			}
		}

		public virtual void readExternal(fEventInputStream inputStream)
		{
			myUniqueId = inputStream.readLong();
			myLastEID = inputStream.readLong();
			myCurrentNumberOfEvents = inputStream.readLong();
			myUsedSpace = inputStream.readLong();
			myPercentageFreeInStore = inputStream.readInt();
			myCacheHitRatio = BitConverter.Int32BitsToSingle(inputStream.readInt());
			myCurrentNoOfConnections = inputStream.readLong();
			myTotalNoOfConnections = inputStream.readLong();
			myTotalPublished = inputStream.readLong();
			myTotalConsumed = inputStream.readLong();
			int count = inputStream.readInt();
			myJoins = new ArrayList(Math.Max(count, 0));
			for (int i = 0; i < count; i++)
			{
				myJoins.Add(inputStream.readString());
			}
		}
	}
}
