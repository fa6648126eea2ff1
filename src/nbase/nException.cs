using System;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// Base of the exceptions of the client library's base layer.
	/// </summary>
	public class nException : Exception
	{
	}
}
