using System;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// An event was not acknowledged.
	/// </summary>
	public class nAckException : nException
	{
	}
}
