using System;
using System.IO;

namespace com.lanritro.foundation.io
{
	// Inside the namespace: com.lanritro.foundation.fConstants is also a namespace.
	using fConstants = com.lanritro.foundation.drivers.configuration.fConstants;
	using com.lanritro.foundation.drivers.configuration;

	/// <summary>
	/// Writes and reads a driver configuration whose class the reader does not know in advance: an int
	/// type tag (the configuration's fConstants.s*Type code, -1 for null) followed by what its
	/// writeExternal writes; read makes the class the tag names and lets it read the rest.
	/// </summary>
	public static class fStreamHelper
	{
		/// <exception cref="IOException">the tag names no driver configuration</exception>
		public static fDriverConfig read(fEventInputStream ois)
		{
			int type = ois.readInt();
			if (type == -1)
			{
				return null;
			}
			fDriverConfig config = create(type);
			config.readExternal(ois);
			return config;
		}

		public static void write(fDriverConfig config, fEventOutputStream oos)
		{
			if (config == null)
			{
				oos.writeInt(-1);
				return;
			}
			oos.writeInt(config.getType());
			config.writeExternal(oos);
		}

		private static fDriverConfig create(int type)
		{
			switch (type)
			{
				case fConstants.sSocketType:
					return new fSocketConfig();
				case fConstants.sHTTPType:
					return new fHTTPConfig();
				case fConstants.sSSLType:
					return new fSSLConfig();
				case fConstants.sHTTPSType:
					return new fHTTPSConfig();
				case fConstants.sSharedMemoryType:
					return new fSharedMemoryConfig();
				case fConstants.sMulticastType:
					return new fMulticastConfig();
				case fConstants.sLoopType:
					return new fLoopConfig();
				default:
					throw new IOException("Unknown driver configuration type " + type);
			}
		}
	}
}
