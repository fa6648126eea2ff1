using System;
using System.Collections;
using System.Collections.Generic;
using com.lanritro.foundation.io;

namespace com.lanritro.foundation.drivers.configuration
{
	/// <summary>
	/// Configuration of an HTTP driver ("nhp"): the shared driver settings plus HTTP/1.1, web socket,
	/// long-poll, CORS and GZIP settings, the custom headers it adds and the plugins mounted on it.
	/// A new configuration starts with the same defaults as a new nHTTPInterface.
	/// </summary>
	public class fHTTPConfig : fBaseDriverConfig
	{
		private bool myHTTP11Enabled;
		private bool myWebSocketEnabled = true;
		private bool myNativeCometAllowed = true;
		private long myAjaxLPActiveDelay = 100;
		private long myAjaxLPIdleDelay = 60000;
		private List<fCustomHeader> myCustomHeaders = new List<fCustomHeader>();
		private string myAllowedOrigins;
		private bool myAllowedCrossOriginCredentials;
		private bool myEnableGZIP;
		private int myMinimumBytesBeforeGZIP = 1000;
		/// <summary>
		/// fPluginConfig entries.
		/// </summary>
		private ArrayList myPlugins = new ArrayList();

		public fHTTPConfig()
		{
		}

		public fHTTPConfig(string name, string adapter, int port) : base(name, adapter, port)
		{
		}

		public override int getType()
		{
			return fConstants.sHTTPType;
		}

		public virtual bool isHTTP11Enabled()
		{
			return myHTTP11Enabled;
		}

		public virtual void setHTTP11Enabled(bool isHTTP_11_Enabled)
		{
			myHTTP11Enabled = isHTTP_11_Enabled;
		}

		public virtual bool isWebSocketEnabled()
		{
			return myWebSocketEnabled;
		}

		public virtual void setWebSocketEnabled(bool isWebSocketEnabled)
		{
			myWebSocketEnabled = isWebSocketEnabled;
		}

		public virtual bool isNativeCometAllowed()
		{
			return myNativeCometAllowed;
		}

		public virtual void setNativeCometAllowed(bool nativeCometAllowed)
		{
			myNativeCometAllowed = nativeCometAllowed;
		}

		public virtual long getAjaxLPActiveDelay()
		{
			return myAjaxLPActiveDelay;
		}

		public virtual void setAjaxLPActiveDelay(long AjaxLPActiveDelay)
		{
			myAjaxLPActiveDelay = AjaxLPActiveDelay;
		}

		public virtual long getAjaxLPIdleDelay()
		{
			return myAjaxLPIdleDelay;
		}

		public virtual void setAjaxLPIdleDelay(long AjaxLPIdleDelay)
		{
			myAjaxLPIdleDelay = AjaxLPIdleDelay;
		}

		/// <summary>
		/// The list itself, not a copy.
		/// </summary>
		public virtual List<fCustomHeader> getCustomHeaders()
		{
			return myCustomHeaders;
		}

		public virtual void setCustomHeaders(List<fCustomHeader> customHeaders)
		{
			myCustomHeaders = customHeaders;
		}

		public virtual string getAllowedOrigins()
		{
			return myAllowedOrigins;
		}

		public virtual void setAllowedOrigins(string allowedOrigins)
		{
			myAllowedOrigins = allowedOrigins;
		}

		public virtual bool isAllowedCrossOriginCredentials()
		{
			return myAllowedCrossOriginCredentials;
		}

		public virtual void setAllowedCrossOriginCredentials(bool allowCrossOriginCredentials)
		{
			myAllowedCrossOriginCredentials = allowCrossOriginCredentials;
		}

		public virtual bool getEnableGZIP()
		{
			return myEnableGZIP;
		}

		public virtual void setEnableGZIP(bool enableGZIP)
		{
			myEnableGZIP = enableGZIP;
		}

		public virtual int getMinimumBytesBeforeGZIP()
		{
			return myMinimumBytesBeforeGZIP;
		}

		public virtual void setMinimumBytesBeforeGZIP(int minimumBytesBeforeGZIP)
		{
			myMinimumBytesBeforeGZIP = minimumBytesBeforeGZIP;
		}

		/// <summary>
		/// The plugins mounted on the driver, as fPluginConfig entries.
		/// </summary>
		public virtual ArrayList getPlugin()
		{
			return myPlugins;
		}

		public virtual void setPlugin(ArrayList tmp)
		{
			myPlugins = tmp;
		}

		/// <summary>
		/// After the shared settings: the HTTP flags and delays, the headers (int count, -1 for null;
		/// key, value, user agents each), the CORS and GZIP settings, then the plugins (int count, -1 for
		/// null; name, mount point and the pairs as int count, -1 for null, and key/value strings each).
		/// </summary>
		public override void writeExternal(fEventOutputStream oos)
		{
			base.writeExternal(oos);
			oos.writeBoolean(myHTTP11Enabled);
			oos.writeBoolean(myWebSocketEnabled);
			oos.writeBoolean(myNativeCometAllowed);
			oos.writeLong(myAjaxLPActiveDelay);
			oos.writeLong(myAjaxLPIdleDelay);
			if (myCustomHeaders == null)
			{
				oos.writeInt(-1);
			}
			else
			{
				oos.writeInt(myCustomHeaders.Count);
				foreach (fCustomHeader header in myCustomHeaders)
				{
					oos.writeString(header.getMyKey());
					oos.writeString(header.getMyValue());
					oos.writeString(header.getMyUserAgents());
				}
			}
			oos.writeString(myAllowedOrigins);
			oos.writeBoolean(myAllowedCrossOriginCredentials);
			oos.writeBoolean(myEnableGZIP);
			oos.writeInt(myMinimumBytesBeforeGZIP);
			if (myPlugins == null)
			{
				oos.writeInt(-1);
				return;
			}
			oos.writeInt(myPlugins.Count);
			foreach (fPluginConfig plugin in myPlugins)
			{
				oos.writeString(plugin.Name);
				oos.writeString(plugin.getMount());
				writePairs(plugin.getConfig(), oos);
			}
		}

		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);
			myHTTP11Enabled = ois.readBoolean();
			myWebSocketEnabled = ois.readBoolean();
			myNativeCometAllowed = ois.readBoolean();
			myAjaxLPActiveDelay = ois.readLong();
			myAjaxLPIdleDelay = ois.readLong();
			int count = ois.readInt();
			myCustomHeaders = count < 0 ? null : new List<fCustomHeader>(count);
			for (int i = 0; i < count; i++)
			{
				string key = ois.readString();
				string value = ois.readString();
				myCustomHeaders.Add(new fCustomHeader(key, value, ois.readString()));
			}
			myAllowedOrigins = ois.readString();
			myAllowedCrossOriginCredentials = ois.readBoolean();
			myEnableGZIP = ois.readBoolean();
			myMinimumBytesBeforeGZIP = ois.readInt();
			count = ois.readInt();
			myPlugins = count < 0 ? null : new ArrayList(count);
			for (int i = 0; i < count; i++)
			{
				string name = ois.readString();
				string mount = ois.readString();
				myPlugins.Add(new fPluginConfig(name, mount, readPairs(ois)));
			}
		}

		/// <summary>
		/// Keys and values go as strings (a null value stays null).
		/// </summary>
		private static void writePairs(Hashtable pairs, fEventOutputStream oos)
		{
			if (pairs == null)
			{
				oos.writeInt(-1);
				return;
			}
			oos.writeInt(pairs.Count);
			foreach (DictionaryEntry pair in pairs)
			{
				oos.writeString(pair.Key.ToString());
				oos.writeString(pair.Value == null ? null : pair.Value.ToString());
			}
		}

		private static Hashtable readPairs(fEventInputStream ois)
		{
			int count = ois.readInt();
			if (count < 0)
			{
				return null;
			}
			Hashtable pairs = new Hashtable(count);
			for (int i = 0; i < count; i++)
			{
				string key = ois.readString();
				pairs[key] = ois.readString();
			}
			return pairs;
		}
	}
}
