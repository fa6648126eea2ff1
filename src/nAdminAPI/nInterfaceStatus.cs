namespace com.lanritro.nirvana.nAdminAPI
{
	using System;
	using fDriverConfig = com.lanritro.foundation.drivers.configuration.fDriverConfig;
	using fHTTPConfig = com.lanritro.foundation.drivers.configuration.fHTTPConfig;
	using fHTTPSConfig = com.lanritro.foundation.drivers.configuration.fHTTPSConfig;
	using fSSLConfig = com.lanritro.foundation.drivers.configuration.fSSLConfig;
	using fSharedMemoryConfig = com.lanritro.foundation.drivers.configuration.fSharedMemoryConfig;
	using fSocketConfig = com.lanritro.foundation.drivers.configuration.fSocketConfig;
	using com.lanritro.foundation.fbase;
	using fLogger = com.lanritro.foundation.fbase.fLogger;
	using Observable = com.lanritro.nirvana.client.Observable;
	using nDriverStatus = com.lanritro.nirvana.nbase.nDriverStatus;

    /// <summary>
	/// Each instance of this class details the current status of an interface.
	/// 
	/// <para>
	/// Extends <seealso cref="Observable"/>. Observers receive update when this <seealso cref="nInterfaceStatus"/> changes<br />
	/// </para>
	/// </summary>
	public class nInterfaceStatus : Observable
	{
		/// <summary>
		/// Status codes as reported by the server.
		/// </summary>
		public const int s_stopped = 0;
		public const int s_started = 1;
		public const int s_paused = 2;
		/// <summary>
		/// A status of s_error makes the manager schedule a reload to fetch the error message.
		/// </summary>
		public const int s_error = 3;

		/// <summary>
		/// Rebuilt by setInterface each time the config changes, so callers holding the old object
		/// see stale values.
		/// </summary>
		private nInterface myConfig;

		private int myStatus;
		private string myErrMsg;
		private long myTx;
		private long myRx;
		private long myConn;
		private long myAuthTime;
		private long myFailedConn;
		private long myExhaustedTime;
		private int myIdleThreads;
		private int myExhausted;
		private int myReadBW;
		private int myWriteBW;
		private long myTotalReads;
		private long myTotalWrites;

		public virtual int getStatus()
		{
			return myStatus;
		}

		public virtual nInterface getInterface()
		{
			return myConfig;
		}

		public virtual long getTotalAuthenticationTime()
		{
			return myAuthTime;
		}

		public virtual string getErrorMessage()
		{
			return myErrMsg;
		}

		public virtual long getWaitTime()
		{
			return myExhaustedTime;
		}

		public virtual long getPoolExhaused()
		{
			return myExhausted;
		}

		public virtual long getTotalConnections()
		{
			return myConn;
		}

		public virtual int getCurrentIdleCount()
		{
			return myIdleThreads;
		}

		public virtual long getTotalFailedConnections()
		{
			return myFailedConn;
		}

		public virtual long getTxBytes()
		{
			return myTx;
		}

		public virtual long getRxBytes()
		{
			return myRx;
		}

		/// <summary>
		/// Gets the read bandwidth for this interface. This is represented in bytes.
		/// </summary>
		/// <returns> Bytes per second </returns>
		public int getReadBandWidth()
		{
			return myReadBW;
		}

		/// <summary>
		/// Gets the write bandwidth for this interface. This is represented in bytes.
		/// </summary>
		/// <returns> Bytes per second </returns>
		public int getWriteBandWidth()
		{
			return myWriteBW;
		}

		/// <summary>
		/// Returns the total reads for this interface
		/// </summary>
		/// <returns> the total reads </returns>
		public long getTotalReads()
		{
			return myTotalReads;
		}

		/// <summary>
		/// Returns the total writes for this interface
		/// </summary>
		/// <returns> the total writes </returns>
		public long getTotalWrites()
		{
			return myTotalWrites;
		}


		/// <summary>
		/// The setters below only mark the object changed. The manager calls notifyObservers once
		/// after the whole batch of setters.
		/// </summary>
		internal void setReadBW(int readBW)
		{
			myReadBW = readBW;
			setChanged();
		}

		internal void setWriteBW(int writeBW)
		{
			myWriteBW = writeBW;
			setChanged();
		}

		/// <summary>
		/// Sets the total reads
		/// </summary>
		/// <param name="totalReads"> the total reads </param>
		internal void setTotalReads(long totalReads)
		{
			myTotalReads = totalReads;
			setChanged();
		}

		/// <summary>
		/// Sets the total writes
		/// </summary>
		/// <param name="totalWrites"> the total writes </param>
		internal void setTotalWrites(long totalWrites)
		{
			myTotalWrites = totalWrites;
			setChanged();
		}


		internal virtual void setStatus(int status)
		{
			myStatus = status;
			setChanged();
		}

		internal virtual void setErrorMessage(string msg)
		{
			// Unlike the other setters, this one notifies at once, because single-interface
			// reloads set nothing else.
			myErrMsg = msg;
			setChanged();
			notifyObservers();
		}

		/// <summary>
		/// SSL and HTTPS are tested before socket and HTTP, presumably because the secure configs
		/// may derive from the plain ones. If no type matches, the previous interface is kept.
		/// </summary>
		internal virtual void setInterface(fDriverConfig cfg, nInterfaceManager im)
		{
			if (cfg is fSSLConfig)
			{
				myConfig = new nSSLInterface((fSSLConfig) cfg, im);
			}
			else if (cfg is fHTTPSConfig)
			{
				myConfig = new nHTTPSInterface((fHTTPSConfig) cfg, im);
			}
			else if (cfg is fSocketConfig)
			{
				myConfig = new nSocketInterface((fSocketConfig) cfg, im);
			}
			else if (cfg is fHTTPConfig)
			{
				myConfig = new nHTTPInterface((fHTTPConfig) cfg, im);
			}
			else if (cfg is fSharedMemoryConfig)
			{
				myConfig = new nSharedMemoryInterface((fSharedMemoryConfig) cfg, im);
			}

			try
			{
				setChanged();
				notifyObservers();
			}
			catch (Exception e1)
			{
				fLogger.log.report(fLog.WARN, e1);
			}
		}


		internal nInterfaceStatus(nDriverStatus cfg, nInterfaceManager im)
		{
			myStatus = cfg.getStatus();
			myErrMsg = cfg.getErrorMessage();

			setInterface(cfg.getConfig(), im);
		}

		internal virtual void setConnCount(long conn)
		{
			myConn = conn;
			setChanged();
		}

		internal virtual void setAuthTime(long auth)
		{
			myAuthTime = auth;
			setChanged();
		}

		internal virtual void setFailedConn(long failed)
		{
			myFailedConn = failed;
			setChanged();
		}

		internal virtual void setExhaustedTime(long exhausted)
		{
			myExhaustedTime = exhausted;
			setChanged();
		}

		internal virtual void setExhaustedCount(int exhausted)
		{
			myExhausted = exhausted;
			setChanged();
		}

		internal virtual void setIdleThreads(int idle)
		{
			myIdleThreads = idle;
			setChanged();
		}

		internal virtual void setTxBytes(long tx)
		{
			myTx = tx;
			setChanged();
		}

		internal virtual void setRxBytes(long rx)
		{
			myRx = rx;
			setChanged();
		}

		public override string ToString()
		{
			// Throws if no known config type was ever matched.
			return myConfig.ToString();
		}
	}

}
