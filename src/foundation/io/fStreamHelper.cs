// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.io
{
	public static class fStreamHelper
	{
		public static global::com.lanritro.foundation.drivers.configuration.fDriverConfig read(fEventInputStream ois)
		{
			throw new System.NotImplementedException();
		}
		public static void write(global::com.lanritro.foundation.drivers.configuration.fDriverConfig config, fEventOutputStream oos)
		{
			throw new System.NotImplementedException();
		}
	}
}
