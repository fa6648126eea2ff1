using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// The realm a request named is not known to the server.
	/// </summary>
	public class nRealmNotFoundException : nBaseClientException
	{
		public nRealmNotFoundException(string message) : base(message)
		{
		}
	}
}
