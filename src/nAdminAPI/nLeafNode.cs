/*
 * Wraps one server-side channel or queue as a leaf in the admin tree. The constructor finds the
 * nearest realm ancestor, gets a client channel or queue handle through that realm's session, and
 * registers for the realm's close callback, which clears the realm, channel and ACL references.
 * Status updates fill counters and turn cumulative totals into per-interval deltas, which the rate
 * getters scale to per-second figures before observers are notified. ACL, join, copy and remove
 * calls walk up to the owning realm and delegate to its session or to copy packages. Join
 * information becomes outbound entries on this node and inbound entries on the target node.
 */
namespace com.lanritro.nirvana.nAdminAPI
{
	using com.lanritro.foundation.security;
	using com.lanritro.nirvana.client;
	using nSecureChannel = com.lanritro.nirvana.nbase.nSecureChannel;
	using nChannelStatus = com.lanritro.nirvana.nbase.nChannelStatus;

	/// <summary>
	/// A node of the directory structure that can have children and can be the child of a node, it can join other
	/// nodes and has the ability to be copied, deleted and modified.
	/// 
	/// Note: This Node type defines the methods to get the relevant live statistics.
	/// 
	/// Nirvana uses the following hierarchical structure to model the Enterprise for management purpose:
	/// 
	/// Enterprise
	///     |
	///     -->Realm
	///           |
	///           -->Channel, Queue(s) and Folder(s)
	/// </summary>
	public class nLeafNode : nNode, nRemovable, nCopyable, nJoinable, nPkgCloseListener
	{
		/// <summary>
		/// Called when the realm this node belongs to is closed </summary>
		/// <param name="node"> the closed realm </param>
		public virtual void closed(nRealmNode node)
		{
			// Only the realm found in the constructor clears state; close notices for other realms
			// are ignored. Afterwards myRealm, myChannel and myACLs read as null for every later
			// call.
			if (node.Equals(myRealm))
			{
				myRealm = null;
				myChannel = null;
				myACLs = null;
			}
		}

		/// <summary>
		/// Return the node's realm. </summary>
		/// <returns> realm </returns>
		public virtual nRealmNode getRealm()
		{
			return myRealm;
		}

		/// <summary>
		/// Get the Absolute Path for this node
		/// </summary>
		/// <returns> Absolute Path (With Respect to Enterprise) </returns>
		public override string getAbsolutePath()
		{
			// The path is built once and cached in myAbsolutePath. Locking on this stops two
			// threads from building it at the same time.
			lock (this)
			{
			   if (myAbsolutePath == null)
			   {
				  // Ancestors are pushed while walking upward, so popping yields them root first.
				  // A node with no parent is never pushed. Example, with a non-clustered RealmA:
				  // Root > RealmA > folder > chan pushes folder, then RealmA, then skips Root.
				  // Popping gives "/RealmA/folder", and "/chan" is appended last.
				  nNode tmpParent = myParent;
				  System.Collections.Stack aStack = new System.Collections.Stack();
				  while (tmpParent != null)
				  {
					 if (tmpParent is nRealmNode)
					 {
						// A clustered realm contributes no segment to the path, even when it has a
						// parent.
						if (tmpParent.myParent != null && !((nRealmNode)tmpParent).isClustered())
						{
						   aStack.Push(tmpParent);
						}
					 }
					 else
					 {
						if (tmpParent.myParent != null)
						{
						   aStack.Push(tmpParent);
						}
					 }
					 tmpParent = tmpParent.myParent;
				  }
				  myAbsolutePath = "";
				  while (aStack.Count != 0)
				  {
					 nNode tmp = (nNode)aStack.Pop();
					 myAbsolutePath = myAbsolutePath + "/" + tmp.Name;
				  }
				  // A node without a parent gets the path "/", whatever the stack produced.
				  if (myParent != null)
				  {
					 myAbsolutePath = myAbsolutePath + "/" + myName;
				  }
				  else
				  {
					 myAbsolutePath = "/";
				  }
			   }
			   return myAbsolutePath;
			}
		}

		/// <returns> cache hit ratio </returns>
		public virtual float getCacheHitRatio()
		{
			return myCacheHitRatio;
		}

		/// <returns> current no of connections </returns>
		public virtual long getCurrentNoOfConnections()
		{
			return myCurrentNoOfConnections;
		}

		/// <returns> current no of events </returns>
		public virtual long getCurrentNumberOfEvents()
		{
			return myCurrentNumberOfEvents;
		}

		/// <returns> LastEID </returns>
		public virtual long getLastEID()
		{
			return myLastEID;
		}

		/// <returns> percentage free in store </returns>
		public virtual int getPercentageFreeInStore()
		{
			return myPercentageFreeInStore;
		}

		/// <returns> total consumed </returns>
		public virtual long getTotalConsumed()
		{
			return myTotalConsumed;
		}

		/// <returns> tot no of connections </returns>
		public virtual long getTotalNoOfConnections()
		{
			return myTotalNoOfConnections;
		}

		/// <returns> total published </returns>
		public virtual long getTotalPublished()
		{
			return myTotalPublished;
		}

		/// <returns> publish rate </returns>
		public virtual float getPublishRate()
		{
			// myPublishRate holds the delta between the last two status updates. If no update has
			// come within one interval plus 2000 ms, it is stale and is zeroed. The delta is
			// scaled to per second: 50 events with an updateInterval of 5000 ms gives 50*1000/5000
			// = 10.
			if (myLastUpdate + myRealm.updateInterval + 2000 < nConstants.currentTimeMillis())
			{
				myPublishRate = 0;
			}

			float tmpRate = (myPublishRate * 1000);
			return (float)(tmpRate / myRealm.updateInterval);
		}

		/// <returns> fanout latency </returns>
		public float getFanoutTime()
		{
			// The stored value is divided by 10, so a stored 25 returns 2.5.
			return myFanoutLatency / 10f;
		}

		/// <returns> consumed rate </returns>
		public virtual float getConsumedRate()
		{
			// Works like getPublishRate, but the staleness grace after the interval is 1000 ms
			// rather than 2000 ms.
			if (myLastUpdate + myRealm.updateInterval + 1000 < nConstants.currentTimeMillis())
			{
				myConsumedRate = 0;
			}

			float tmpRate = (myConsumedRate * 1000);
			return (float)(tmpRate / myRealm.updateInterval);
		}

		/// <returns> connection rate </returns>
		public virtual float getConnectionRate()
		{
			// Same staleness check and per-second scaling as getConsumedRate, applied to the
			// connection delta.
			if (myLastUpdate + myRealm.updateInterval + 1000 < nConstants.currentTimeMillis())
			{
				myConnectionRate = 0;
			}

			float tmpRate = (myConnectionRate * 1000);
			return (float)(tmpRate / myRealm.updateInterval);
		}

		/// <returns> used space </returns>
		public virtual long getUsedSpace()
		{
			return myUsedSpace;
		}

		/// <summary>
		/// Defragment the storage attributed to this store
		/// </summary>
		/// <exception cref="nBaseAdminException"> </exception>
		public virtual void freeUnusedSpace()
		{
			// The server identifies the store by the channel's name, sent through the owning
			// realm's session.
			myRealm.mySession.defragStorage(myChannel.Name);
		}

		/// <summary>
		/// Get the attributes for this channel 
		/// </summary>
		/// <returns> channel attributes </returns>
		public virtual nChannelAttributes getAttributes()
		{
			return myChannel.getClientChannelAttributes();
		}

		public virtual nLeafNode findDeadEventStore()
		{
			// A dead-event handler id of zero means none is set, and null is returned. Any other
			// id is looked up in the realm's node tree and may also yield null.
			long deID = myChannel.getAttributes().getDeadEventHandler();
			if (deID != 0)
			{
				return myRealm.findNodeById(deID);
			}

			return null;
		}

		/// <summary>
		/// Return an enumeration of inbound join details
		/// </summary>
		/// <returns> enumeration of joins </returns>
		public virtual System.Collections.IEnumerator getInboundJoins()
		{
			// Inbound entries are keyed by the source nLeafNode and outbound ones by a
			// "path:target@realm" string, both built in constructJoinInfo. The enumerators run
			// over the live tables.
			return myInbound.Values.GetEnumerator();
		}

		/// <summary>
		/// Return an enumeration of outbound join details
		/// </summary>
		/// <returns> enumeration of joins </returns>
		public virtual System.Collections.IEnumerator getOutboundJoins()
		{
			return myOutbound.Values.GetEnumerator();
		}

		/// <summary>
		/// Return the number of outbound joins
		/// </summary>
		/// <returns> count </returns>
		public virtual int getOutboundJoinCount()
		{
			return myOutbound.Count;
		}

		/// <summary>
		/// Whether channel or queue </summary>
		/// <returns> wheter channel </returns>
		public virtual bool isChannel()
		{
			return _isChannel;
		}

		/// <summary>
		/// Whether node is queue </summary>
		/// <returns> whether node is queue </returns>
		public virtual bool isQueue()
		{
			return !_isChannel;
		}

		/// <summary>
		/// Get whether this a clustered event store or not
		/// </summary>
		/// <returns> whether clustered or not </returns>
		public virtual bool isClusterWide()
		{
			if (isChannel())
			{
				return getAttributes().isClusterWide();
			}
			else
			{
				return getAttributes().isClusterWide();
			}
		}

		/// <summary>
		/// Add an ACL Entry
		/// </summary>
		/// <param name="entry"> the ACL entry to add </param>
		public virtual void addACLEntry(nACLEntry entry)
		{
			// The single entry goes into a one-element list, so the batch method does the
			// conversion, the send and the wait.
			nACL tmpList = new nACL();
			tmpList.add(entry);
			addACLEntries(tmpList);
		}

		/// <summary>
		/// Add an ACL entry
		/// </summary>
		/// <param name="entries"> the ACL entries to add </param>
		public void addACLEntries(nACL entries)
		{
			try
			{
				// The realm's namespace lock is held while sending so that Monitor.Wait can be
				// called on it. The wait releases the lock and returns when the object is pulsed
				// or after nRealmNode.myACLWaitDelay. Any failure, including conversion, is
				// rethrown as nBaseAdminException carrying only the original message.
				lock (myRealm.myNamespaceLock)
				{
					fAclEntry[] tmp = new fAclEntry[entries.size()];
					for (int i = 0; i < tmp.Length; i++)
					{
						tmp[i] = convertTofAclList(entries.get(i));
					}
					// The entries are addressed to the server by this node's absolute path, as a
					// one-element array.
					myRealm.mySession.addACLs(tmp, new string[] { getAbsolutePath() });
					System.Threading.Monitor.Wait(getRealm().myNamespaceLock, nRealmNode.myACLWaitDelay);
				}
			}
			catch (System.Exception e)
			{
				throw new nBaseAdminException("Failed to perform the ACL request:" + e.Message);
			}
		}

		/// <summary>
		/// Remove an ACL entry
		/// </summary>
		/// <param name="entry"> the ACL entry to remove </param>
		public virtual void removeACLEntry(nACLEntry entry)
		{
			nACL tmpList = new nACL();
			tmpList.add(entry);
			removeACLEntries(tmpList);
		}

		/// <summary>
		/// Remove ACL Entries
		/// </summary>
		/// <param name="entries"> the ACL entries to remove </param>
		public void removeACLEntries(nACL entries)
		{
			try
			{
				lock (myRealm.myNamespaceLock)
				{
					fAclEntry[] tmp = new fAclEntry[entries.size()];
					for (int i = 0; i < tmp.Length; i++)
					{
						tmp[i] = convertTofAclList(entries.get(i));
					}
					// Mirrors addACLEntries step for step, but sends delACLs.
					myRealm.mySession.delACLs(tmp, new string[] { getAbsolutePath() });
					System.Threading.Monitor.Wait(getRealm().myNamespaceLock, nRealmNode.myACLWaitDelay);
				}
			}
			catch (System.Exception e)
			{
				throw new nBaseAdminException("Failed to perform the ACL request:" + e.Message);
			}
		}
		/// <summary>
		/// Modify an ACL Entry
		/// </summary>
		/// <param name="entry"> the ACL entry to modify </param>
		public virtual void modACLEntry(nACLEntry entry)
		{
			nACL tmpList = new nACL();
			tmpList.add(entry);
			modACLEntries(tmpList);
		}

		/// <summary>
		/// Modify ACL Entries
		/// </summary>
		/// <param name="entries"> the ACL entries to modify </param>
		public void modACLEntries(nACL entries)
		{
			// No separate modify request exists; the entries are sent as an add.
			addACLEntries(entries);
		}

		public virtual void setACLs(nACL acl)
		{
			try
			{
				// On the first call there is no cached list, so one is created and the wait after
				// sending is skipped. Later calls wait up to 10000 ms on the cached list for a
				// pulse.
				bool wait = true;
				if (myACLs == null)
				{
					myACLs = new nACL();
					wait = false;
				}
				lock (myACLs)
				{
				   // If the caller passes the cached list itself, the copy is skipped. Otherwise
				   // its contents are copied in, so the cached object stays the same instance.
				   if (myACLs != acl)
				   {
					  myACLs.copy(acl);
				   }
				   // The channel's ACL is cleared and rebuilt from the cached list, so entries
				   // absent from the new list are dropped before sending.
				   myChannel.getACL().clear();
				   convertTofAclList(myACLs, myChannel.getACL());
				   // A cluster-wide channel is sent through the cluster master's session when both
				   // a cluster and a master exist. Otherwise, and for non-cluster channels, it
				   // goes through this realm's session.
				   if (myChannel.getAttributes().isClusterWide())
				   {
					  bool sent = false;
					  if (myRealm.getCluster() != null && myRealm.getCluster().getMaster() != null)
					  {
						 sent = true;
						 myRealm.getCluster().getMaster().mySession.setChannelACL(myChannel);
					  }
					  if (!sent)
					  {
						 myRealm.mySession.setChannelACL(myChannel);
					  }
				   }
				   else
				   {
					  myRealm.mySession.setChannelACL(myChannel);
				   }
				   // resetChange marks the cached list as matching what was just sent.
				   myACLs.resetChange();
				   if (wait)
				   {
					  System.Threading.Monitor.Wait(myACLs, 10000);
				   }
				}
			}
			catch (System.Exception e)
			{
				// A failure message containing "SECURITY" becomes
				// nInsufficientPrivilegesException; any other failure becomes nBaseAdminException.
				if (e.Message.IndexOf("SECURITY") != -1)
				{
					throw new nInsufficientPrivilegesException("Realm  :" + Name + " Name : " + Name + " Exception : " + e.Message);
				}
				else
				{
					throw new nBaseAdminException("Realm:" + Name + " Exception : " + e.Message);
				}
			}
		}

		/// <summary>
		/// Get the ACLs associated with this node
		/// </summary>
		/// <returns> list of acls associated with this node </returns>
		public virtual nACL getACLs()
		{
			// On the first call the cache is built from the channel's ACL. Later calls return that
			// same object, which setACLs updates in place.
			lock (this)
			{
				if (myACLs == null)
				{
					myACLs = convertToAdminAPI(myChannel.getACL());
				}
			}
			return myACLs;
		}

		/// <summary>
		/// Add a listener for the connection list events
		/// </summary>
		/// <param name="listener"> the listener to add </param>
		public virtual void addListener(nConnectionListener listener)
		{
			// Only the first listener is registered; later calls are ignored while myListener is
			// set. For a queue the wrapper is stored but not attached to any client channel.
			if (myListener == null)
			{
				myListener = new nChannelListener(this, listener);
				if (isChannel())
				{
					try
					{
						myClientChannel.addConnectionListener(myListener);
					}
					catch (nBaseClientException e)
					{
						throw new nBaseAdminException("Unknown exception : adding connection listener to channel " + getAttributes().getName() + ":" + e.Message);
					}
				}
			}
		}

		/// <summary>
		/// remove the connection listener from the engine
		/// </summary>
		public virtual void delListener()
		{
			// myListener is not cleared here, so a later addListener keeps the old wrapper and
			// does not register again.
			if (myClientChannel != null)
			{
				try
				{
					myClientChannel.removeConnectionListener();
				}
				catch (nBaseClientException)
				{
					throw new nBaseAdminException("Unknown exception : removing connection listener from channel " + getAttributes().getName());
				}
			}
		}

		/// <summary>
		/// remove all connections as a result of a disconnect
		/// </summary>
		internal virtual void disconnected()
		{
			// Each connection is reported as removed to the listener before the table is replaced
			// with an empty one. The walk goes over a copy: the listener takes each one out.
			System.Collections.IEnumerator it = new System.Collections.ArrayList(myConnections.Values).GetEnumerator();
			while (it.MoveNext())
			{
				nConnectionDetails c = (nConnectionDetails) it.Current;
				if (myListener != null)
				{
					myListener.delConnection(c.getId());
				}
			}
			// The table is replaced with a fresh one rather than cleared, after the listener has
			// been told of each removal.
			myConnections = new System.Collections.Hashtable();
		}

		/// <summary>
		/// method to recreate the channel after a realm reconnect
		/// </summary>
		internal virtual void reconnected()
		{
		}

		/// <summary>
		/// Maps connection id to nConnectionDetails. nChannelListener adds and removes entries as
		/// the client reports connections.
		/// </summary>
		internal System.Collections.Hashtable myConnections = new System.Collections.Hashtable();
		/// <summary>
		/// Keyed by the source nLeafNode; another node's constructJoinInfo writes entries here.
		/// </summary>
		internal System.Collections.Hashtable myInbound = new System.Collections.Hashtable();
		/// <summary>
		/// Keyed by "relativePath:target@realm" with leading slashes dropped. statusUpdate looks up
		/// entries by this key to apply join counts.
		/// </summary>
		internal System.Collections.Hashtable myOutbound = new System.Collections.Hashtable();
		/// <summary>
		/// At most one of the client channel and client queue handles is set, chosen by channel
		/// mode. It stays null if the lookup failed.
		/// </summary>
		internal nChannel myClientChannel;
		internal nQueue myClientQueue;
		internal nChannelListener myListener;

		internal nLeafNode(string name, nSecureChannel channel, nNode parent) : base(name, parent)
		{
			myChannel = channel;
			nNode n = parent;
			// Any mode other than QUEUE_TYPE counts as a channel.
			_isChannel = !(myChannel.getAttributes().getChannelMode() == nChannelAttributes.QUEUE_TYPE);
			// The walk stops at the first realm ancestor, which is stored and registered for close
			// callbacks. If there is no realm ancestor, myRealm stays null and the session lookups
			// below throw into the empty catches.
			while (n != null && myRealm == null)
			{
				if (n is nRealmNode)
				{
					myRealm = (nRealmNode) n;
					myRealm.addCloseListener(this);
				}
				n = n.myParent;
			}
			if (isChannel())
			{
				try
				{
					// Lookup failures are swallowed and leave myClientChannel null. When updates
					// are enabled, the node is queued with the realm for join retrieval.
					myClientChannel = myRealm.mySession.getChannel(myChannel.getAttributes());
					if (nRealmNode.sMyEnableUpdates)
					{
						myRealm.addGetJoin(this);
					}
				}
				catch (System.Exception)
				{
				}
			}
			else
			{
				try
				{
					myClientQueue = myRealm.mySession.getQueue(myChannel.getAttributes());
				}
				catch (System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// Every ACL entry made for this node is a channel ACL entry, whether the subject is a
		/// name, a security group or an fAclGroup.
		/// </summary>
		internal override nACLEntry createACLEntry(string subject, System.Collections.BitArray bs)
		{
			return new nChannelACLEntry(subject, bs);
		}

		internal override nACLEntry createACLEntry(nSecurityGroup grp, System.Collections.BitArray bs)
		{
			return new nChannelACLEntry(grp, bs);
		}

		internal override nACLEntry createACLEntry(fAclGroup grp, System.Collections.BitArray bs)
		{
			return new nChannelACLEntry(grp, bs);
		}

		public static nACL createACL()
		{
			return new nACL();
		}

		/// <summary>
		/// Status update received for this channel
		/// </summary>
		/// <param name="status"> the status update </param>
		internal virtual void statusUpdate(nChannelStatus status)
		{
			if (status != null)
			{
				// Stamps myLastUpdate, which the rate getters compare against the clock.
				myLastUpdate = nConstants.currentTimeMillis();
				myCacheHitRatio = status.getCacheHitRatio();
				myCurrentNoOfConnections = status.getCurrentNoOfConnections();
				myCurrentNumberOfEvents = status.getCurrentNumberOfEvents();
				myLastEID = status.getLastEID();
				myPercentageFreeInStore = status.getPercentageFreeInStore();
				myUsedSpace = status.getUsedSpace();
				// Each rate is the difference between consecutive cumulative totals. While the
				// previous total is zero, the rate keeps its old value. A drop in the total gives
				// a negative delta, clamped to zero. Example: 1200 published before and 1250 now
				// sets myPublishRate to 50.
				if (myTotalNoOfConnections != 0)
				{
					myConnectionRate = (int)(status.getTotalNoOfConnections() - myTotalNoOfConnections);
					if (myConnectionRate < 0)
					{
						myConnectionRate = 0;
					}

				}
				if (myTotalPublished != 0)
				{
					myPublishRate = (int)(status.getTotalPublished() - myTotalPublished);
					if (myPublishRate < 0)
					{
						myPublishRate = 0;
					}
				}

				if (myTotalConsumed != 0)
				{
					myConsumedRate = (int)(status.getTotalConsumed() - myTotalConsumed);
					if (myConsumedRate < 0)
					{
						myConsumedRate = 0;
					}
				}

				// The totals are stored only after the deltas, so the next update is measured
				// against these values.
				myTotalNoOfConnections = status.getTotalNoOfConnections();
				myTotalPublished = status.getTotalPublished();
				myTotalConsumed = status.getTotalConsumed();

				// Each entry string is split on ':', '@' and '>' into at most four fields: field 1
				// is the target node, field 2 the realm's internal name and field 3 the count for
				// nJoinDetails.update. Example: "a/b:c/d@R>17" gives key "a/b:c/d@R", relkey
				// "c/d@R" and fields "a/b", "c/d", "R", "17".
				System.Collections.ArrayList tmpList = status.getJoins();

				for (int i = 0; i < tmpList.Count; i++)
				{
					string[] args = new string[4];
					string tmp = tmpList[i].ToString();
					string key = tmp.Substring(0, tmp.IndexOf('>'));
					string relkey = key.Substring(key.IndexOf(":") + 1);
					if (relkey.StartsWith("/"))
					{
						relkey = relkey.Substring(1);
					}
					string[] bits = tmp.Split(":@>".ToCharArray());
					for (int j = 0; j < bits.Length; j++)
					{
						args[j] = bits[j];
					}
					nRealmNode otherRealm;
					nLeafNode otherNode;
					string join;
					// For another realm, the key is rebuilt as this node's realm-relative path,
					// ":" and the target path, "@" and the realm name, matching the outbound key
					// format. If a lookup throws, the raw key from the string is kept.
					if (!getRealm().getInternalName().Equals(args[2]))
					{ // External realm
						try
						{
							otherRealm = getRealm().findRealm(args[2]);
							otherNode = (nLeafNode)otherRealm.findNode(args[1]);
							join = otherNode.getRelativePath(getRealm()) + "@" + otherRealm.Name;
							if (join.StartsWith("/"))
							{
								join = join.Substring(1);
							}
							key = getRelativePath(getRealm()) + ":" + join;
							if (key.StartsWith("/"))
							{
								key = key.Substring(1);
							}
						}
						catch (System.Exception)
						{
						}
					}
					else
					{
						// For this realm, the key is this node's absolute path followed by relkey,
						// with a leading "/" dropped.
						key = getAbsolutePath() + ":" + relkey;
						if (key.StartsWith("/"))
						{
							key = key.Substring(1);
						}
					}
					// On a miss, the leading realm name and its separator are stripped and the
					// lookup retried. For example, "RealmA/chan:x@RealmA" becomes "chan:x@RealmA".
					// Entries matching neither form are ignored.
					nJoinDetails tmpJoin = (nJoinDetails)myOutbound[key];
					if (tmpJoin == null)
					{
						key = key.Substring(getRealm().Name.Length + 1);
						tmpJoin = (nJoinDetails)myOutbound[key];
					}
					if (tmpJoin != null)
					{
						tmpJoin.update(System.Convert.ToInt64(args[3]));
					}
				}
				// The join list taken from the status object is emptied after use.
				tmpList.Clear();
				// Observers are notified once per non-null update. Exceptions thrown by observers
				// are logged at level 3 and do not stop the update.
				this.setChanged();
				try
				{
					this.notifyObservers();
				}
				catch (System.Exception e)
				{
					com.lanritro.foundation.fbase.fLogger.log.report(3, e);
				}
				myLastNullUpdate = nConstants.currentTimeMillis();
			}
			else
			{
				// A null status notifies only if more than 1000 ms have passed since the previous
				// update of either kind. The stamp is refreshed regardless, so nulls arriving less
				// than a second apart never notify.
				if (nConstants.currentTimeMillis() - myLastNullUpdate > 1000)
				{
					this.setChanged();
					try
					{
						this.notifyObservers();
					}
					catch (System.Exception e)
					{
						com.lanritro.foundation.fbase.fLogger.log.report(3, e);
					}
				}
				myLastNullUpdate = nConstants.currentTimeMillis();
			}
		}

		public virtual void remove(bool removeChildren)
		{
			// Walks up to the owning realm, then deletes the channel or queue through that realm's
			// session. Client exceptions become nNodeException with the same message.
			nNode np = getParent();
			while (!(np is nRealmNode))
			{
				np = np.getParent();
			}
			nRealmNode aRealm = (nRealmNode) np;
			if (isChannel())
			{
				try
				{
					aRealm.getSession().deleteChannel(getAttributes());
				}
				catch (nBaseClientException e)
				{
					throw new nNodeException(e.Message);
				}
			}
			else
			{
				try
				{
					aRealm.getSession().deleteQueue(getAttributes());
				}
				catch (nBaseClientException e)
				{
					throw new nNodeException(e.Message);
				}
			}
		}



		/// <summary>
		/// The work is done by constructing nPkgLeafCopy for channels or nPkgQLeafCopy for queues.
		/// The object is not kept, and the target must be an nRealmNode or the cast throws.
		/// </summary>
		public virtual void copy(nNode p_toNode, string p_toName, bool p_waitForComplete, nACL acl, nCommandStatus cmdStatus)
		{
			if (isChannel())
			{
				new nPkgLeafCopy((nRealmNode) p_toNode, this, p_toName, p_waitForComplete, acl, cmdStatus);
			}
			else if (isQueue())
			{
				new nPkgQLeafCopy((nRealmNode) p_toNode, this, p_toName, p_waitForComplete, acl, cmdStatus);
			}

		}

		/// <summary>
		/// The copy goes to this node's own realm under p_toName.
		/// </summary>
		public virtual void copy(string p_toName, bool p_waitForComplete, nACL acl, nCommandStatus cmdStatus)
		{
			nNode np = getParent();
			while (!(np is nRealmNode))
			{
				np = np.getParent();
			}
			nRealmNode aRealm = (nRealmNode) np;
			if (isChannel())
			{
				new nPkgLeafCopy(aRealm, this, p_toName, p_waitForComplete, acl, cmdStatus);
			}
			else if (isQueue())
			{
				new nPkgQLeafCopy(aRealm, this, p_toName, p_waitForComplete, acl, cmdStatus);
			}

		}

		/// <summary>
		/// The new name is taken from p_attr, and the attributes themselves are passed on to the
		/// copy.
		/// </summary>
		public virtual void copy(nNode p_toNode, bool p_waitForComplete, nChannelAttributes p_attr, nACL acl, nCommandStatus cmdStatus)
		{
			if (isChannel())
			{
				new nPkgLeafCopy((nRealmNode) p_toNode, this, p_attr.getName(), p_attr, p_waitForComplete, acl, cmdStatus);
			}
			else if (isQueue())
			{
				new nPkgQLeafCopy((nRealmNode) p_toNode, this, p_attr.getName(), p_attr, p_waitForComplete, acl, cmdStatus);
			}
		}

		/// <summary>
		/// Same as the overload with an ACL, but passes a null ACL.
		/// </summary>
		public virtual void copy(nNode p_toNode, bool p_waitForComplete, nChannelAttributes p_attr, nCommandStatus cmdStatus)
		{
			if (isChannel())
			{
				new nPkgLeafCopy((nRealmNode) p_toNode, this, p_attr.getName(), p_attr, p_waitForComplete, null, cmdStatus);
			}
			else if (isQueue())
			{
				new nPkgQLeafCopy((nRealmNode) p_toNode, this, p_attr.getName(), p_attr, p_waitForComplete, null, cmdStatus);
			}

		}

		/// <summary>
		/// Copies into this node's own realm, naming the copy from p_attr.
		/// </summary>
		public virtual void copy(bool p_waitForComplete, nChannelAttributes p_attr, nACL acl, nCommandStatus cmdStatus)
		{
			nNode np = getParent();
			while (!(np is nRealmNode))
			{
				np = np.getParent();
			}
			nRealmNode aRealm = (nRealmNode) np;
			if (isChannel())
			{
				new nPkgLeafCopy(aRealm, this, p_attr.getName(), p_attr, p_waitForComplete, acl, cmdStatus);
			}
			else if (isQueue())
			{
				new nPkgQLeafCopy(aRealm, this, p_attr.getName(), p_attr, p_waitForComplete, acl, cmdStatus);
			}
		}

		/// <summary>
		/// Only channels can be join sources. Each endpoint's handle is found through the session
		/// of its own owning realm, so the two ends may sit in different realms. p_toNode must be
		/// an nLeafNode. Only nBaseClientException is wrapped as nBaseAdminException.
		/// </summary>
		public virtual void deleteJoin(nNode p_toNode)
		{
			if (!isChannel())
			{
				throw new nUnsupportedJoinException(getAttributes().getName() + " is a not a channel");
			}
			nChannel aClientChannel = null;
			nChannel aClientChannel2 = null;
			nQueue aClientQueue = null;
			nNode np = getParent();
			while (!(np is nRealmNode))
			{
				np = np.getParent();
			}
			nRealmNode aRealm = (nRealmNode) np;
			try
			{
				aClientChannel = aRealm.getSession().findChannel(getAttributes());
				nLeafNode tmpNode = (nLeafNode) p_toNode;
				np = tmpNode.getParent();
				while (!(np is nRealmNode))
				{
					np = np.getParent();
				}
				nRealmNode Node = (nRealmNode) np;
				if (tmpNode.isQueue())
				{
					aClientQueue = Node.getSession().findQueue(tmpNode.getAttributes());
				}
				else
				{
					aClientChannel2 = Node.getSession().findChannel(tmpNode.getAttributes());
				}
				if (tmpNode.isQueue())
				{
					aClientChannel.deleteJoin(aClientQueue);
				}
				else
				{
					aClientChannel.deleteJoin(aClientChannel2);
				}

			}
			catch (nBaseClientException e)
			{
				throw new nBaseAdminException(e.Message);
			}
		}

		/// <summary>
		/// Delegates with allowPurges set to true.
		/// </summary>
		public virtual void join(nNode p_toNode, bool p_isRouted, int p_hopcount, string p_Selector)
		{
			join(p_toNode, p_isRouted, p_hopcount, p_Selector, true);
		}

		public virtual void join(nNode p_toNode, bool p_isRouted, int p_hopcount, string p_Selector, bool allowPurges)
		{
			if (!isChannel())
			{
				throw new nUnsupportedJoinException(getAttributes().getName() + " is a not a channel");
			}
			nChannel aClientChannel = null;
			nChannel aClientChannel2 = null;
			nQueue aClientQueue = null;
			nNode np = getParent();
			while (!(np is nRealmNode))
			{
				np = np.getParent();
			}
			nRealmNode aRealm = (nRealmNode) np;
			try
			{
				aClientChannel = aRealm.getSession().findChannel(getAttributes());
				nLeafNode tmpNode = (nLeafNode) p_toNode;
				np = tmpNode.getParent();
				while (!(np is nRealmNode))
				{
					np = np.getParent();
				}
				nRealmNode Node = (nRealmNode) np;
				if (tmpNode.isQueue())
				{
					aClientQueue = Node.getSession().findQueue(tmpNode.getAttributes());
				}
				else
				{
					aClientChannel2 = Node.getSession().findChannel(tmpNode.getAttributes());
				}
				// p_Selector must not be null; an empty string means no selector and is turned
				// into null. A hop count of -1 uses the plain join overloads. Any other count uses
				// the routed overload with true, the count and the selector, and only channel
				// targets take the purge flag.
				if (p_Selector.Length == 0)
				{
					p_Selector = null;
					if (p_hopcount == -1)
					{
						if (tmpNode.isQueue())
						{
							aClientChannel.joinChannel(aClientQueue);
						}
						else
						{
							aClientChannel.joinChannel(aClientChannel2);
						}
					}
					else
					{
						if (!tmpNode.isQueue())
						{
							aClientChannel.joinChannel(aClientChannel2, true, p_hopcount, p_Selector, allowPurges);
						}
						else
						{
							aClientChannel.joinChannel(aClientQueue, true, p_hopcount, p_Selector);
						}
					}
				}
				else // SELECTOR NOT NULL
				{
					if (p_hopcount == -1)
					{
						if (tmpNode.isQueue())
						{
							aClientChannel.joinChannel(aClientQueue, p_Selector);
						}
						else
						{
							aClientChannel.joinChannel(aClientChannel2, p_Selector);
						}
					}
					else
					{
						if (tmpNode.isQueue())
						{
							aClientChannel.joinChannel(aClientQueue, true, p_hopcount, p_Selector);
						}
						else
						{
							aClientChannel.joinChannel(aClientChannel2, true, p_hopcount, p_Selector, allowPurges);
						}
					}
				}
			}
			catch (nBaseClientException e)
			{
				throw new nBaseAdminException(e.Message);
			}
		}

		/// <summary>
		/// Uses the selector overload without a hop count. The selector is passed as given,
		/// including an empty string.
		/// </summary>
		public virtual void join(nNode p_toNode, string p_Selector)
		{
			if (!isChannel())
			{
				throw new nUnsupportedJoinException(getAttributes().getName() + " is a not a channel");
			}
			nChannel aClientChannel = null;
			nChannel aClientChannel2 = null;
			nQueue aClientQueue = null;
			try
			{
				nNode np = getParent();
				while (!(np is nRealmNode))
				{
					np = np.getParent();
				}
				nRealmNode aRealm = (nRealmNode) np;
				aClientChannel = aRealm.getSession().findChannel(getAttributes());
				nLeafNode tmpNode = (nLeafNode) p_toNode;
				np = tmpNode.getParent();
				while (!(np is nRealmNode))
				{
					np = np.getParent();
				}
				nRealmNode Node = (nRealmNode) np;

				if (tmpNode.isQueue())
				{
					aClientQueue = Node.getSession().findQueue(tmpNode.getAttributes());
					aClientChannel.joinChannel(aClientQueue, p_Selector);
				}
				else
				{
					aClientChannel2 = Node.getSession().findChannel(tmpNode.getAttributes());
					aClientChannel.joinChannel(aClientChannel2, p_Selector);
				}

			}
			catch (nBaseClientException e)
			{
				throw new nBaseAdminException(e.Message);
			}
		}

		/// <summary>
		/// Only a queue can be an archive destination. The source is found through its own realm's
		/// session and the queue through the queue's realm session.
		/// </summary>
		public void archiveJoin(nNode p_toNode, string p_Selector)
		{
			if (!isChannel())
			{
				throw new nUnsupportedJoinException(getAttributes().getName() + " is a not a channel");
			}
			nChannel aClientChannel = null;
			nQueue aClientQueue = null;
			try
			{
				nNode np = getParent();
				while (!(np is nRealmNode))
				{
					np = np.getParent();
				}
				nRealmNode aRealm = (nRealmNode) np;
				aClientChannel = aRealm.getSession().findChannel(getAttributes());
				nLeafNode tmpNode = (nLeafNode) p_toNode;
				np = tmpNode.getParent();
				while (!(np is nRealmNode))
				{
					np = np.getParent();
				}
				nRealmNode Node = (nRealmNode) np;

				if (tmpNode.isQueue())
				{
					aClientQueue = Node.getSession().findQueue(tmpNode.getAttributes());
					aClientChannel.joinChannelToArchive(aClientQueue, p_Selector);
				}
				else
				{
					throw new nUnsupportedJoinException("Archive destination only supports queues");
				}

			}
			catch (nBaseClientException e)
			{
				throw new nBaseAdminException(e.Message);
			}
		}

		/// <summary>
		/// Get join details from server
		/// </summary>
		internal virtual void getJoinDetailsFromServer()
		{
			// Join info is fetched once. gotJoins is set only after every entry is processed
			// without a client exception, so a failed fetch is retried on the next call.
			if (!gotJoins)
			{
				try
				{
					nJoinInformation[] tmpJoins = myClientChannel.getJoinInformation();
					for (int i = 0; i < tmpJoins.Length; i++)
					{
						constructJoinInfo(tmpJoins[i]);
					}
					gotJoins = true;
				}
				catch (nBaseClientException e)
				{
					throw new nBaseAdminException("Unknown exception : Obtaining join info " + getAttributes().getName() + ":" + e.Message);
				}
			}
		}


		/// <summary>
		/// Construct node join info
		/// </summary>
		/// <param name="ji"> the join info object to create from
		/// </param>
		/// <returns> true</returns>
		internal virtual bool constructJoinInfo(nJoinInformation ji)
		{
			try
			{
				// The destination is either "node@realm" for a join into another realm or a bare
				// path within this realm.
				string join = ji.getDestination();
				string relative = null;
				nLeafNode other = null;
				string aJoinString = null;
				string selector = null;
				int hopCount = 0;

				if (join != null && join.IndexOf("@") != -1)
				{
					string[] bits = join.Split('@');
					string node = bits[0];
					string realm = bits[1];
					// The realm is found by findRealm first, then by display name in the realm
					// list. If the realm or the node is not known yet, the info is handed to the
					// realm through addJoin and false is returned.
					nRealmNode otherRealm = getRealm().findRealm(realm);
					if (otherRealm == null)
					{
						System.Collections.ArrayList aList = getRealm().getRealmList();
						for (int i = 0; i < aList.Count; i++)
						{
							if (((nRealmNode)aList[i]).Name.Equals(realm))
							{
								otherRealm = (nRealmNode) aList[i];
								break;
							}
						}
					}
					if (otherRealm == null) // No realm node
					{
						getRealm().addJoin(ji, this);
						return false;
					}
					other = (nLeafNode)otherRealm.findNode(node);
					if (other == null) // No channel node
					{
						getRealm().addJoin(ji, this);
						return false;
					}

					// Example: this node at "/folder/a" joined to "b" in realm R2 gives the key
					// "folder/a:b@R2" once leading slashes are dropped.
					join = other.getRelativePath(other.getRealm()) + "@" + otherRealm.getRealm().getName();
					if (join.StartsWith("/"))
					{
						join = join.Substring(1);
					}
					aJoinString = getRelativePath(getRealm()) + ":" + join;
					if (aJoinString.StartsWith("/"))
					{
						aJoinString = aJoinString.Substring(1);
					}
					selector = ji.getSelector();
					hopCount = ji.getHopCount();
				}
				else if (join != null)
				{
					nRealmNode aRealmNode = null;
					nNode np = getParent();
					while (!(np is nRealmNode))
					{
						np = np.getParent();
					}
					aRealmNode = (nRealmNode) np;
					// For a local join, the key is built before the target check, using the owning
					// realm node's name as the realm part.
					relative = getRelativePath(aRealmNode);
					other = (nLeafNode)aRealmNode.findNode(join);
					if (join.StartsWith("/"))
					{
						join = join.Substring(1);
					}
					if (relative.StartsWith("/"))
					{
						relative = relative.Substring(1);
					}
					aJoinString = relative + ":" + join + "@" + aRealmNode.Name;
					if (other == null) // No channel node
					{
						getRealm().addJoin(ji, this);
						return false;
					}
					string tmp = other.getRelativePath(aRealmNode);

					// The selector and hop count are taken only when the destination matches the
					// target's realm-relative path after both get a leading "/". Thus "q1" matches
					// "/q1". Otherwise they stay null and 0.
					string j2 = ji.getDestination();
					if (!j2.StartsWith("/"))
					{
						j2 = "/" + j2;
					}
					if (!tmp.StartsWith("/"))
					{
						tmp = "/" + tmp;
					}
					if (j2.Equals(tmp))
					{
						selector = ji.getSelector();
						hopCount = ji.getHopCount();
					}
				}
				else
				{
					com.lanritro.foundation.fbase.fLogger.log.report(2, "Channel Join info for " + getRelativePath(getRealm()) + " contains no destination");
					return false;
				}

				// Purge requests are never allowed toward a queue target.
				bool purges = ji.allowPurgeRequests();
				if (other.getAttributes().getChannelMode() == nChannelAttributes.QUEUE_TYPE)
				{
					purges = false;
				}
				// The outbound entry goes on this node under the string key. The inbound entry
				// goes on the target, keyed by this node, with a hop count one less. Hashtable.Add
				// throws on a duplicate key; the catch logs it at level 3, and true is still
				// returned.
				nJoinDetails outbound = new nJoinDetails(other, selector, true, hopCount, purges, ji.isArchival());
				myOutbound.Add(aJoinString, outbound);
				nJoinDetails inbound = new nJoinDetails(this, selector, false, hopCount - 1, purges, ji.isArchival());
				other.myInbound.Add(this, inbound);
				this.setChanged();
				other.setChanged();
				this.notifyObservers(outbound);
				other.notifyObservers(inbound);

			}
			catch (System.Exception e)
			{
				com.lanritro.foundation.fbase.fLogger.log.report(3, e);
			}
			return true;
		}

		/// <summary>
		/// Bridges the client's connection callbacks into this node's connection table and the
		/// admin nConnectionListener. Locking on the wrapper serializes add and remove calls.
		/// </summary>
		internal class nChannelListener : nChannelConnectionListener
		{
			private nConnectionListener myListener;
			private nLeafNode myLeafNode;

			public nChannelListener(nLeafNode leaf, nConnectionListener list)
			{
				myListener = list;
				myLeafNode = leaf;
			}

			public void newConnection(string connectionId, string[] subject, string filter, string protocol, string name)
			{
				lock (this)
				{
					// Ids unknown to the realm's connection table are ignored. A known one records
					// this node and its filter in the shared connection data, is stored here by
					// id, and is reported as channel-specific details.
					nConnectionDetails details = (nConnectionDetails)myLeafNode.myRealm.myConnections[connectionId];
					if (details != null)
					{
						details.myData.myUsers.Add(myLeafNode, filter);
						nChannelConnectionDetails tmp = new nChannelConnectionDetails(details.myData, filter, name, myLeafNode.getAbsolutePath());
						myLeafNode.myConnections.Add(connectionId, details);
						myListener.add(tmp);
					}
				}
			}

			public virtual void delConnection(string connectionId)
			{
				lock (this)
				{
					// The id is removed even if it was not stored, and the admin listener is still
					// called with whatever was found, possibly null.
					nConnectionDetails details = (nConnectionDetails)myLeafNode.myConnections[connectionId];
					if (details != null && details.myData != null && details.myData.myUsers != null)
					{
						details.myData.myUsers.Remove(myLeafNode);
					}
					myLeafNode.myConnections.Remove(connectionId);
					myListener.del(details);
				}
			}
		}

		/// <summary>
		/// Lazily filled by getACLs, updated in place by setACLs and cleared when the realm closes.
		/// </summary>
		private nACL myACLs;
		private nSecureChannel myChannel;
		private com.lanritro.nirvana.nAdminAPI.nRealmNode myRealm;
		private float myCacheHitRatio;
		private long myTotalNoOfConnections;
		private long myCurrentNoOfConnections;
		internal long myCurrentNumberOfEvents;
		private long myLastEID;
		private long myTotalConsumed;
		private long myTotalPublished;
		private long myFanoutLatency;
		/// <summary>
		/// The rate fields hold per-update deltas, not per-second values; the getters do the
		/// scaling.
		/// </summary>
		private int myConsumedRate;
		private int myPublishRate;
		private int myConnectionRate;
		/// <summary>
		/// Time of the last non-null status update, used by the rate getters for staleness checks.
		/// </summary>
		private long myLastUpdate;
		/// <summary>
		/// Time of the last status update of either kind, used to limit notifications on null
		/// updates.
		/// </summary>
		private long myLastNullUpdate;
		private long myUsedSpace;
		private int myPercentageFreeInStore;
		private bool _isChannel;
		/// <summary>
		/// Set once join info has been fetched and processed successfully.
		/// </summary>
		internal bool gotJoins;
	}

}
