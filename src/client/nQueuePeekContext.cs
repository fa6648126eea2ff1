using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// Where a run of peeks at a queue stands: how many events one peek reads, the id of the last event
	/// read, and whether the queue held more after it.
	/// </summary>
	public class nQueuePeekContext
	{
		private readonly int myCount;
		private long myLastEID = -1;
		private bool myHasMore = true;

		public nQueuePeekContext(int count)
		{
			if (count <= 0)
			{
				throw new nIllegalArgumentException("A peek must read at least one event, not " + count);
			}
			myCount = count;
		}

		public virtual int getCount()
		{
			return myCount;
		}

		/// <summary>
		/// The id of the last event read (-1 before the first peek).
		/// </summary>
		public virtual long getLastEID()
		{
			return myLastEID;
		}

		/// <summary>
		/// Whether the queue held more events after the last peek (true before the first).
		/// </summary>
		public virtual bool hasMore()
		{
			return myHasMore;
		}

		internal void update(long lastEID, bool hasMore)
		{
			myLastEID = lastEID;
			myHasMore = hasMore;
		}
	}
}
