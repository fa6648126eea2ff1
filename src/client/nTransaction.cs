using System;
using System.Collections.Generic;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// A batch of events for one channel (publish) or queue (push) that the server stores all
	/// together, in order, or not at all, when the transaction is committed. A transaction commits
	/// once.
	/// </summary>
	public class nTransaction
	{
		private readonly nTransactionAttributes myAttributes;
		private readonly List<nConsumeEvent> myEvents = new List<nConsumeEvent>();
		private bool myCommitted;

		public nTransaction(nTransactionAttributes attributes)
		{
			myAttributes = attributes;
		}

		/// <summary>
		/// Adds events to publish to the transaction's channel.
		/// </summary>
		public virtual void publish(List<nConsumeEvent> p_events)
		{
			if (!(myAttributes.getDestination() is nChannel))
			{
				throw new nIllegalArgumentException("Events are published to a channel; push them onto a queue");
			}
			add(p_events);
		}

		/// <summary>
		/// Adds an event to push onto the transaction's queue.
		/// </summary>
		public virtual void push(nConsumeEvent evt)
		{
			if (!(myAttributes.getDestination() is nQueue))
			{
				throw new nIllegalArgumentException("Events are pushed onto a queue; publish them to a channel");
			}
			add(new List<nConsumeEvent> { evt });
		}

		private void add(List<nConsumeEvent> events)
		{
			lock (myEvents)
			{
				if (myCommitted)
				{
					throw new nIllegalArgumentException("The transaction has been committed");
				}
				foreach (nConsumeEvent evt in events)
				{
					if (evt == null)
					{
						throw new nIllegalArgumentException("A transaction cannot carry a null event");
					}
					myEvents.Add(evt);
				}
			}
		}

		/// <summary>
		/// Sends the events to the server, which stores them all; throws if it refuses (then none is
		/// stored) or the transaction was committed already.
		/// </summary>
		public virtual void commit()
		{
			lock (myEvents)
			{
				if (myCommitted)
				{
					throw new nIllegalArgumentException("The transaction has been committed");
				}
				nAbstractChannel dest = myAttributes.getDestination();
				List<nConsumeEvent> events = new List<nConsumeEvent>(myEvents);
				if (dest is nQueue)
				{
					dest.myChannel.push(events);
				}
				else
				{
					dest.myChannel.publish(events);
				}
				myCommitted = true;
			}
		}
	}
}
