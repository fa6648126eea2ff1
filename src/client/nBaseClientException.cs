using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// Root of the exceptions the client library throws: a request the server refused or failed, or a
	/// session that cannot reach its server.
	/// </summary>
	public class nBaseClientException : System.Exception
	{
		public nBaseClientException(string message) : base(message)
		{
		}
	}
}
