using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// The realm a request wanted to add is already known to the server.
	/// </summary>
	public class nRealmAlreadyBoundException : nBaseClientException
	{
		public nRealmAlreadyBoundException(string message) : base(message)
		{
		}
	}
}
