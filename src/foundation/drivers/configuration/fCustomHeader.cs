// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.drivers.configuration
{
	public class fCustomHeader
	{
		public fCustomHeader(string key, string value, string userAgents)
		{
		}
		public virtual string getMyKey()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getMyValue()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getMyUserAgents()
		{
			throw new System.NotImplementedException();
		}
		public virtual void setMyValue(string value)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setMyUserAgents(string userAgents)
		{
			throw new System.NotImplementedException();
		}
	}
}
