// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nChannelAttributes : global::com.lanritro.nirvana.nbase.nChannelAttributes
	{
		public nChannelAttributes()
		{
		}
		public virtual int getMaxEvents()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getTTL()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getType()
		{
			throw new System.NotImplementedException();
		}
		public virtual void setDeadEventHandler(nAbstractChannel deadStore)
		{
			throw new System.NotImplementedException();
		}
		public virtual string getFullName()
		{
			throw new System.NotImplementedException();
		}
		public virtual void setTTL(long ttl)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setMaxEvents(int maxEvents)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setType(int type)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setChannelMode(int mode)
		{
			throw new System.NotImplementedException();
		}
	}
}
