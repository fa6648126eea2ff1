// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.security
{
	public class fSubject
	{
		public virtual bool isGroup()
		{
			throw new System.NotImplementedException();
		}
		public virtual void readExternal(global::com.lanritro.foundation.io.fEventInputStream ois)
		{
			throw new System.NotImplementedException();
		}
		public static fSubject parseFromExternal(global::com.lanritro.foundation.io.fEventInputStream ois)
		{
			throw new System.NotImplementedException();
		}
		public virtual void writeExternal(global::com.lanritro.foundation.io.fEventOutputStream oos)
		{
			throw new System.NotImplementedException();
		}
		public fSubject(string name, string host)
		{
		}
		public fSubject(string subject)
		{
		}
		public string Name { get; set; }
		public fSubject()
		{
		}
		public fSubject(List<fPrincipal> principals, string p1, string p2)
		{
		}
		public virtual List<fPrincipal> getPrincipals()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getName()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getKey()
		{
			throw new System.NotImplementedException();
		}
	}
}
