using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// No reply arrived for a request within the session's timeout.
	/// </summary>
	public class nRequestTimedOutException : nBaseClientException
	{
		public nRequestTimedOutException(string message) : base(message)
		{
		}
	}
}
