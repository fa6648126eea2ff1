// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.drivers.configuration
{
	public class fSharedMemoryConfig : global::com.lanritro.foundation.drivers.configuration.fBaseDriverConfig
	{
		public virtual int getBufferSize()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getTimeout()
		{
			throw new System.NotImplementedException();
		}
		public fSharedMemoryConfig(string name, string directoryPath, int bufferSize, int timeout)
		{
		}
	}
}
