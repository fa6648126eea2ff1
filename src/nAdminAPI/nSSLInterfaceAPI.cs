using System;

namespace com.lanritro.nirvana.nAdminAPI
{
	/// <summary>
	/// Marks the interfaces that accept SSL connections (nSSLInterface, nHTTPSInterface). Nothing is
	/// called through it.
	/// </summary>
	public interface nSSLInterfaceAPI
	{
	}
}
