using System;
using com.lanritro.foundation.fbase;
using nbaseAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// The channel implementation a session builds: besides the requests (nChannelImpl) it holds the
	/// queue of the channel's events waiting for its listeners, whose thread (made on the first
	/// delivery) hands them over in order. Listeners thus run off the session's reading thread and may
	/// send requests themselves.
	/// </summary>
	public class nChannelQueue : nChannelImpl, fQueueHandler
	{
		/// <summary>
		/// Deliveries waiting at which the listeners are reported as falling behind.
		/// </summary>
		private const int sHighWaterMark = 10000;
		private const int sLowWaterMark = 100;

		private readonly object myLock = new object();
		private fProcessThreadedQueue myQueue;
		private bool myClosed;

		public nChannelQueue(nbaseAttributes attributes, nSession session) : base(attributes, session)
		{
		}

		/// <summary>
		/// Queues the event for the listener.
		/// </summary>
		public virtual void deliver(nEventListener listener, nConsumeEvent evt)
		{
			deliver(delegate { listener.go(evt); });
		}

		/// <summary>
		/// Queues a call of a listener (ignored once the queue is closed).
		/// </summary>
		public virtual void deliver(Action call)
		{
			fProcessThreadedQueue queue;
			lock (myLock)
			{
				if (myClosed)
				{
					return;
				}
				if (myQueue == null)
				{
					myQueue = new fProcessThreadedQueue(this, new com.lanritro.foundation.collections.Queue<object>(), sLowWaterMark, sHighWaterMark, "Channel delivery " + getAttributes().getName());
				}
				queue = myQueue;
			}
			queue.push(call);
		}

		/// <summary>
		/// Runs a queued listener call on the queue's thread; a listener's failure is logged.
		/// </summary>
		public virtual void processObject(object obj, long queueSize, bool allowClose)
		{
			try
			{
				((Action) obj)();
			}
			catch (Exception e)
			{
				fLogger.log.report(fLog.WARN, "Channel listener failed on " + getAttributes().getName() + ": " + e.ToString());
			}
		}

		public virtual void reachedHWM()
		{
			fLogger.log.report(fLog.WARN, "Listeners of " + getAttributes().getName() + " fall behind: " + sHighWaterMark + " events waiting");
		}

		public virtual void reachedLWM()
		{
			fLogger.log.report(fLog.WARN, "Listeners of " + getAttributes().getName() + " have caught up");
		}

		/// <summary>
		/// Drops what is waiting and ends the thread; later deliveries are ignored.
		/// </summary>
		public virtual void close()
		{
			lock (myLock)
			{
				myClosed = true;
				if (myQueue != null)
				{
					myQueue.close();
				}
			}
		}
	}
}
