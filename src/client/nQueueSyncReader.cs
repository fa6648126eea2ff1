using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// A queue reader whose calls return the events the queue holds at once, without waiting for more.
	/// </summary>
	public class nQueueSyncReader : nQueueReader
	{
		public nQueueSyncReader(nQueue queue, nQueueReaderContext context) : base(queue, context)
		{
		}
	}
}
