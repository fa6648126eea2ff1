// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nSubject
	{
		public virtual global::com.lanritro.foundation.security.fSubject getSubject()
		{
			throw new System.NotImplementedException();
		}
		protected internal global::com.lanritro.foundation.security.fSubject myMapper;
		public nSubject()
		{
		}
		public nSubject(global::com.lanritro.foundation.security.fSubject subject)
		{
		}
		public nSubject(string name)
		{
		}
		public virtual string getName()
		{
			throw new System.NotImplementedException();
		}
	}
}
