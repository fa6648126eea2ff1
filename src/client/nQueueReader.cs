using System;
using System.Collections.Generic;
using com.lanritro.nirvana.nbase.events;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// Reads a queue's events, oldest first, without taking them off the queue (peek).
	/// </summary>
	public class nQueueReader
	{
		private readonly nQueue myQueue;

		public nQueueReader(nQueue queue, nQueueReaderContext context)
		{
			if (queue == null)
			{
				throw new nIllegalArgumentException("No queue supplied to the reader");
			}
			myQueue = queue;
		}

		/// <summary>
		/// A context for peeks of up to count events each, from the start of the queue.
		/// </summary>
		public static nQueuePeekContext createContext(int count)
		{
			return new nQueuePeekContext(count);
		}

		/// <summary>
		/// The next events after the last one the context has read (at most its count; none when the
		/// queue holds no more), and moves the context on past them.
		/// </summary>
		public virtual nConsumeEvent[] peek(nQueuePeekContext pc)
		{
			nQueuePeekRequest reply = myQueue.myChannel.peek(pc.getLastEID(), pc.getCount());
			List<nConsumeEvent> events = reply.getEvents();
			nConsumeEvent[] result = new nConsumeEvent[events.Count];
			long last = pc.getLastEID();
			for (int i = 0; i < events.Count; i++)
			{
				nConsumeEvent evt = events[i];
				result[i] = new nConsumeEvent(evt.getEventTag(), evt.getEventData(), evt.getProperties(), evt.getEventID(), myQueue.getName());
				last = Math.Max(last, evt.getEventID());
			}
			pc.update(last, reply.hasMore());
			return result;
		}
	}
}
