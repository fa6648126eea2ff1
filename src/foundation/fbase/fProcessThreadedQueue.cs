using System;
using System.Threading;
using com.lanritro.foundation.collections;

namespace com.lanritro.foundation.fbase
{
	/// <summary>
	/// A queue with its own thread that hands each pushed object to the handler's processObject, one
	/// at a time and in push order. When the number waiting reaches the high water mark the handler's
	/// reachedHWM is called (on the pushing thread); once it has drained down to the low water mark,
	/// reachedLWM (on the queue's thread).
	/// </summary>
	public class fProcessThreadedQueue
	{
		private readonly fQueueHandler myHandler;
		private readonly Queue<object> myQueue;
		private readonly int myLowWaterMark;
		private readonly int myHighWaterMark;
		private readonly object myLock = new object();
		private readonly Thread myThread;
		private bool isClosed;
		private bool aboveHWM;

		public fProcessThreadedQueue(fQueueHandler handler, Queue<object> queue, int lowWaterMark, int highWaterMark, string name)
		{
			if (handler == null)
			{
				throw new ArgumentNullException("handler");
			}
			myHandler = handler;
			myQueue = queue ?? new Queue<object>();
			myLowWaterMark = lowWaterMark;
			myHighWaterMark = highWaterMark;
			myThread = new Thread(run);
			myThread.Name = name;
			myThread.IsBackground = true;
			myThread.Start();
		}

		/// <summary>
		/// Queues an object for the handler. Ignored once the queue is closed.
		/// </summary>
		public virtual void push(object item)
		{
			bool callHWM = false;
			lock (myLock)
			{
				if (isClosed)
				{
					return;
				}
				myQueue.put(item);
				if (!aboveHWM && myQueue.size() >= myHighWaterMark)
				{
					aboveHWM = true;
					callHWM = true;
				}
				Monitor.Pulse(myLock);
			}
			if (callHWM)
			{
				myHandler.reachedHWM();
			}
		}

		/// <summary>
		/// Stops the thread; objects still waiting are dropped. The object being handled, if any,
		/// is finished.
		/// </summary>
		public virtual void close()
		{
			lock (myLock)
			{
				isClosed = true;
				myQueue.clear();
				Monitor.PulseAll(myLock);
			}
		}

		private void run()
		{
			while (true)
			{
				object item;
				int remaining;
				bool callLWM = false;
				lock (myLock)
				{
					while (!isClosed && myQueue.size() == 0)
					{
						Monitor.Wait(myLock);
					}
					if (isClosed)
					{
						return;
					}
					item = myQueue.pop();
					remaining = myQueue.size();
					if (aboveHWM && remaining <= myLowWaterMark)
					{
						aboveHWM = false;
						callLWM = true;
					}
				}
				try
				{
					if (callLWM)
					{
						myHandler.reachedLWM();
					}
					myHandler.processObject(item, remaining, remaining == 0);
				}
				catch (Exception e)
				{
					fLogger.log.report(fLog.ERR, e);
				}
			}
		}
	}
}
