using System;

namespace com.lanritro.foundation.drivers.configuration
{
	/// <summary>
	/// Configuration of a plain socket driver ("nsp"); it has only the shared driver settings.
	/// </summary>
	public class fSocketConfig : fBaseDriverConfig
	{
		public fSocketConfig()
		{
		}

		public fSocketConfig(string name, string adapter, int port) : base(name, adapter, port)
		{
		}

		public override int getType()
		{
			return fConstants.sSocketType;
		}
	}
}
