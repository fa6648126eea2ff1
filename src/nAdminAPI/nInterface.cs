/*
 * Common base for listening interfaces. It holds network settings such as adapter, port, backlog,
 * thread counts, buffer sizes and access flags, together with an ACL list and the interface
 * manager that applies changes. Settings arrive either from a driver config through the
 * constructors or from the setters, and convert writes them back into a driver config. setViaList
 * is the one setter that pushes a change immediately, by converting the whole interface and
 * handing it to the manager. Equality and ordering compare interface names against either a string
 * or another interface.
 */
using System;
using com.lanritro.foundation.drivers.configuration;

namespace com.lanritro.nirvana.nAdminAPI
{
    public abstract class nInterface : nBaseInterface
	{
		/// <summary>
		/// These defaults apply to instances built without a config. The config constructor
		/// replaces them.
		/// </summary>
		internal bool myAdvertise = true;
		internal int myPoolSize = 4;
		internal int myBacklog = 100;
		internal int myAuthTimeOut = 10000;
		/// <summary>
		/// Buffer sizes start from the client's socket constants.
		/// </summary>
		private int myRecvBufferSize = com.lanritro.nirvana.client.nConstants.getSocketReceiveBufferSize();
		private int mySendBufferSize = com.lanritro.nirvana.client.nConstants.getSocketSendBufferSize();
		private bool allowForInterRealmComms = true;
		private bool allowClientConnections = true;
		private bool allowNIO = true;
		private int selectThreadSize = 8;
		private nACL myACLs;
        private nInterfaceManager myManager;
		
		public virtual bool isAllowNIO()
		{
			return allowNIO;
		}
		
		public virtual void  setAllowNIO(bool allowNIO)
		{
			this.allowNIO = allowNIO;
		}
		
		public virtual int getSelectThreadSize()
		{
			return selectThreadSize;
		}
		
		public virtual void  setSelectThreadSize(int selectThreadSize)
		{
			this.selectThreadSize = selectThreadSize;
		}
		
		public virtual bool isInterRealmAllow()
		{
			return allowForInterRealmComms;
		}
		
		public virtual void  setInterRealmAllow(bool interealmAllow)
		{
			allowForInterRealmComms = interealmAllow;
		}
		
		public virtual bool isClientConnectionsAllowed()
		{
			return allowClientConnections;
		}
		
		public virtual void  setAllowClientConnections(bool clientconnections)
		{
			allowClientConnections = clientconnections;
		}
		
		public virtual int getSendBufferSize()
		{
			return mySendBufferSize;
		}
		
		public virtual void  setSendBufferSize(int mySendBufferSize)
		{
			this.mySendBufferSize = mySendBufferSize;
		}
		
		public virtual int getRecvBufferSize()
		{
			return myRecvBufferSize;
		}
		
		public virtual void  setRecvBufferSize(int myRecvBufferSize)
		{
			this.myRecvBufferSize = myRecvBufferSize;
		}
		
		public virtual bool canAdvertise()
		{
			return myAdvertise;
		}
		
		public virtual bool willAutostart()
		{
			return myAutoStart;
		}
		
		public virtual void  setAdvertise(bool flag)
		{
			myAdvertise = flag;
		}
		
		public virtual void  setAutostart(bool flag)
		{
			myAutoStart = flag;
		}
		
		public virtual System.String getURL()
		{
			return myProtocol + "://" + myAdapter + ":" + myPort;
		}
		
		public override System.String ToString()
		{
			return getURL();
		}
		
		public virtual int getPort()
		{
			return myPort;
		}
		
		public virtual int getBacklog()
		{
			return myBacklog;
		}
		
		/// <summary>
		/// Accepts 1 to 100 inclusive. Any other value throws and keeps the old backlog.
		/// </summary>
		public virtual void  setBacklog(int backlog)
		{
			if (backlog < 1 | backlog > 100)
			{
				throw new nAdminIllegalArgumentException("Backlog must be between 1 and 100");
			}
			myBacklog = backlog;
		}
		
		public virtual System.String getAdapter()
		{
			return myAdapter;
		}
		
		public virtual int getThreadCount()
		{
			return myPoolSize;
		}
		
		public virtual System.String getProtocol()
		{
			return myProtocol;
		}
		
		public virtual int getAuthTimeOut()
		{
			return myAuthTimeOut;
		}
		
		private System.String myAlias;
		
		public virtual System.String getAdapaterAlias()
		{
			return myAlias;
		}
		
		public virtual void  setAdapterAlias(System.String alias)
		{
			this.myAlias = alias;
		}
		
		/// <summary>
		/// Accepts 100 to 600000 inclusive and throws otherwise.
		/// </summary>
		public virtual void  setAuthTimeOut(int timeout)
		{
			if (timeout < 100 | timeout > 600000)
			{
				throw new nAdminIllegalArgumentException("timeout must be between 100 and 600000");
			}
			myAuthTimeOut = timeout;
		}
		
		/// <summary>
		/// Accepts a pool size of 1 to 1024 inclusive. Out-of-range counts throw.
		/// </summary>
		public virtual void  setThreadCount(int count)
		{
			if (count < 1 | count > 1024)
			{
				throw new nAdminIllegalArgumentException("ThreadCount must be between 1 and 1024");
			}
			myPoolSize = count;
		}
		
		public virtual nACL getViaList()
		{
			return myACLs;
		}
		
		public virtual void  setViaList(nACL acl)
		{
			// Passing the same list again still runs the push below, so a changed shape on the
			// current list is applied. A null list clears it: an empty list that counts as changed.
			lock(this)
			{
				if (acl == null)
				{
					acl = new nACL();
					acl.removeAll();
				}
				if (myACLs != acl)
				{
					myACLs = acl;
				}
			}
			// The push is locked on the list itself and runs only when the list reports a changed
			// shape. In that case the whole interface is converted and passed to the manager, and
			// the change flag is then reset so the same change is not pushed twice. Any failure,
			// including one from the manager, is rethrown as nBaseAdminException carrying its
			// message.
			lock(myACLs)
			{
				try
				{
					if (myACLs.changedShape())
					{
						fDriverConfig cfg = convert();
						myManager.setACL(cfg);
						myACLs.resetChange();
					}
				}
				catch (System.Exception ex)
				{
					throw new nBaseAdminException("Failed to convert ACL request:" + ex.Message);
				}
			}
		}

        public virtual bool lessThan(long aLong)
        {
            return false;
        }

        public bool Equals(long aLong)
        {
            return false;
        }

        /// <summary>
        /// Strings and interfaces are ordered by name using String.CompareTo. Any other type is
        /// neither less nor equal.
        /// </summary>
        public virtual bool lessThan(System.Object item)
        {
            if (item is System.String)
            {
                return compare((System.String)item) < 0;
            }
            else if (item is nInterface)
            {
                return compare(((nInterface)item).Name) < 0;
            }
            return false;
        }
        
        /// <summary>
        /// Matches a string holding this interface's name as well as another interface with the
        /// same name.
        /// </summary>
        public override bool Equals(System.Object item)
        {
            if (item is System.String)
            {
                return compare((System.String)item) == 0;
            }
            else if (item is nInterface)
            {
                return compare(((nInterface)item).Name) == 0;
            }
            return false;
        }
        
        public virtual void  setManager(nInterfaceManager im)
        {
            myManager = im;
        }

        internal nInterface()
		{
		}
		/// <summary>
		/// Copies every common setting from the config. If ACL conversion throws
		/// nBaseAdminException, the list stays null, and convert later replaces a null list with an
		/// empty one.
		/// </summary>
		internal nInterface(fBaseDriverConfig cfg, nInterfaceManager im):base(cfg, im)
		{
			myManager = im;
			
			if (cfg == null)
			{
				throw new nAdminIllegalArgumentException("fDriverConfig Can not be NULL");
			}
			myPoolSize = cfg.getThreadCount();
			myBacklog = cfg.getBacklog();
			myAuthTimeOut = cfg.getAuthTimeOut();
			myAdvertise = cfg.canAdvertise();
			myAutoStart = cfg.getAutoStart();
			myAlias = cfg.getAlias();
			mySendBufferSize = cfg.getWriteBufferSize();
			myRecvBufferSize = cfg.getReadBufferSize();
			allowForInterRealmComms = cfg.isAllowInterRealm();
			allowClientConnections = cfg.isAllowClientConnections();
			allowNIO = cfg.isAllowNIO();
			selectThreadSize = cfg.getSelectorPoolSize();
			lock(this)
			{
				try
				{
					myACLs = convertToAdminAPI(cfg.getACL());
				}
				catch (nBaseAdminException)
				{
				}
			}
		}
		/// <summary>
		/// Unlike the fBaseDriverConfig constructor, this one sets only the manager and the ACL
		/// list. The remaining fields of this class keep their declared defaults.
		/// </summary>
		protected nInterface(fDriverConfig cfg, nInterfaceManager im):base(cfg, im)
		{
			myManager = im;
			lock(this)
			{
				try
				{
					myACLs = convertToAdminAPI(cfg.getACL());
				}
				catch (nBaseAdminException)
				{
				}
			}
		}
		
		internal nInterface(System.String name, System.String protocol, System.String adapter, int port):this(name, protocol, adapter, port, true)
		{
		}
		
		internal nInterface(System.String name, System.String protocol, System.String adapter, int port, bool autoStart)
		{
			// Null, blank (spaces or tabs only) and the listed escape string are rejected.
			if (adapter == null || adapter.Trim().Equals("") || adapter.Equals("\0000"))
			{
				throw new nAdminIllegalArgumentException("Adapter can not be " + adapter);
			}
			// Ports 1 to 65535 are accepted. The adapter is stored trimmed, so " eth0 " becomes
			// "eth0".
			if (port < 1 || port > 65535)
			{
				throw new nAdminIllegalArgumentException("Port can not be " + port);
			}
			base._Name = name;
			myProtocol = protocol;
			myAutoStart = autoStart;
			myPort = port;
			myAdapter = adapter.Trim();
		}
		
		/// <summary>
		/// The ACL list in the target config is cleared and rebuilt from this interface's list. A
		/// failure there is printed, and the settings already written above remain. The alias is
		/// written only when it is set.
		/// </summary>
		internal virtual void  convert(fBaseDriverConfig cfg)
		{
			cfg.setBacklog(myBacklog);
			cfg.setAdapter(myAdapter);
			cfg.setAuthTimeOut(myAuthTimeOut);
			cfg.setPort(myPort);
			cfg.setThreadCount(myPoolSize);
			cfg.setAdvertise(myAdvertise);
			cfg.setAutoStart(myAutoStart);
			if (myAlias != null)
				cfg.setAlias(myAlias);
			cfg.setWriteBufferSize(mySendBufferSize);
			cfg.setReadBufferSize(myRecvBufferSize);
			cfg.setAllowInterRealm(allowForInterRealmComms);
			cfg.setAllowClientConnections(allowClientConnections);
			cfg.setAllowNIO(allowNIO);
			cfg.setSelectorPoolSize(selectThreadSize);
			try
			{
				cfg.getACL().clear();
				if (myACLs == null)
					myACLs = new nACL();
				convertTofAclList(myACLs, cfg.getACL());
			}
			catch (System.Exception ex)
			{
                Console.WriteLine(ex.StackTrace);
			}
		}

        /// <summary>
        /// Name ordering uses String.CompareTo, which is culture-sensitive.
        /// </summary>
        private int compare(System.String test)
        {
            return Name.CompareTo(test);
        }
	}
}
