using System;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// Base of the exceptions of the client library's base layer.
	/// </summary>
	public class nException : Exception
	{
		public nException() : base()
		{
		}

		public nException(string message) : base(message)
		{
		}

		public nException(string message, Exception cause) : base(message, cause)
		{
		}
	}
}
