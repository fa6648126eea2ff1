using System;

namespace com.lanritro.foundation.fbase
{
	/// <summary>
	/// Receives the server's audit events; each carries its details in getDictionary().
	/// </summary>
	public interface fAuditListener
	{
		void report(global::com.lanritro.foundation.io.fBaseEvent evt);
	}
}
