// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.security
{
	public class fAclEntry : global::com.lanritro.foundation.io.fBaseTransportObject
	{
		public virtual long getPriv()
		{
			throw new System.NotImplementedException();
		}
		public virtual fSubject getSubject()
		{
			throw new System.NotImplementedException();
		}
		public fAclEntry()
		{
		}
		public fAclEntry(fSubject subject, long priv)
		{
		}
		public virtual void readExternal(global::com.lanritro.foundation.io.fEventInputStream eis)
		{
			throw new System.NotImplementedException();
		}
		public virtual void writeExternal(global::com.lanritro.foundation.io.fEventOutputStream eos)
		{
			throw new System.NotImplementedException();
		}
	}
}
