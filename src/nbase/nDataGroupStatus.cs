using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// One record of the "DataGroupStatus" stream: the counters of a data group (by unique id).
	/// </summary>
	public class nDataGroupStatus
	{
		private long myUniqueId;
		private long myLastEID;
		private long myFanoutLatency;
		private long myTotalPublished;
		private long myTotalConsumed;
		private long myTotalNoOfConnections;

		public nDataGroupStatus()
		{
		}

		/// <param name="uniqueId">the data group's unique id</param>
		/// <param name="lastEID">the id of the last event published to it</param>
		/// <param name="fanoutLatency">the time its last event took to reach its streams</param>
		/// <param name="totalPublished">all events published to it</param>
		/// <param name="totalConsumed">all events its streams consumed</param>
		/// <param name="totalNoOfConnections">all streams it has had</param>
		public nDataGroupStatus(long uniqueId, long lastEID, long fanoutLatency, long totalPublished, long totalConsumed, long totalNoOfConnections)
		{
			myUniqueId = uniqueId;
			myLastEID = lastEID;
			myFanoutLatency = fanoutLatency;
			myTotalPublished = totalPublished;
			myTotalConsumed = totalConsumed;
			myTotalNoOfConnections = totalNoOfConnections;
		}

		public virtual long getUniqueId()
		{
			return myUniqueId;
		}

		public virtual long getLastEID()
		{
			return myLastEID;
		}

		public virtual long getFanoutLatency()
		{
			return myFanoutLatency;
		}

		public virtual long getTotalPublished()
		{
			return myTotalPublished;
		}

		public virtual long getTotalConsumed()
		{
			return myTotalConsumed;
		}

		public virtual long getTotalNoOfConnections()
		{
			return myTotalNoOfConnections;
		}

		/// <summary>
		/// Order: unique id, last event id, fanout latency, published, consumed, connections.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream outputStream)
		{
			outputStream.writeLong(myUniqueId);
			outputStream.writeLong(myLastEID);
			outputStream.writeLong(myFanoutLatency);
			outputStream.writeLong(myTotalPublished);
			outputStream.writeLong(myTotalConsumed);
			outputStream.writeLong(myTotalNoOfConnections);
		}

		public virtual void readExternal(fEventInputStream inputStream)
		{
			myUniqueId = inputStream.readLong();
			myLastEID = inputStream.readLong();
			myFanoutLatency = inputStream.readLong();
			myTotalPublished = inputStream.readLong();
			myTotalConsumed = inputStream.readLong();
			myTotalNoOfConnections = inputStream.readLong();
		}
	}
}
