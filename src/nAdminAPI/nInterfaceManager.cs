namespace com.lanritro.nirvana.nAdminAPI
{
	using System;
	using System.Collections;
	using System.Threading;

	using com.lanritro.nirvana.client;
	using com.lanritro.nirvana.nAdmin;
	using com.lanritro.nirvana.nbase;

	using fConstants = com.lanritro.foundation.drivers.configuration.fConstants;
	using fDriverConfig = com.lanritro.foundation.drivers.configuration.fDriverConfig;
	using fLoopConfig = com.lanritro.foundation.drivers.configuration.fLoopConfig;
	using fMulticastConfig = com.lanritro.foundation.drivers.configuration.fMulticastConfig;
	using com.lanritro.foundation.collections;
	using com.lanritro.foundation.fbase;
	using fLogger = com.lanritro.foundation.fbase.fLogger;

	using nSessionNotConnectedException = com.lanritro.nirvana.client.nSessionNotConnectedException;
	using nAckException = com.lanritro.nirvana.nbase.nAckException;
	using nDriverStatus = com.lanritro.nirvana.nbase.nDriverStatus;
	using nPluginDetails = com.lanritro.nirvana.nbase.nPluginDetails;
	using nTimedOutException = com.lanritro.nirvana.nbase.nTimedOutException;
	using nIsClosedException = com.lanritro.nirvana.nbase.session.nIsClosedException;

	/// <summary>
	/// Class to manage a realm's interfaces.
	/// 
	/// <para>Extends <seealso cref="Observable"/>. Observers receive update when an interface is added or deleted.</para>
	/// 
	/// </summary>
	public class nInterfaceManager : Observable, nPkgCloseListener
	{
		/// <summary>
		/// Config group and entry read by the constructor to override the default event timeout.
		/// </summary>
		private const string GRP_NAME = "ClientTimeoutValues";
		private const string GRP_VALUE = "EventTimeout";
		/// <summary>
		/// Milliseconds. modInterface uses it to bound the reconnect wait, and a
		/// "ClientTimeoutValues" group on the realm replaces it at construction.
		/// </summary>
		internal long timeout = 120000;
		internal nRealmNode myRealm;
		private fSortedList<string, nInterfaceStatus> myInterfaces = new fSortedList<string, nInterfaceStatus>();
		internal fSortedList<string, nMulticastConfiguration> myMulticastConfigurations = new fSortedList<string, nMulticastConfiguration>();

		internal nMulticastManager myMulticastManager;
		private ArrayList myConfiguredPlugins;

		internal nInterfaceManager(nRealmNode node)
		{
			myRealm = node;
			myRealm.addCloseListener(this);

			// Interfaces must be loaded before anything else reads myInterfaces. Every lookup and
			// count below assumes the list exists.
			loadInterfaces();
			IEnumerator iter = myRealm.getConfigGroups();
			while (iter.MoveNext())
			{
				nConfigGroup grp = (nConfigGroup) iter.Current;

				if (grp.Name.Equals(GRP_NAME))
				{
					// Only the first matching group is used. If that group has no "EventTimeout"
					// entry, the lookup result is dereferenced and the constructor throws.
					timeout = Convert.ToInt64(grp.find(GRP_VALUE).Value);
					break;
				}
			}
		}

		/// <summary>
		/// Close callback for the realm. Clearing myRealm makes every later session call on this
		/// manager throw instead of using a closed realm.
		/// </summary>
		public virtual void closed(nRealmNode node)
		{
			if (node.Equals(myRealm))
			{
				myRealm = null;
			}
		}

		/// <summary>
		/// This function returns a list of plugins configured in the current realm.
		/// </summary>
		/// <returns> returns a list of plugins configured in the current realm </returns>
		public virtual ArrayList getPluginConfiguration()
		{
			// Returns the live list built by the last full load, not a copy. It is null if updates
			// were disabled when the manager was created.
			return myConfiguredPlugins;
		}

		/// <summary>
		/// Creates a new interface.
		/// </summary>
		/// <param name="newInterface"> Interface to create </param>
		/// <exception cref="nIllegalArgumentException"> if new driver object is null </exception>
		/// <exception cref="nAckException"> if schema did not accept and return an ACK object </exception>
		/// <exception cref="nIsClosedException"> if the connection has gone down. </exception>
		/// <exception cref="nTimedOutException"> if the RNAD response timed out. </exception>
		/// <exception cref="nUnsupportedOperationException"> if the object is not supported by the schema. </exception>
		/// <exception cref="nSecurityException"> if the server rejects the operation </exception>
		public virtual void addInterface(nInterface newInterface)
		{
			if (newInterface == null)
			{
				throw new nAdminIllegalArgumentException("New interface can not be a null object");
			}
			fDriverConfig config = newInterface.convert();
			// The server may assign the name, so it is copied back from config after the call
			// returns.
			myRealm.mySession.addInterface(config);
			newInterface.Name = config.Name;
			newInterface.setManager(this);
		}

		/// <summary>
		/// Deletes the interface supplied
		/// </summary>
		/// <param name="delInterface"> Interface to delete </param>
		/// <exception cref="nIllegalArgumentException"> if new driver object is null </exception>
		/// <exception cref="nAckException"> if schema did not accept and return an ACK object </exception>
		/// <exception cref="nIsClosedException"> if the connection has gone down. </exception>
		/// <exception cref="nTimedOutException"> if the RNAD response timed out. </exception>
		/// <exception cref="nUnsupportedOperationException"> if the object is not supported by the schema. </exception>
		/// <exception cref="nSecurityException"> if the server rejects the operation </exception>
		public virtual void delInterface(nInterface delInterface)
		{
			if (delInterface == null)
			{
				throw new nAdminIllegalArgumentException("Interface object to delete was passed as null");
			}
			myRealm.mySession.delInterface(delInterface.convert());
		}

		/// <summary>
		/// Modifies the interface supplied
		/// </summary>
		/// <param name="modInterface"> Interface to modify </param>
		/// <exception cref="nIllegalArgumentException"> if new driver object is null </exception>
		/// <exception cref="nAckException"> if schema did not accept and return an ACK object </exception>
		/// <exception cref="nIsClosedException"> if the connection has gone down. </exception>
		/// <exception cref="nTimedOutException"> if the RNAD response timed out. </exception>
		/// <exception cref="nUnsupportedOperationException"> if the object is not supported by the schema. </exception>
		/// <exception cref="nSecurityException"> if the server rejects the operation </exception>
		public virtual void modInterface(nInterface modInterface)
		{
			if (modInterface == null)
			{
				throw new nAdminIllegalArgumentException("Interface object to modify was passed as null");
			}
			try
			{
				myRealm.mySession.modInterface(modInterface.convert());
			}
			catch (nSessionNotConnectedException e)
			{
				// wait for connection
				fLogger.log.report(3, "nInterfaceManager.modInterface() : got disconnected from interface [" + modInterface.Name + "]. Waiting to reconnect....");
				long start = 0;
				bool connected = false;
				while (!connected)
				{
					try
					{
						Thread.Sleep(500);
					}
					catch (Exception)
					{
						break;
					}
					// Each pass sleeps 500 ms and counts 500, so the loop gives up after the
					// timeout.
					start += 500;
					if (start >= timeout)
					{
						break;
					}
					connected = myRealm.mySession.isConnected();
				}
				if (connected)
				{
					fLogger.log.report(3, "nInterfaceManager.modInterface() : got reconnected to interface [" + modInterface.Name + "]");
					myRealm.mySession.modInterface(modInterface.convert());
				}
				else
				{
					fLogger.log.report(3, "nInterfaceManager.modInterface() : failed to reconnect to interface [" + modInterface.Name + "] after waiting for " + start);
					// Rethrowing the original exception keeps the caller's view of the failure as
					// not connected.
					throw e;
				}
			}
		}

		/// <summary>
		/// Returns the number of configured 'shared memory' interfaces in the realm
		/// </summary>
		/// <returns> the number of configured 'shared memory' interfaces </returns>
		public virtual int getNumberOfSHM()
		{
			int s = 0;
			foreach (nInterfaceStatus status in myInterfaces.Values)
			{
				if (status.getInterface() is nSharedMemoryInterface)
				{
					s++;
				}
			}
			return s;
		}

		/// <summary>
		/// Returns the number of configured 'socket' interfaces in the realm
		/// </summary>
		/// <returns> the number of configured 'socket' interfaces </returns>
		public virtual int getNumberOfNSP()
		{
			int s = 0;
			foreach (nInterfaceStatus status in myInterfaces.Values)
			{
				if (status.getInterface() is nSocketInterface)
				{
					s++;
				}
			}
			return s;
		}

		/// <summary>
		/// Returns the number of configured 'HTTP' interfaces in the realm
		/// </summary>
		/// <returns> the number of configured 'HTTP' interfaces </returns>
		public virtual int getNumberOfNHP()
		{
			int s = 0;
			foreach (nInterfaceStatus status in myInterfaces.Values)
			{
				if (status.getInterface() is nHTTPInterface)
				{
					s++;
				}
			}
			return s;
		}

		/// <summary>
		/// Returns the number of configured 'HTTPS' interfaces in the realm
		/// </summary>
		/// <returns> the number of configured 'HTTPS' interfaces </returns>
		public virtual int getNumberOfNHPS()
		{
			int s = 0;
			foreach (nInterfaceStatus status in myInterfaces.Values)
			{
				if (status.getInterface() is nHTTPSInterface)
				{
					s++;
				}
			}
			return s;
		}

		/// <summary>
		/// Returns the number of configured 'SSL' interfaces in the realm
		/// </summary>
		/// <returns> the number of configured 'SSL' interfaces </returns>
		public virtual int getNumberOfNSPS()
		{
			int s = 0;
			foreach (nInterfaceStatus status in myInterfaces.Values)
			{
				if (status.getInterface() is nSSLInterface)
				{
					s++;
				}
			}
			return s;
		}

		/// <summary>
		/// Return an <seealso cref="ArrayList"/> of interfaces active in this realm
		/// 
		/// </summary>
		/// <returns> ArrayList of interfaces active in this realm </returns>
		public virtual ArrayList getInterfaces()
		{
			ArrayList retVal = new ArrayList();

			foreach (nInterfaceStatus status in myInterfaces.Values)
			{
				retVal.Add(status);
			}

			return retVal;
		}

		/// <summary>
		/// Helper method to locate a named interface
		/// </summary>
		/// <param name="name"> The name of the interface to find </param>
		/// <returns> an <seealso cref="nInterfaceStatus"/> </returns>
		public virtual nInterfaceStatus findInterface(string name)
		{
			if (name == null)
			{
				throw new nAdminIllegalArgumentException("Name can not be null");
			}

			if (name.Trim().Length == 0)
			{
				throw new nAdminIllegalArgumentException("Name can not be zero length");
			}

			// Keys are stored lower-cased in the default culture, so lookups are case-insensitive.
			// A missing name gives null.
			return myInterfaces.find(name.ToLower(nConstants.getDefaultCulture()));
		}

		/// <summary>
		/// Stops the interface supplied
		/// </summary>
		/// <param name="inter"> Interface to stop </param>
		public virtual void stopInterface(nInterface inter)
		{
			if (inter == null)
			{
				throw new nAdminIllegalArgumentException("Interface object to stop was passed as null");
			}

			// The existence check uses the local cache, which may lag the server until the next
			// load or callback.
			if (findInterface(inter.Name) == null)
			{
				throw new nAdminIllegalArgumentException("Interface object does not exist on the server");
			}

			myRealm.mySession.stopInterface(inter.Name);
		}

		/// <summary>
		/// Start the interface supplied
		/// </summary>
		/// <param name="inter"> Interface to start </param>
		public virtual void startInterface(nInterface inter)
		{
			if (inter == null)
			{
				throw new nAdminIllegalArgumentException("Interface object to start was passed as null");
			}

			if (findInterface(inter.Name) == null)
			{
				throw new nAdminIllegalArgumentException("Interface object does not exist on the server");
			}

			myRealm.mySession.startInterface(inter.Name);
		}

		/// <summary>
		/// Created lazily.
		/// </summary>
		protected internal nMulticastManager getMulticastManager()
		{
			if (myMulticastManager == null)
			{
				myMulticastManager = new nMulticastManager(this);
			}
			return myMulticastManager;
		}

		/// <summary>
		/// Make the schema re-read the definition for the named driver and update the objects here.
		/// </summary>
		/// <param name="name"> The name of the driver to reload. </param>
		internal virtual void reloadInterface(string name)
		{
			// The reload runs on its own thread, so callers inside a server callback return
			// without waiting.
			new Reload(this, name);
		}

      /// <summary>
      /// Simple class to reload a named driver from the schema on a background thread.
      /// </summary>
      internal class Reload
      {
         private nInterfaceManager myMgr;
         private string myName;

         public Reload(nInterfaceManager mgr, string name)
         {
            myMgr = mgr;
            myName = name;
            (new Thread(new ThreadStart(run))
               {Name = "Reload Interfaces", IsBackground = true}).Start();
         }

         public virtual void run()
         {
            try
            {
               // Delay gives the server time to record the new error details before they are
               // fetched. Any failure is swallowed.
               Thread.Sleep(1000);
               myMgr.loadInterfaces(myName);
            }
            catch (Exception)
            {
            }
         }
      }

      /// <summary>
      /// Updates the interfaces from the schema
      /// </summary>
      /// <exception cref="nIsClosedException"> when the session is closed
      ///  </exception>
		internal void reloadInterfaces()
		{
			// Re-applies every interface from the server through the callback path, so observers
			// are notified per interface.
			ArrayList inf = myRealm.mySession.getInterfaces();
			for (int i = 0; i < inf.Count; i++)
			{
				nDriverStatus driverStatusObj = (nDriverStatus) inf[i];
				fDriverConfig driverConfigObj = driverStatusObj.getConfig();
				modInterface(driverConfigObj, driverStatusObj.getStatus());
			}
		}

      /// <summary>
      /// Loads and stores all the interface configurations in the object, checking to see if they
      /// are any errors with the interfaces (i.e. did they fail to start)
      /// </summary>
      /// <exception cref="nPermissionDeniedException"> when <seealso cref="fConstants.ADMIN_PERM_INTERFACE"/> permission is needed
      /// to carry out this method </exception>
      /// <exception cref="nNotConnectedException"> when there is no physical connection to schema
      ///  </exception>
		internal virtual void loadInterfaces()
		{
			loadInterfaces(null);
		}

      /// <summary>
      /// Loads and stores all the interface configurations in the object, checking to see if there
      /// are any errors with the interface (i.e. did it fail to start)
      /// </summary>
      /// <param name="inter"> the interface to load, if null then it will load all interfaces.
      /// </param>
      /// <exception cref="nPermissionDeniedException"> when <seealso cref="fConstants.ADMIN_PERM_INTERFACE"/> permission is needed
      /// to carry out this method </exception>
      /// <exception cref="nNotConnectedException"> when there is no physical connection to schema
      ///  </exception>
		internal virtual void loadInterfaces(string inter)
		{
			// When updates are globally disabled, nothing is loaded and myInterfaces stays as it
			// was (empty at first).
			if (!nRealmNode.sMyEnableUpdates)
			{
				return;
			}

			try
			{
				// Plugin details are optional. If fetching them fails, the list is left partly
				// filled or empty, and interface loading still goes ahead.
				myConfiguredPlugins = new ArrayList();
				ArrayList plugins = myRealm.mySession.getPluginConfiguration();
				for (int x = 0; x < plugins.Count; x++)
				{
					myConfiguredPlugins.Add(new nInterfacePluginConfiguration((nPluginDetails) plugins[x]));
				}
			}
			catch (Exception e2)
			{
				// ignore this we just can't see specific plugin information
			}
			ArrayList inf = myRealm.mySession.getInterfaces();

			// A null name means a full rebuild: both maps are replaced, and loop drivers are
			// skipped entirely.
			if (inter == null)
			{
				myInterfaces = new fSortedList<string, nInterfaceStatus>();
				myMulticastConfigurations = new fSortedList<string, nMulticastConfiguration>();

				for (int i = 0; i < inf.Count; i++)
				{
					nDriverStatus oc = (nDriverStatus) inf[i];

					if (oc.getConfig() is fLoopConfig)
					{
						continue;
					}

					if (oc.getConfig() is fMulticastConfig)
					{
						nMulticastConfiguration cfg = new nMulticastConfiguration((fMulticastConfig) oc.getConfig(), this);
						// Multicast drivers are kept apart from ordinary interfaces, so the counts
						// and getInterfaces never include them.
						myMulticastConfigurations.Add(cfg.Name.ToLower(nConstants.getDefaultCulture()), cfg);
						continue;
					}

					nInterfaceStatus infO = new nInterfaceStatus(oc, this);

					myInterfaces.Add(infO.getInterface().Name.ToLower(nConstants.getDefaultCulture()), infO);
				}
				return;
			}

			for (int i = 0; i < inf.Count; i++)
			{
				nDriverStatus oc = (nDriverStatus) inf[i];
				fDriverConfig obj = oc.getConfig();

				// Single-interface reload matches the name exactly, case-sensitive, and only
				// refreshes the error message.
				if (obj is fLoopConfig || !obj.Name.Equals(inter))
				{
					continue;
				}

				if (obj is fMulticastConfig)
				{
					nMulticastConfiguration cfg = myMulticastConfigurations[obj.Name.ToLower(nConstants.getDefaultCulture())];
					continue;
				}

				nInterfaceStatus infO = myInterfaces[obj.Name.ToLower(nConstants.getDefaultCulture())];
				infO.setErrorMessage(oc.getErrorMessage());
			}
		}

		/// <summary>
		/// Applies a batch of live statistics from the server. A multicast driver is told apart
		/// by its name: the "multicast" prefix or a multicast configuration's name.
		/// </summary>
		internal virtual void update(ArrayList status)
		{
			foreach (nMulticastConfiguration conf in myMulticastConfigurations.Values)
			{
				// Every multicast instance array is cleared before the batch, so instances not
				// present in this batch disappear.
				conf.myInstances = new nMulticastConfigurationStatus[0];
			}

			for (int i = 0; i < status.Count; i++)
			{
				com.lanritro.nirvana.nbase.nInterfaceStatus obj = (com.lanritro.nirvana.nbase.nInterfaceStatus) status[i];
				if (obj.Name.StartsWith("loop"))
				{
					continue; //loop
				}

				if (obj.Name.StartsWith("multicast") || myMulticastConfigurations.ContainsKey(obj.Name.ToLower(nConstants.getDefaultCulture())))
				{
					if (myMulticastConfigurations.ContainsKey(obj.Name.ToLower(nConstants.getDefaultCulture())))
					{
						nMulticastConfiguration conf = myMulticastConfigurations[obj.Name.ToLower(nConstants.getDefaultCulture())];
						if (obj.Name.Equals(conf.Name))
						{
							bool changed = false;
							com.lanritro.nirvana.nbase.nMulticastStatus mobj = new com.lanritro.nirvana.nbase.nMulticastStatus(obj);
							nMulticastConfigurationStatus ins = conf.findInstance(obj.Name);
							if (ins == null)
							{
								ins = new nMulticastConfigurationStatus(mobj);
								conf.putInstance(ins);
							}
							else if (ins.getMulticastName().Equals(mobj.getMulticastName()))
							{
								if (ins.getBytesSent() != mobj.getBytesSent())
								{
									changed = true;
								}
								else if (!ins.getMulticastName().Equals(mobj.getMulticastName()))
								{
									changed = true;
								}
								else if (ins.getResetsSent() != mobj.getResetsSent())
								{
									changed = true;
								}
								else if (ins.getRetransmittedPackets() != mobj.getRetransmittedPackets())
								{
									changed = true;
								}
								else if (ins.getTotalPacketsSent() != mobj.getTotalPacketsSent())
								{
									changed = true;
								}
								else if (ins.getUnAckedPacketQueueSize() != mobj.getUnackedPacketQueueSize())
								{
									changed = true;
								}
								else if (ins.getCurrentClientCount() != mobj.getConnectedClients())
								{
									changed = true;
								}

								if (changed)
								{
									ins.setBytesSent(mobj.getBytesSent());
									ins.setMulticastName(mobj.getMulticastName());
									ins.setResetsSent(mobj.getResetsSent());
									ins.setRetransmittedPackets(mobj.getRetransmittedPackets());
									ins.setTotalPacketsSent(mobj.getTotalPacketsSent());
									ins.setUnAckedPacketQueueSize(mobj.getUnackedPacketQueueSize());
									ins.setCurrentClientCount(mobj.getConnectedClients());
								}
							}
							if (myMulticastManager != null)
							{
								// The multicast manager is notified on each matching pass whether
								// or not anything changed.
								myMulticastManager.callNotify(null);
							}
						}
					}
					continue; // multicast
				}

				// Only interfaces whose name matches exactly are updated. Observers are notified
				// only when a compared counter differs.
				nInterfaceStatus infO = myInterfaces[obj.Name.ToLower(nConstants.getDefaultCulture())];
				if (obj.Name.Equals(infO.getInterface().Name))
				{
					bool changed = false;

					if (infO.getRxBytes() != obj.getByteRX())
					{
						changed = true;
					}
					if (infO.getTxBytes() != obj.getByteTX())
					{
						changed = true;
					}
					if (infO.getTotalConnections() != obj.getTotalConnections())
					{
						changed = true;
					}
					if (infO.getWaitTime() != obj.getExhaustedTime())
					{
						changed = true;
					}
					if (infO.getTotalFailedConnections() != obj.getFailedConnections())
					{
						changed = true;
					}
					if (infO.getCurrentIdleCount() != obj.getIdleThreads())
					{
						changed = true;
					}
					if (infO.getReadBandWidth() != obj.getReadBW())
					{
						changed = true;
					}
					if (infO.getWriteBandWidth() != obj.getWriteBW())
					{
						changed = true;
					}
					if (infO.getTotalReads() != obj.getReadTotal())
					{
						changed = true;
					}
					if (infO.getTotalWrites() != obj.getWriteTotal())
					{
						changed = true;
					}
					if (changed)
					{
						// All counters are copied once any one differs, including auth time and
						// exhausted count, which are not compared.
						infO.setRxBytes(obj.getByteRX());
						infO.setTxBytes(obj.getByteTX());
						infO.setAuthTime(obj.getAuthTime());
						infO.setConnCount(obj.getTotalConnections());
						infO.setExhaustedCount(obj.getExhaustedCount());
						infO.setExhaustedTime(obj.getExhaustedTime());
						infO.setFailedConn(obj.getFailedConnections());
						infO.setIdleThreads(obj.getIdleThreads());
						infO.setReadBW(obj.getReadBW());
						infO.setWriteBW(obj.getWriteBW());
						infO.setTotalReads(obj.getReadTotal());
						infO.setTotalWrites(obj.getWriteTotal());
						try
						{
							// An exception thrown by an observer is logged so that the rest of the
							// batch still gets applied.
							infO.notifyObservers();
						}
						catch (Exception e1)
						{
							fLogger.log.report(fLog.WARN, e1);
						}
					}
				}
			}
		}

      /// <summary>
      /// Method to add a new interface to the list. This method is called by the interface cfg
      /// via callback.
      /// </summary>
      /// <param name="cfg"> the new interface config </param>
      /// <param name="p_status"> the interface status </param>
		internal virtual void addInterface(fDriverConfig cfg, int p_status)
		{
			try
			{
				if (cfg is fMulticastConfig)
				{
					nMulticastConfiguration m = new nMulticastConfiguration((fMulticastConfig) cfg, this);
					myMulticastConfigurations.Add(m.Name.ToLower(nConstants.getDefaultCulture()), m);
					getMulticastManager().callNotify(cfg.Name);
					return;
				}

				nInterfaceStatus infO = new nInterfaceStatus(new nDriverStatus(cfg), this);
				infO.setStatus(p_status);
				myInterfaces.Add(infO.getInterface().Name.ToLower(nConstants.getDefaultCulture()), infO);
				setChanged();
				notifyObservers(infO);
			}
			catch (Exception e1)
			{
				fLogger.log.report(fLog.WARN, e1);
			}
		}

      /// <summary>
      /// Method to delete interface from the list. This method is called by the interface cfg
      /// via callback.
      /// </summary>
      /// <param name="cfg"> the new interface config </param>
		internal virtual void delInterface(fDriverConfig cfg)
		{
			try
			{
				if (cfg is fMulticastConfig)
				{
					myMulticastConfigurations.Remove(cfg.Name.ToLower(nConstants.getDefaultCulture()));
					getMulticastManager().callNotify(cfg.Name);
					return;
				}

				myInterfaces.Remove(cfg.Name.ToLower(nConstants.getDefaultCulture()));
				setChanged();
				// Observers of a removal receive the name, whereas additions pass the status
				// object.
				notifyObservers(cfg.Name);
			}
			catch (Exception e1)
			{
				fLogger.log.report(fLog.WARN, e1);
			}
		}

      /// <summary>
      /// Method to modify an interface from the list. This method is called by the interface cfg
      /// via callback.
      /// </summary>
      /// <param name="cfg"> the new interface config </param>
      /// <param name="p_status"> the interface status </param>
		internal virtual void modInterface(fDriverConfig cfg, int p_status)
		{
			try
			{
				if ((!(cfg is fLoopConfig)))
				{

					if (cfg is fMulticastConfig)
					{
						getMulticastManager().updateInfo((fMulticastConfig) cfg);
					}
					else
					{
						nInterfaceStatus infO = myInterfaces[cfg.Name.ToLower(nConstants.getDefaultCulture())];
						infO.setInterface(cfg, this);
						infO.setStatus(p_status);
						infO.notifyObservers();
					}
				}

				// IF ITS AN ERROR STATUS THEN GET THE UPDATED ERROR DESC
				// IN CASE THERE WAS A NEW ERROR/PROBLEM
				if (p_status == nInterfaceStatus.s_error)
				{
					reloadInterface(cfg.Name);
				}
			}
			catch (Exception e1)
			{
				fLogger.log.report(fLog.WARN, e1);
			}
		}

		internal virtual void setACL(fDriverConfig dc)
		{
			((nAdminSession) myRealm.getSession()).setInterfaceACL(dc);
		}
	}

}
