// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public static class nConstants
	{
		public static void setWriteHandlerType(int type)
		{
			throw new System.NotImplementedException();
		}
		public static long currentTimeMillis()
		{
			throw new System.NotImplementedException();
		}
		public static DateTime milliToDateTime(long ms)
		{
			throw new System.NotImplementedException();
		}
		public static int getSocketReceiveBufferSize()
		{
			throw new System.NotImplementedException();
		}
		public static int getSocketSendBufferSize()
		{
			throw new System.NotImplementedException();
		}
		public static long getEVENTWAIT()
		{
			throw new System.NotImplementedException();
		}
		public static CultureInfo getDefaultCulture()
		{
			throw new System.NotImplementedException();
		}
	}
}
