using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// The session has no connection to its server (not yet initialised, closed, or lost and not yet reconnected).
	/// </summary>
	public class nSessionNotConnectedException : nBaseClientException
	{
		public nSessionNotConnectedException(string message) : base(message)
		{
		}
	}
}
