// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase
{
	public class nDataGroupStatus
	{
		public virtual void readExternal(global::com.lanritro.foundation.io.fEventInputStream inputStream)
		{
			throw new System.NotImplementedException();
		}
		public virtual long getUniqueId()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getLastEID()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getFanoutLatency()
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
		public virtual long getTotalNoOfConnections()
		{
			throw new System.NotImplementedException();
		}
	}
}
