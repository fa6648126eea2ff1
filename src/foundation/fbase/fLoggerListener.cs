using System;

namespace com.lanritro.foundation.fbase
{
	/// <summary>
	/// Receives the lines of a server log (log, access, error or plugin log).
	/// </summary>
	public interface fLoggerListener
	{
		void report(string message);
	}
}
