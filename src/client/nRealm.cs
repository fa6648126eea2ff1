// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nRealm
	{
		public virtual void readExternal(global::com.lanritro.foundation.io.fEventInputStream ois)
		{
			throw new System.NotImplementedException();
		}
		public virtual void writeExternal(global::com.lanritro.foundation.io.fEventOutputStream oos)
		{
			throw new System.NotImplementedException();
		}
		public virtual string getMountPoint()
		{
			throw new System.NotImplementedException();
		}
		public nRealm(string name, string[] protocols)
		{
		}
		public nRealm()
		{
		}
		public virtual string getName()
		{
			throw new System.NotImplementedException();
		}
		public virtual string[] getProtocols()
		{
			throw new System.NotImplementedException();
		}
		public virtual void setMountPoint(string mountPoint)
		{
			throw new System.NotImplementedException();
		}
	}
}
