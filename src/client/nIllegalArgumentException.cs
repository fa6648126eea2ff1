using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// A request was given an argument the library or the server cannot accept.
	/// </summary>
	public class nIllegalArgumentException : nBaseClientException
	{
		public nIllegalArgumentException(string message) : base(message)
		{
		}
	}
}
