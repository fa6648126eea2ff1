using System;
using com.lanritro.foundation.drivers;

namespace com.lanritro.foundation.config
{
	/// <summary>
	/// Package-wide configuration helpers.
	/// </summary>
	public class fPackageConfiguration
	{
		/// <summary>
		/// The URL scheme of a protocol type (drivers.configuration.fConstants: 0 "nsp", 2 "nsps", ...).
		/// </summary>
		public static string getProtocolString(int protocol)
		{
			return fConnectionDetails.getProtocolString(protocol);
		}
	}
}
