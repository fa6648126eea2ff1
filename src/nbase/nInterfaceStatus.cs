// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase
{
	public class nInterfaceStatus
	{
		public string Name { get; set; }
		public virtual long getByteRX()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getByteTX()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getTotalConnections()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getExhaustedTime()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getFailedConnections()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getIdleThreads()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getReadBW()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getWriteBW()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getReadTotal()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getWriteTotal()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getAuthTime()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getExhaustedCount()
		{
			throw new System.NotImplementedException();
		}
		public nInterfaceStatus()
		{
		}
		public virtual void readExternal(global::com.lanritro.foundation.io.fEventInputStream eis)
		{
			throw new System.NotImplementedException();
		}
	}
}
