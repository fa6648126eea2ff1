using System;
using System.Collections;

namespace com.lanritro.foundation.drivers.configuration
{
	/// <summary>
	/// A plugin mounted on an HTTP driver: its name, the path it is mounted at and its configuration
	/// key/value pairs.
	/// </summary>
	public class fPluginConfig
	{
		private readonly string myMount;
		private readonly Hashtable myConfig;

		public fPluginConfig(string name, string mountPoint, Hashtable pairs)
		{
			Name = name;
			myMount = mountPoint;
			myConfig = pairs;
		}

		public string Name { get; set; }

		public virtual string getMount()
		{
			return myMount;
		}

		/// <summary>
		/// The plugin's settings, keyed by setting name.
		/// </summary>
		public virtual Hashtable getConfig()
		{
			return myConfig;
		}
	}
}
