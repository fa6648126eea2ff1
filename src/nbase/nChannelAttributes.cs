// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase
{
	public class nChannelAttributes
	{
		public virtual long getUniqueId()
		{
			throw new System.NotImplementedException();
		}
		public virtual void readExternal(global::com.lanritro.foundation.io.fEventInputStream ois)
		{
			throw new System.NotImplementedException();
		}
		public virtual void writeExternal(global::com.lanritro.foundation.io.fEventOutputStream oos)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setName(string name)
		{
			throw new System.NotImplementedException();
		}
		public nChannelAttributes(string name, int capacity, long age, int type)
		{
		}
		public virtual void setUniqueId(long id)
		{
			throw new System.NotImplementedException();
		}
		public virtual string getName()
		{
			throw new System.NotImplementedException();
		}
		public nChannelAttributes()
		{
		}
		public virtual long getDeadEventHandler()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isClusterWide()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getChannelMode()
		{
			throw new System.NotImplementedException();
		}
		public const int QUEUE_TYPE = 0;
		public virtual global::com.lanritro.nirvana.client.nRealm getRealm()
		{
			throw new System.NotImplementedException();
		}
	}
}
