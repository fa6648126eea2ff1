// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.drivers.configuration
{
	public class fHTTPConfig : global::com.lanritro.foundation.drivers.configuration.fBaseDriverConfig
	{
		public fHTTPConfig()
		{
		}
		public virtual bool isHTTP11Enabled()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isWebSocketEnabled()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isNativeCometAllowed()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getAjaxLPActiveDelay()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getAjaxLPIdleDelay()
		{
			throw new System.NotImplementedException();
		}
		public virtual List<fCustomHeader> getCustomHeaders()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getAllowedOrigins()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isAllowedCrossOriginCredentials()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool getEnableGZIP()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getMinimumBytesBeforeGZIP()
		{
			throw new System.NotImplementedException();
		}
		public virtual ArrayList getPlugin()
		{
			throw new System.NotImplementedException();
		}
		public fHTTPConfig(string name, string adapter, int port) : base(name, adapter, port)
		{
		}
		public virtual void setHTTP11Enabled(bool isHTTP_11_Enabled)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setWebSocketEnabled(bool isWebSocketEnabled)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setNativeCometAllowed(bool nativeCometAllowed)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setAjaxLPActiveDelay(long AjaxLPActiveDelay)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setAjaxLPIdleDelay(long AjaxLPIdleDelay)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setCustomHeaders(List<fCustomHeader> customHeaders)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setAllowedOrigins(string allowedOrigins)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setAllowedCrossOriginCredentials(bool allowCrossOriginCredentials)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setEnableGZIP(bool enableGZIP)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setMinimumBytesBeforeGZIP(int minimumBytesBeforeGZIP)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setPlugin(ArrayList tmp)
		{
			throw new System.NotImplementedException();
		}
	}
}
