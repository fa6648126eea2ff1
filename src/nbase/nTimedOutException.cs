using System;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// A request got no reply in time.
	/// </summary>
	public class nTimedOutException : nException
	{
	}
}
