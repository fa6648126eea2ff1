using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// None of the session's URLs could be connected to.
	/// </summary>
	public class nRealmUnreachableException : nBaseClientException
	{
		public nRealmUnreachableException(string message) : base(message)
		{
		}
	}
}
