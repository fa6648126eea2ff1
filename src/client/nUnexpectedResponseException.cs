using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// The server answered a request with an event of a kind the request does not expect.
	/// </summary>
	public class nUnexpectedResponseException : nBaseClientException
	{
		public nUnexpectedResponseException(string message) : base(message)
		{
		}
	}
}
