/*
 * Holds the settings of an HTTP listener on top of the common interface settings, and moves them
 * between the admin objects and the driver configuration. The config constructor fills every field
 * from an fHTTPConfig and turns each plugin into an nPluginConfiguration, taking entry
 * descriptions from the manager's plugin list. convert does the reverse, writing the common
 * settings first and then the HTTP ones. Between the two, the getters and setters only store
 * values and do no range checks.
 */
using System;
using System.Collections;
using com.lanritro.foundation.drivers.configuration;
using System.Collections.Generic;

namespace com.lanritro.nirvana.nAdminAPI
{
    public class nHTTPInterface : nInterface
	{
		/// <summary>
		/// Chains to the three-argument constructor with autostart set to true.
		/// </summary>
		public nHTTPInterface(System.String adapter, int port):this(adapter, port, true)
		{
		}
		/// <summary>
		/// Holds nPluginConfiguration items. getPlugin hands out this live list, so changes made to
		/// it are what convert later writes.
		/// </summary>
		private System.Collections.ArrayList plugin = new System.Collections.ArrayList();
		public virtual System.Collections.ArrayList getPlugin()
		{
			return plugin;
		}
		public virtual void setPlugin(System.Collections.ArrayList config)
		{
			plugin = config;
		}
		private bool _isHTTP_11_Enabled;
		private bool _isWebSocketEnabled = true;
		/// <summary>
		/// These defaults apply when the object is built without a config. The config constructor
		/// overwrites them.
		/// </summary>
		private long AjaxLPActiveDelay = 100;
		private long AjaxLPIdleDelay = 60000;
		protected bool nativeCometAllowed = true;
        private string allowedOrigins;
        private bool allowCrossOriginCredentials;
        private bool enableGZIP;
		private List<com.lanritro.foundation.drivers.configuration.fCustomHeader> myCustomHeaders = new List<com.lanritro.foundation.drivers.configuration.fCustomHeader>();

		public bool isHTTP_1_1_Enabled()
		{	
			return _isHTTP_11_Enabled;
		}
		public void enabled_HTTP_1_1(bool flag)
		{
			_isHTTP_11_Enabled = flag;
		}
		public bool isWebSocketEnabled()
		{				
			return _isWebSocketEnabled;
		}
		public void enabledWebSockets(bool flag)
		{
			_isWebSocketEnabled = flag;
		}
		public long getAjaxLPActiveDelay()
		{
			return this.AjaxLPActiveDelay;
		}
        
		public void setAjaxLPActiveDelay(long ajaxLPActiveDelay)
		{
			AjaxLPActiveDelay = ajaxLPActiveDelay;
		}
        
		public long getAjaxLPIdleDelay()
		{
			return AjaxLPIdleDelay;
		}
        
		public void setAjaxLPIdleDelay(long ajaxLPIdleDelay)
		{
			AjaxLPIdleDelay = ajaxLPIdleDelay;
		}
        
		public bool isNativeCometAllowed()
		{
			return nativeCometAllowed;
		}
        
		public void setNativeCometAllowed(bool isNativeCometAllowed)
		{
			this.nativeCometAllowed = isNativeCometAllowed;
		}        

		/// <summary>
		/// Builds fresh wrappers on each call, so adding to or removing from the returned list does
		/// not change the stored headers. Call setCustomHeaders to apply changes.
		/// </summary>
		public System.Collections.Generic.List<nCustomHeader> getCustomHeaders()
		{
			System.Collections.Generic.List<nCustomHeader> temp = new System.Collections.Generic.List<nCustomHeader>();
			foreach (fCustomHeader fHeader in myCustomHeaders)
			{
				temp.Add(new nCustomHeader(fHeader));
			}
			return temp;
		}
        
		/// <summary>
		/// Replaces the stored headers rather than merging with them. A null list throws after
		/// Clear has already emptied them.
		/// </summary>
		public void setCustomHeaders(System.Collections.Generic.List<nCustomHeader> customHeaders)
		{
			myCustomHeaders.Clear();
			foreach (nCustomHeader header in customHeaders)
			{
				myCustomHeaders.Add(header.getHeader());
			}
		}	

        public string getAllowedOrigins()
        {
            return allowedOrigins;
        }

        public void setAllowedOrigins(string allowed)
        {
            allowedOrigins = allowed;
        }

        public bool isAllowCrossOriginCredentials()
        {
            return allowCrossOriginCredentials;
        }

        public void setAllowCrossOriginCredentials(bool allow)
        {
            allowCrossOriginCredentials = allow;
        }

        public bool isEnableGZIP()
        {
            return enableGZIP;
        }

        public void setEnableGZIP(bool flag)
        {
            enableGZIP = flag;
        }
		/// <summary>
		/// This default is used until the value is set or loaded from config. The setter enforces
		/// no lower bound.
		/// </summary>
		private int minimumBytesBeforeGZIP = 1000;


		public int getMinimumBytesBeforeGZIP()
		{
			return minimumBytesBeforeGZIP;
		}

		public void setMinimumBytesBeforeGZIP(int length)
		{
			minimumBytesBeforeGZIP = length;
		}

		internal nHTTPInterface()
		{
		}
		internal nHTTPInterface(System.String name, System.String protocol, System.String adapter, int port, bool autostart):base(name, protocol, adapter, port, autostart)
		{
		}
		/// <summary>
		/// Public instances are named "unassigned" with protocol "nhp". The base constructor
		/// rejects a blank adapter or a port outside 1 to 65535.
		/// </summary>
		public nHTTPInterface(System.String adapter, int port, bool autostart):base("unassigned", "nhp", adapter, port, autostart)
		{
		}
		internal nHTTPInterface(fHTTPConfig cfg, nInterfaceManager im):base(cfg, im)
		{
			_isHTTP_11_Enabled = cfg.isHTTP11Enabled();
			_isWebSocketEnabled = cfg.isWebSocketEnabled();
			nativeCometAllowed = cfg.isNativeCometAllowed();
			AjaxLPActiveDelay = cfg.getAjaxLPActiveDelay();
			AjaxLPIdleDelay = cfg.getAjaxLPIdleDelay();
			myCustomHeaders = cfg.getCustomHeaders();
            allowedOrigins = cfg.getAllowedOrigins();
            allowCrossOriginCredentials = cfg.isAllowedCrossOriginCredentials();
            enableGZIP = cfg.getEnableGZIP();
			minimumBytesBeforeGZIP = cfg.getMinimumBytesBeforeGZIP();
			
			System.Collections.ArrayList plugCfg = cfg.getPlugin();
			System.Collections.ArrayList plugConfigs = im.getPluginConfiguration();
			
			// For each configured plugin, the manager's plugin list is searched by name. The first
			// match supplies descriptions for the entry keys; with no match, each entry gets an
			// empty description.
			for (int i = 0; i < plugCfg.Count; i++)
			{
				fPluginConfig plug = (fPluginConfig) plugCfg[i];
				nPluginConfiguration temp = new nPluginConfiguration(plug.Name, plug.getMount());
				System.Collections.Hashtable ht = plug.getConfig();
				nInterfacePluginConfiguration tempCfg = null;
				int z;
				for (z = 0; z < plugConfigs.Count; z++)
				{
					nInterfacePluginConfiguration ipc = (nInterfacePluginConfiguration) plugConfigs[z];
					if (ipc.Name.Equals(plug.Name))
					{
						tempCfg = ipc;
						break;
					}
				}
				System.Collections.IEnumerator en = ht.Keys.GetEnumerator();
				while (en.MoveNext())
				{
					// Keys and values are stored as strings via ToString, whatever their type in
					// the config table.
					System.String key = en.Current.ToString();
					System.String val = ht[key].ToString();
					nPluginConfigEntry entry = null;
					if (tempCfg != null)
						entry = new nPluginConfigEntry(key, tempCfg.getDescription(key), val);
					else
						entry = new nPluginConfigEntry(key, "", val);
					temp.add(entry);
				}
				
				plugin.Add(temp);
			}
		}

        internal override fDriverConfig convert()
		{
			// Builds a new config carrying name, adapter and port, then fills in the rest through
			// convert(fHTTPConfig).
			fHTTPConfig cfg = new fHTTPConfig(Name, getAdapter(), getPort());
			convert(cfg);
			return cfg;
		}

        internal void convert(fHTTPConfig cfg)
		{
			// The base convert writes the common interface settings and the ACL list first.
			base.convert(cfg);
			cfg.setHTTP11Enabled(_isHTTP_11_Enabled);
			cfg.setWebSocketEnabled(_isWebSocketEnabled);
			cfg.setNativeCometAllowed(nativeCometAllowed);
			cfg.setAjaxLPActiveDelay(AjaxLPActiveDelay);
			cfg.setAjaxLPIdleDelay(AjaxLPIdleDelay);
			cfg.setCustomHeaders(myCustomHeaders);
            cfg.setAllowedOrigins(allowedOrigins);
            cfg.setAllowedCrossOriginCredentials(allowCrossOriginCredentials);
            cfg.setEnableGZIP(enableGZIP);
			cfg.setMinimumBytesBeforeGZIP(minimumBytesBeforeGZIP);
			// Each plugin is turned back into a name, a mount point and a key/value table.
			// Hashtable.Add throws if two entries in one plugin share a name.
			System.Collections.ArrayList tmp = new System.Collections.ArrayList();
			for (int i = 0; i < plugin.Count; i++)
			{
				nPluginConfiguration pcTemp = (nPluginConfiguration) plugin[i];
				System.Collections.Hashtable pairs = new System.Collections.Hashtable();
                int z;
				for (z = 0; z < pcTemp.size(); z++)
				{
					nPluginConfigEntry temp = pcTemp.elementAt(z);
					pairs.Add(temp.Name, temp.Value);
				}
				fPluginConfig conf = new fPluginConfig(pcTemp.Name, pcTemp.getMountPoint(), pairs);
				tmp.Add(conf);
			}
			cfg.setPlugin(tmp);
		}
	}
}
