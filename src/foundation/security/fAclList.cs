// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.security
{
	public class fAclList
	{
		public virtual void writeExternal(global::com.lanritro.foundation.io.fEventOutputStream oos)
		{
			throw new System.NotImplementedException();
		}
		public virtual void readExternal(global::com.lanritro.foundation.io.fEventInputStream ois)
		{
			throw new System.NotImplementedException();
		}
		public virtual IEnumerator<fAclEntry> getIterator()
		{
			throw new System.NotImplementedException();
		}
		public virtual void add(fSubject subject, long priv)
		{
			throw new System.NotImplementedException();
		}
		public virtual void add(fAclEntry fe)
		{
			throw new System.NotImplementedException();
		}
		public virtual void clear()
		{
			throw new System.NotImplementedException();
		}
	}
}
