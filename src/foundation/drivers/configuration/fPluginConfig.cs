// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.drivers.configuration
{
	public class fPluginConfig
	{
		public virtual string getMount()
		{
			throw new System.NotImplementedException();
		}
		public virtual Hashtable getConfig()
		{
			throw new System.NotImplementedException();
		}
		public fPluginConfig(string name, string mountPoint, Hashtable pairs)
		{
		}
		public string Name { get; set; }
	}
}
