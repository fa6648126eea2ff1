// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.drivers
{
	public class fConnectionDetails
	{
		public virtual int getType()
		{
			throw new System.NotImplementedException();
		}
		public static string getProtocolString(int protocol)
		{
			throw new System.NotImplementedException();
		}
		public virtual string getHost()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool getAllowForInterRealm()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getPort()
		{
			throw new System.NotImplementedException();
		}
	}
}
