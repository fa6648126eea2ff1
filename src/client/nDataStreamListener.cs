using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// Receives the events the server sends on the session's data stream (see nSession.init).
	/// </summary>
	public interface nDataStreamListener
	{
		void onMessage(nConsumeEvent evt);
	}
}
