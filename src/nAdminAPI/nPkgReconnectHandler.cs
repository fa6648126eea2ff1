/*
 * Reacts to the session of one realm node dropping and returning. On disconnect it clears every
 * connection the realm tracks, telling the realm's listener and each leaf that uses the
 * connection, then calls handleDisconnect. On reconnect it calls handleReconnect and starts
 * background threads that process the cluster and validate the namespace. Once closed reports this
 * realm, disconnect does nothing and reconnect only closes the new session.
 */
using System;
using com.lanritro.nirvana.client;
namespace com.lanritro.nirvana.nAdminAPI
{
	/// <summary> Package Level
	/// </summary>
	sealed class nPkgReconnectHandler:nReconnectHandler, nPkgCloseListener
	{
		private nRealmNode myRealm;

		public void  closed(nRealmNode node)
		{
			//We have to compare realmnodes using the equals method as there may be no other
			//reference to the node
			if (node.Equals(myRealm))
			{
				myRealm=null;
			}
		}

		public nPkgReconnectHandler(nRealmNode realm)
		{
			myRealm = realm;
		}

		public bool tryAgain(nSession session)
		{
			return true;
		}

		public void  disconnected(nSession anSession)
		{
			if (myRealm == null || myRealm.isClosed)
				return ;
			if (myRealm.isConnected())
			{
				myRealm.triggerUpdates(null, false);
				// Zero makes the next realm status event see a changed realm count and call
				// updateRealms, unless that event also carries zero.
				myRealm.myNoOfRealms=0;
			}
			System.Collections.Generic.List<nConnectionDetails> remove = new System.Collections.Generic.List<nConnectionDetails>();
			lock (myRealm.myConnections)
			{
				System.Collections.Hashtable c=new System.Collections.Hashtable(myRealm.myConnections);
				foreach (nConnectionDetails cd in c.Values)
				{
					try
					{
						myRealm.myListener.delConnection(cd.getId(), cd.wasClosedByClient());
						// A copy: each leaf's listener takes itself out of myUsers.
						System.Collections.IEnumerator we=new System.Collections.ArrayList(cd.myData.myUsers.Keys).GetEnumerator();
						while (we.MoveNext())
						{
							object t=we.Current;
							if (t is nLeafNode)
							{
								nLeafNode ln=(nLeafNode) t;
								try
								{
									ln.myListener.delConnection(cd.getId());
								}
								catch (Exception)
								{
									
								}
							}
						}
						// Replaced after every leaf has been told, so the details keep no users.
						cd.myData.myUsers=new System.Collections.Hashtable();
					}
					catch (Exception)
					{
					}
				}
			}
			foreach (nConnectionDetails cdes in remove)
			{
				if (cdes != null)
					myRealm.myConnections.Remove(cdes);
			}
			// The realm gets a fresh empty table before handleDisconnect runs.
			myRealm.myConnections=new System.Collections.Hashtable();
			myRealm.handleDisconnect();
		}

		public void  reconnected(nSession anSession)
		{
			if (myRealm == null || myRealm.isClosed)
			{
				try
				{
					// The returning session is closed because its realm has gone.
					nSessionFactory.close(anSession);
				}
				catch (nIllegalArgumentException)
				{
                    
				}
				return ;
			}
			if (!myRealm.isConnected())
			{
				// Updates fire here only when the realm does not yet count as connected, before
				// handleReconnect.
				myRealm.triggerUpdates(null, false);
			}
			myRealm.handleReconnect();
			// Built only for its side effect: the constructor starts the refresh thread.
			new nClusterRefresh(myRealm);
			nPkgValidateNamespace pvn=new nPkgValidateNamespace(myRealm);
			System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(pvn.run));
			t.Name = "Namespace validation";
			t.IsBackground = true;
			t.Start();
		}

		class nClusterRefresh
		{
			private nRealmNode myRealm;
			public nClusterRefresh(nRealmNode realm)
			{
				myRealm=realm;
				System.Threading.Thread t=new System.Threading.Thread(new System.Threading.ThreadStart(run));
				t.Name = "Cluster Refresh";
				t.IsBackground = true;
				t.Start();
			}

			public virtual void  run()
			{
				try
				{
					// Errors from processCluster are swallowed, so the background thread just
					// ends.
					myRealm.processCluster();
				}
				catch (System.Exception)
				{
					
				}
			}
		}
	}
}
