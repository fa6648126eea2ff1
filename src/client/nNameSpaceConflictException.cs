using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// The server already holds a channel, queue or realm under the name a request wanted to create.
	/// </summary>
	public class nNameSpaceConflictException : nBaseClientException
	{
		public nNameSpaceConflictException(string message) : base(message)
		{
		}
	}
}
