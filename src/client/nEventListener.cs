using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// A channel subscriber: receives each event of the channel (see nChannel.addSubscriber).
	/// </summary>
	public interface nEventListener
	{
		void go(nConsumeEvent evt);
	}
}
