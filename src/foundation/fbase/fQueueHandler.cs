using System;

namespace com.lanritro.foundation.fbase
{
	/// <summary>
	/// The consumer of an fProcessThreadedQueue.
	/// </summary>
	public interface fQueueHandler
	{
		/// <summary>
		/// Handles one object, on the queue's thread and in push order. queueSize is the number of
		/// objects still waiting; allowClose is true when none are (the handler may finish a batch).
		/// </summary>
		void processObject(object obj, long queueSize, bool allowClose);

		/// <summary>
		/// The queue has drained down to its low water mark after reaching its high water mark.
		/// </summary>
		void reachedLWM();

		/// <summary>
		/// The queue has grown to its high water mark.
		/// </summary>
		void reachedHWM();
	}
}
