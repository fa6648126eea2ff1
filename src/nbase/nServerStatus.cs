using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// A realm's state as its status channel publishes it (the data of an event on
	/// /RealmSpecific/NirvanaStatusChannel): realm name, server and start time, memory, threads and
	/// the event and connection totals. The library only parses it.
	/// </summary>
	public class nServerStatus
	{
		private string myRealmName;
		private long myServerTime;
		private long myStartTime;
		private long myFreeMemory;
		private long myTotalMemory;
		private int myThreads;
		private long myTotalPublished;
		private long myTotalConsumed;
		private long myCurrentConnections;

		public nServerStatus()
		{
		}

		public nServerStatus(string realmName, long serverTime, long startTime, long freeMemory, long totalMemory, int threads,
			long totalPublished, long totalConsumed, long currentConnections)
		{
			myRealmName = realmName;
			myServerTime = serverTime;
			myStartTime = startTime;
			myFreeMemory = freeMemory;
			myTotalMemory = totalMemory;
			myThreads = threads;
			myTotalPublished = totalPublished;
			myTotalConsumed = totalConsumed;
			myCurrentConnections = currentConnections;
		}

		/// <summary>
		/// Order: realm name, server time, start time, free and total memory, threads, published,
		/// consumed, connections.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream oos)
		{
			oos.writeString(myRealmName);
			oos.writeLong(myServerTime);
			oos.writeLong(myStartTime);
			oos.writeLong(myFreeMemory);
			oos.writeLong(myTotalMemory);
			oos.writeInt(myThreads);
			oos.writeLong(myTotalPublished);
			oos.writeLong(myTotalConsumed);
			oos.writeLong(myCurrentConnections);
		}

		public virtual void readExternal(fEventInputStream ois)
		{
			myRealmName = ois.readString();
			myServerTime = ois.readLong();
			myStartTime = ois.readLong();
			myFreeMemory = ois.readLong();
			myTotalMemory = ois.readLong();
			myThreads = ois.readInt();
			myTotalPublished = ois.readLong();
			myTotalConsumed = ois.readLong();
			myCurrentConnections = ois.readLong();
		}
	}
}
