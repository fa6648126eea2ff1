using System;

namespace com.lanritro.foundation.drivers.configuration
{
	/// <summary>
	/// Codes shared by the driver configurations and the connection details: the protocol type of a
	/// driver (fDriverConfig.getType(), fConnectionDetails.getType()), which is also the type tag that
	/// fStreamHelper writes in front of a configuration, and the defaults a new configuration starts with.
	/// </summary>
	public class fConstants
	{
		/// <summary>Plain socket driver, protocol "nsp".</summary>
		public const int sSocketType = 0;
		/// <summary>HTTP driver, protocol "nhp".</summary>
		public const int sHTTPType = 1;
		/// <summary>SSL socket driver, protocol "nsps".</summary>
		public const int sSSLType = 2;
		/// <summary>HTTPS driver, protocol "nhps".</summary>
		public const int sHTTPSType = 3;
		/// <summary>Shared memory driver, protocol "shm".</summary>
		public const int sSharedMemoryType = 4;
		/// <summary>Multicast driver, protocol "multicast".</summary>
		public const int sMulticastType = 5;
		/// <summary>In-process loop driver, protocol "loop".</summary>
		public const int sLoopType = 6;

		/// <summary>Socket send and receive buffer size a new configuration starts with.</summary>
		public const int sDefaultBufferSize = 65536;
	}
}
