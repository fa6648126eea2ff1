using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// A handle on a queue of the session's server. Events are pushed onto it with a transaction
	/// (nTransactionFactory) and read with a reader (createReader).
	/// </summary>
	public class nQueue : nAbstractChannel
	{
		public nQueue(nChannelImpl channel) : base(channel)
		{
		}

		/// <summary>
		/// A copy of the queue's attributes.
		/// </summary>
		public virtual nChannelAttributes getQueueAttributes()
		{
			return new nChannelAttributes(getAttributes());
		}

		/// <summary>
		/// A reader that peeks at the queue's events (it does not take them).
		/// </summary>
		public virtual nQueueSyncReader createReader(nQueueReaderContext context)
		{
			return new nQueueSyncReader(this, context);
		}
	}
}
