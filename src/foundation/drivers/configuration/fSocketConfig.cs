// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.drivers.configuration
{
	public class fSocketConfig : global::com.lanritro.foundation.drivers.configuration.fBaseDriverConfig
	{
		public fSocketConfig()
		{
		}
		public fSocketConfig(string name, string adapter, int port) : base(name, adapter, port)
		{
		}
	}
}
