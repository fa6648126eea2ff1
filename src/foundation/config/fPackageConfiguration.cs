// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.config
{
	public class fPackageConfiguration
	{
		public static string getProtocolString(int protocol)
		{
			throw new System.NotImplementedException();
		}
	}
}
