// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.drivers.configuration
{
	public class fBaseDriverConfig : global::com.lanritro.foundation.drivers.configuration.fDriverConfig
	{
		public fBaseDriverConfig(string name, string adapter, int port) : base(name, adapter, port)
		{
		}
		public fBaseDriverConfig()
		{
		}
		public virtual int getThreadCount()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getBacklog()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getAuthTimeOut()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool canAdvertise()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool getAutoStart()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getAlias()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getWriteBufferSize()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getReadBufferSize()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isAllowInterRealm()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isAllowClientConnections()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isAllowNIO()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getSelectorPoolSize()
		{
			throw new System.NotImplementedException();
		}
		public virtual void setBacklog(int backlog)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setAuthTimeOut(int authTimeOut)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setThreadCount(int poolSize)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setAdvertise(bool advertise)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setAlias(string alias)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setWriteBufferSize(int sendBufferSize)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setReadBufferSize(int recvBufferSize)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setAllowInterRealm(bool allowForInterRealmComms)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setAllowClientConnections(bool allowClientConnections)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setAllowNIO(bool allowNIO)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setSelectorPoolSize(int selectThreadSize)
		{
			throw new System.NotImplementedException();
		}
	}
}
