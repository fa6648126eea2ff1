using System;
using System.Collections.Generic;
using com.lanritro.foundation.io;
using nConsumeEvent = com.lanritro.nirvana.client.nConsumeEvent;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Reads up to a number of a queue's events, oldest first, starting after a given event id,
	/// without taking them off the queue. The reply is the same event with the events found (with
	/// their ids) and whether the queue holds more after the last one.
	/// </summary>
	public class nQueuePeekRequest : nSynchronous
	{
		private long myQueueId;
		private long myAfterEID;
		private int myCount;
		private List<nConsumeEvent> myEvents = new List<nConsumeEvent>();
		private bool myHasMore;

		public nQueuePeekRequest() : base(nId.QUEUE_PEEK_ID)
		{
		}

		/// <param name="queueId">the queue's unique id</param>
		/// <param name="afterEID">only events with a higher id are read (-1 for the start)</param>
		/// <param name="count">the most events to read</param>
		public nQueuePeekRequest(long queueId, long afterEID, int count) : base(nId.QUEUE_PEEK_ID)
		{
			myQueueId = queueId;
			myAfterEID = afterEID;
			myCount = count;
		}

		public virtual long getQueueId()
		{
			return myQueueId;
		}

		public virtual long getAfterEID()
		{
			return myAfterEID;
		}

		public virtual int getCount()
		{
			return myCount;
		}

		public virtual List<nConsumeEvent> getEvents()
		{
			return myEvents;
		}

		public virtual bool hasMore()
		{
			return myHasMore;
		}

		/// <summary>
		/// Sets the result the server replies with.
		/// </summary>
		public virtual void setResult(List<nConsumeEvent> events, bool hasMore)
		{
			myEvents = events;
			myHasMore = hasMore;
		}

		/// <summary>
		/// Order: queue id, after-event id, count, the events with their ids (see nEventBatch), more flag.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myQueueId = eis.readLong();
			myAfterEID = eis.readLong();
			myCount = eis.readInt();
			myEvents = nEventBatch.read(eis, true);
			myHasMore = eis.readBoolean();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeLong(myQueueId);
			eos.writeLong(myAfterEID);
			eos.writeInt(myCount);
			nEventBatch.write(eos, myEvents, true);
			eos.writeBoolean(myHasMore);
		}
	}
}
