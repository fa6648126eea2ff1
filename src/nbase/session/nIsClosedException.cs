using System;

namespace com.lanritro.nirvana.nbase.session
{
	/// <summary>
	/// The session was used after it had been closed.
	/// </summary>
	public class nIsClosedException : com.lanritro.nirvana.nbase.nException
	{
	}
}
