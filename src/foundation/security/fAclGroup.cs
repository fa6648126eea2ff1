// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.security
{
	public class fAclGroup : global::com.lanritro.foundation.security.fSubject
	{
		public virtual void add(fSubject toAdd)
		{
			throw new System.NotImplementedException();
		}
		public virtual void deregister()
		{
			throw new System.NotImplementedException();
		}
		public virtual void remove(string member)
		{
			throw new System.NotImplementedException();
		}
		public fAclGroup(string name)
		{
		}
		public virtual void addObserver(global::com.lanritro.nirvana.client.IObserver o)
		{
			throw new System.NotImplementedException();
		}
		public fAclGroup()
		{
		}
		public virtual bool contains(string member)
		{
			throw new System.NotImplementedException();
		}
		public virtual fSubject lookup(fSubject member)
		{
			throw new System.NotImplementedException();
		}
		public virtual List<fSubject> getMembers()
		{
			throw new System.NotImplementedException();
		}
	}
}
