using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// The server has paused the session and does not accept the request now.
	/// </summary>
	public class nSessionPausedException : nBaseClientException
	{
		public nSessionPausedException(string message) : base(message)
		{
		}
	}
}
