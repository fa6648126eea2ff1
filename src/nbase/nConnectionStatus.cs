// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase
{
	public class nConnectionStatus
	{
		public virtual void readExternal(global::com.lanritro.foundation.io.fEventInputStream inputStream)
		{
			throw new System.NotImplementedException();
		}
		public virtual string getId()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getQueueSize()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getUptime()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getSentBytes()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getSentTime()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getSentCount()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getReceivedBytes()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getReceivedTime()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getReceivedCount()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getSentEventId()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getReceivedEventId()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getLatency()
		{
			throw new System.NotImplementedException();
		}
	}
}
