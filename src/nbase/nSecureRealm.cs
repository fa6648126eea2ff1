// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase
{
	public class nSecureRealm : global::com.lanritro.foundation.io.fDefaultSecureObject
	{
		public virtual void readExternal(global::com.lanritro.foundation.io.fEventInputStream ois)
		{
			throw new System.NotImplementedException();
		}
		public virtual void writeExternal(global::com.lanritro.foundation.io.fEventOutputStream oos)
		{
			throw new System.NotImplementedException();
		}
		public string Name { get; set; }
		public virtual string getMountPoint()
		{
			throw new System.NotImplementedException();
		}
		public virtual void clear()
		{
			throw new System.NotImplementedException();
		}
		public virtual List<global::com.lanritro.foundation.drivers.fConnectionDetails> getConnections()
		{
			throw new System.NotImplementedException();
		}
		public virtual global::com.lanritro.nirvana.client.nRealm getClientRealm()
		{
			throw new System.NotImplementedException();
		}
		public nSecureRealm()
		{
		}
		public nSecureRealm(string name, string[] protocols)
		{
		}
	}
}
