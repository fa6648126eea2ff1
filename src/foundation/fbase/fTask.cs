using System;

namespace com.lanritro.foundation.fbase
{
	/// <summary>
	/// Base of a unit of work that runs once on a thread-pool thread; the subclass queues its own
	/// work (nPkgThreadUpdate queues itself from its constructor).
	/// </summary>
	public class fTask
	{
		protected fTask()
		{
		}
	}
}
