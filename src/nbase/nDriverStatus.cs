// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase
{
	public class nDriverStatus
	{
		public virtual void readExternal(global::com.lanritro.foundation.io.fEventInputStream ois)
		{
			throw new System.NotImplementedException();
		}
		public virtual void writeExternal(global::com.lanritro.foundation.io.fEventOutputStream oos)
		{
			throw new System.NotImplementedException();
		}
		public virtual int getStatus()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getErrorMessage()
		{
			throw new System.NotImplementedException();
		}
		public nDriverStatus(global::com.lanritro.foundation.drivers.configuration.fDriverConfig cfg)
		{
		}
		public nDriverStatus()
		{
		}
		public virtual global::com.lanritro.foundation.drivers.configuration.fDriverConfig getConfig()
		{
			throw new System.NotImplementedException();
		}
	}
}
