// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.drivers.configuration
{
	public class fDriverConfig
	{
		public fDriverConfig(string name, string adapter, int port)
		{
		}
		public fDriverConfig()
		{
		}
		public virtual global::com.lanritro.foundation.security.fAclList getACL()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getProtocol()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getAdapter()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getPort()
		{
			throw new System.NotImplementedException();
		}
		public virtual void setAdapter(string adapter)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setPort(int port)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setAutoStart(bool autoStart)
		{
			throw new System.NotImplementedException();
		}
		public string Name { get; set; }
	}
}
