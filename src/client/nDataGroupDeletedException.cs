using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// The data group a request named has been deleted on the server.
	/// </summary>
	public class nDataGroupDeletedException : nBaseClientException
	{
		public nDataGroupDeletedException(string message) : base(message)
		{
		}
	}
}
