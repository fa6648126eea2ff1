using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// The settings a queue reader is made with (nQueue.createReader). The readers of this library
	/// read every event of the queue in order and need no settings, so it carries none.
	/// </summary>
	public class nQueueReaderContext
	{
	}
}
