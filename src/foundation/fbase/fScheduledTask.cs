using System;
using System.Threading;

namespace com.lanritro.foundation.fbase
{
	/// <summary>
	/// A task run on a timer: setup(interval) runs execute() after interval ms, then asks
	/// reSchedule() for the next delay in ms and runs again after it, until reSchedule returns a
	/// negative value.
	/// </summary>
	public abstract class fScheduledTask
	{
		// The running timers: a timer nothing refers to may be collected before it fires.
		private readonly System.Collections.Generic.List<Timer> myTimers = new System.Collections.Generic.List<Timer>();

		/// <summary>
		/// The work of one run.
		/// </summary>
		public abstract void execute();

		/// <summary>
		/// The delay in ms before the next run, or a negative value to stop.
		/// </summary>
		public abstract long reSchedule();

		/// <summary>
		/// Starts the schedule: the first run comes after interval ms.
		/// </summary>
		public virtual void setup(long interval)
		{
			Timer timer = null;
			timer = new Timer(delegate (object state)
			{
				long next = -1;
				try
				{
					execute();
				}
				catch (Exception e)
				{
					fLogger.log.report(fLog.ERR, e);
				}
				try
				{
					next = reSchedule();
				}
				catch (Exception e)
				{
					fLogger.log.report(fLog.ERR, e);
				}
				if (next >= 0)
				{
					timer.Change(next, Timeout.Infinite);
				}
				else
				{
					lock (myTimers)
					{
						myTimers.Remove(timer);
					}
					timer.Dispose();
				}
			});
			lock (myTimers)
			{
				myTimers.Add(timer);
			}
			timer.Change(Math.Max(interval, 0), Timeout.Infinite);
		}
	}
}
