using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// The server refused a request (or the login) for lack of permission.
	/// </summary>
	public class nSecurityException : nBaseClientException
	{
		public nSecurityException(string message) : base(message)
		{
		}
	}
}
