namespace com.lanritro.nirvana.nAdminAPI
{
	using com.lanritro.foundation.fbase;
	using fLogger = com.lanritro.foundation.fbase.fLogger;
	using Observable = com.lanritro.nirvana.client.Observable;
	using System;
	using System.Text;

	/// <summary>
	/// This class details the channel, selector and whether it is a source or a destination join
	/// </summary>
	public class nJoinDetails : Observable
	{

      private nLeafNode myChannel;
      private string mySelector;
      private bool _isSource;
      private bool _allowPurgeRequests;
      private long myLastEID;
      private int myHopCount;
      private bool _isArchive;

      /// <summary>
      /// Null channel and selector are printed as "null" instead of throwing.
      /// </summary>
      public override string ToString()
      {
         StringBuilder stringBuilder = new StringBuilder();
         stringBuilder.Append("[Channel:");
         if (myChannel != null)
         {
            stringBuilder.Append(myChannel.getAbsolutePath());
         }
         else
         {
            stringBuilder.Append("null");
         }
         stringBuilder.Append(" Hop:").Append(myHopCount);
         stringBuilder.Append(" Selector: ");
         if (mySelector != null)
         {
            stringBuilder.Append(mySelector);
         }
         else
         {
            stringBuilder.Append("null");
         }
         stringBuilder.Append(" isSource:").Append(_isSource);
         stringBuilder.Append(" LastEID: ").Append(myLastEID);
         stringBuilder.Append(" AllowPurge:").Append(_allowPurgeRequests);
         stringBuilder.Append(" IsArchival:").Append(_isArchive).Append("]");
         return stringBuilder.ToString();
      }

      /// <summary>
      /// Determines if the join allows purge requests </summary>
      /// <returns> true if the join allows purge requests </returns>
      public virtual bool allowPurgeRequests()
		{
			return _allowPurgeRequests;
		}

		/// <summary>
		/// Gets the selector of this join
		/// </summary>
		/// <returns> the selector of this join </returns>
		public virtual string getSelector()
		{
			return mySelector;
		}

		/// <summary>
		/// Gets the Remote node associated with this join
		/// </summary>
		/// <returns> the Remote node of this join </returns>
		public virtual nLeafNode getRemoteNode()
		{
			return myChannel;
		}

		/// <summary>
		/// Returns true if the remote channel is sending events to this channel.
		/// </summary>
		/// <returns> true is remote node has join-as-source configuration and this realm has
		/// join-as-destination configuration. </returns>
		public virtual bool isSource()
		{
			return _isSource;
		}

		/// <summary>
		/// Gets the last event ID received by this join
		/// </summary>
		/// <returns> the last event ID received by this join </returns>
		public virtual long getLastEID()
		{
			return myLastEID;
		}

		/// <summary>
		/// Gets the hop count of the remote realm
		/// </summary>
		/// <returns> the hop count of the remote realm </returns>
		public virtual int getHopCount()
		{
			return myHopCount;
		}

        /// <summary>
        /// True if the join was created as an archival join.
        /// </summary>
        public bool isArchival()
        {
            return _isArchive;
        }

        /// <summary>
        /// The last event ID starts at 0 until the first call to update.
        /// </summary>
        internal nJoinDetails(nLeafNode channel, string selector, bool source, int hopCount, bool allowPurge, bool archive)
		{
			myChannel = channel;
			mySelector = selector;
			_isSource = source;
			myHopCount = hopCount;
			_allowPurgeRequests = allowPurge;
            _isArchive = archive;
		}


		/// <summary>
		/// Every call notifies observers, even if the event ID has not changed. An observer
		/// exception is logged, not rethrown.
		/// </summary>
		internal virtual void update(long eid)
		{
			myLastEID = eid;
			setChanged();
			try
			{
				notifyObservers();
			}
			catch (Exception e2)
			{
				fLogger.log.report(fLog.WARN, e2);
			}
		}
	}

}
