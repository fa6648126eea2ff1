// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase
{
	public class nChannelStatus
	{
		public virtual void readExternal(global::com.lanritro.foundation.io.fEventInputStream inputStream)
		{
			throw new System.NotImplementedException();
		}
		public virtual float getCacheHitRatio()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getCurrentNoOfConnections()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getCurrentNumberOfEvents()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getLastEID()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getPercentageFreeInStore()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getUsedSpace()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getTotalNoOfConnections()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getTotalPublished()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getTotalConsumed()
		{
			throw new System.NotImplementedException();
		}
		public virtual ArrayList getJoins()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getUniqueId()
		{
			throw new System.NotImplementedException();
		}
	}
}
