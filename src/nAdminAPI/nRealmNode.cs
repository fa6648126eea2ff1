using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Net;
using System.Security;
using com.lanritro.foundation.collections;
using com.lanritro.foundation.configuration;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase.events;
using fDefaultSecureObject = com.lanritro.foundation.io.fDefaultSecureObject;

namespace com.lanritro.nirvana.nAdminAPI
{
	
	/// <summary> This class represents a Nirvana Realm that you wish to manage.
	/// It gives you access to the underlying nodes in the namespace, the configuration, the common actions and stats. This
	/// is the main entry point into managing a Nirvana Realm which is either stand alone or sits in a Cluster <br><br>
	/// 
	/// Within this class there are various listener/monitor concepts that are being used to dynamically detect
	/// changes in the realm and update the nodes accordingly - this includes the updates of connected clients, channels and
	/// queues.<br><br>
	/// 
	/// When a realm is recycled the client will attempt to reconnect to the realm and the namespace data will be cleared and 
	/// re-processed
	/// </summary>
	public class nRealmNode:nContainer, nRemovable
	{
		
		private void  addRealmNodes(ArrayList realmList)
		{
			for (int i = 0; i < realmList.Count; i++)
			{
				com.lanritro.nirvana.nbase.nSecureRealm realm = (com.lanritro.nirvana.nbase.nSecureRealm) realmList[i];
				// This realm's own entry in the server list is never turned into a child node.
				if (!realm.Name.Equals(Name))
				{
					bool control = !isMemberOfRealmList(realm.Name);
					
					if (control)
					{
						// A mount point other than "/" means the realm is mounted into the
						// namespace, so it is always loaded in the background, without the global
						// registry checks below.
						bool mountP = realm.getMountPoint() != null && !realm.getMountPoint().Equals("/");
						
						if (mountP)
						{
							// The nPkgThreadUpdate object is created for its side effect; the
							// reference is not kept.
							new nPkgThreadUpdate(this, realm);
						}
						else
						{
							nRealmNode node = nNodeUtilities.findRealmNode(realm.Name);
							if (node == null)
							{
								// myRealmString is static and records realms whose background load
								// has been started. This keeps two realm nodes from both starting
								// a loader for the same realm name.
								bool realmsString = myRealmString.find(realm.Name) == null;
								
								if (realmsString)
								{
									myRealmString.Add(realm.Name, realm);
									new nPkgThreadUpdate(this, realm);
								}
							}
							else
							{
								myRealmNodes.Add(node.Name, node);
								triggerUpdates(node, false);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Drops link nodes whose realm is missing from the given list, removing them from the tree
		/// (from the folder of their mount point) and notifying observers. Links are kept under
		/// their realm's name; a link node itself is named by the last part of its mount point. The
		/// link node named after this realm is never removed.
		/// </summary>
		private void  removeUnusedLinkNodes(ArrayList keepList)
		{
			for (int i = 0; i < myLinkNodes.Count; i++)
			{
				string realmName = myLinkNodes.ElementAt(i).Key;
				nLinkNode node = (nLinkNode) myLinkNodes.ElementAt(i).Value;
				if (!realmName.Equals(Name))
				{
					bool found = false;
					for (int j = 0; j < keepList.Count; j++)
					{
						com.lanritro.nirvana.nbase.nSecureRealm realm = (com.lanritro.nirvana.nbase.nSecureRealm) keepList[j];
						if (realm.Name.Equals(realmName))
						{
							found = true;
							break;
						}
					}
					
					if (!found)
					{
						myLinkNodes.Remove(realmName);
						((nContainer) node.getParent()).delNode(node);
						triggerUpdates(node, false);
						i--;
					}
				}
			}
		}
		
		/// <summary>
		/// Drops child realm nodes whose realm is missing from the given list. The child realm node
		/// named after this realm is kept.
		/// </summary>
		private void  removeUnusedRealmNodes(ArrayList keepList)
		{
			for (int i = 0; i < myRealmNodes.Count; i++)
			{
				nRealmNode node = (nRealmNode) myRealmNodes.ElementAt(i).Value;
				if (!node.Name.Equals(Name))
				{
					bool found = false;
					for (int j = 0; j < keepList.Count; j++)
					{
						com.lanritro.nirvana.nbase.nSecureRealm realm = (com.lanritro.nirvana.nbase.nSecureRealm) keepList[j];
						if (realm.Name.Equals(node.Name))
						{
							found = true;
							break;
						}
					}
					
					if (!found)
					{
						myRealmNodes.Remove(node.Name);
						// The child is only closed and unhooked when no realm node is registered
						// under its name in the static registry. Otherwise another part of the
						// tree still uses it, and it is just dropped from this node's list.
						bool unregistered = myRealmLists.find(node.Name) == null;
						if (unregistered)
						{
							removeRealm(node.Name, this);
							node.myNodes.Clear();
							node.close();
						}
						triggerUpdates(node, false);
						i--;
					}
				}
			}
		}
		
		/// <summary>
		/// Brings child realms and link nodes in line with the server's current realm list. New
		/// realms are added, entries the server no longer reports are removed, and missing realms
		/// are linked or loaded. Any exception is logged, not thrown.
		/// </summary>
		internal virtual void  updateRealms()
		{
			try
			{
				// A null reply means no realm list is available. The tree is left unchanged rather
				// than treated as empty, which would remove every child realm.
				ArrayList realmsList = mySession.getRealmStats();
				if (realmsList == null)
					return ;
				myNoOfRealms = realmsList.Count;
				
				addRealmNodes(realmsList);
				removeUnusedLinkNodes(realmsList);
				removeUnusedRealmNodes(realmsList);
				
				// Second pass over the server list. A realm that is neither this realm nor already
				// a child realm node or a link node either gets a background loader (when no realm
				// node is registered under its name yet) or becomes a link node pointing at the
				// registered one.
				for (int i = 0; i < realmsList.Count; i++)
				{
					com.lanritro.nirvana.nbase.nSecureRealm realm = (com.lanritro.nirvana.nbase.nSecureRealm) realmsList[i];
					if (!realm.Name.Equals(Name))
					{
						bool found = false;
						for (int j = 0; !found && j < myRealmNodes.Count; j++)
						{
							nRealmNode node = (nRealmNode) myRealmNodes.ElementAt(j).Value;
							if ((node.myRealm.getName()).Equals(realm.Name))
							{
								found = true;
							}
						}
						if (!found && !realm.Name.Equals(myRealm.getName()) && !isMemberOfLinkNodeList(realm.Name))
						{
							// synchronized realm list
							
							lock (myRealmLists)
							{
								if (myRealmLists.find(realm.Name) == null)
								{
									new nPkgThreadUpdate(this, realm);
								}
								else
								{
									nLinkNode link = new nLinkNode((nRealmNode) myRealmLists.find(realm.Name), this, realm.getMountPoint());
									myLinkNodes.Add(link.Name, link);
									if (realm.getMountPoint() != null)
									{
										parseName(realm.getMountPoint(), link);
									}
									else
									{
										triggerUpdates(realm, false);
									}
								}
							}
						}
					}
				}
				// The index only advances when nothing is removed. Removing an entry shifts the
				// later entries down one place, so the same index must be looked at again.
				for (int i = 0; i < myRealmNodes.Count; )
				{
					bool found = false;
					int j = 0;
					nRealmNode rn = (nRealmNode) myRealmNodes.ElementAt(i).Value;
					while (!found && j < realmsList.Count)
					{
						com.lanritro.nirvana.nbase.nSecureRealm sr = (com.lanritro.nirvana.nbase.nSecureRealm) realmsList[j];
						if ((sr.Name.Equals(rn.myRealm.getName())))
							found = true;
						else
							++ j;
					}
					
					if (!found)
					{
						if (!rn.Name.Equals(Name))
						{
							myRealmNodes.Remove(rn.Name);
							removeRealm(rn.Name, this);
							try
							{
								rn.close();
							}
							catch (System.Exception e)
							{
							}
							rn.myNodes.Clear();
							triggerUpdates(rn, false);
						}
						else
							++ i;
					}
					else
						++ i;
				}
				
				// Same rule as the realm loop above: the index stays put after a removal, because
				// the next link node has moved into this slot.
				for (int i = 0; i < myLinkNodes.Count; )
				{
					bool found = false;
					int j = 0;
					nLinkNode ln = (nLinkNode) myLinkNodes.ElementAt(i).Value;
					while (!found && j < realmsList.Count)
					{
						com.lanritro.nirvana.nbase.nSecureRealm sr = (com.lanritro.nirvana.nbase.nSecureRealm) realmsList[j];
						if ((sr.Name.Equals(ln.getRealmNode().myRealm.getName())))
							found = true;
						else
							++ j;
					}
					if (!found)
					{
						if (!ln.Name.Equals(Name))
						{
							myLinkNodes.Remove(ln.Name);
							delNode(ln);
							triggerUpdates(ln, false);
						}
						else
							++i;
					}
					else
						++i;
				}
			}
			catch (System.Exception e)
			{
				fLogger.log.report(3, e);
			}
		}
		
		public nDataGroupNode getDefaultDataGroup()
		{
			return defaultGroup;
		}
		
		public nDataGroupListener getDataGroupListener()
		{
			return mySession.getGroupListener();
		}
		
		/// <summary>
		/// Calls remove(true) on each removable node in the enumeration; other nodes are skipped.
		/// </summary>
		private void  searchNodes(IEnumerator nodes)
		{
			while (nodes.MoveNext())
			{
				System.Object node = nodes.Current;
				if (node is nRemovable)
				{
					nRemovable n = (nRemovable) node;
					n.remove(true);
				}
			}
		}
		
		private void  closeRemoteSessions(IEnumerator enums)
		{
			while (enums.MoveNext())
			{
				System.Object node = enums.Current;
				if (node is nRealmNode)
				{
					((nRealmNode) node).close();
					closeRemoteSessions(((nRealmNode) node).getNodes());
				}
				else if (node is nContainer)
				{
					nContainer n = (nContainer) node;
					closeRemoteSessions(n.getNodes());
				}
			}
		}

		/// <summary>
		/// Finds or creates the leaf node for a channel. When the channel belongs to another
		/// session, the registered realm whose server realm name matches is used; if several match,
		/// the last one wins.
		/// </summary>
		internal nLeafNode registerChannel(nRealmNode node, com.lanritro.nirvana.client.nChannel chan)
		{
			nLeafNode ret = null;
			// registering channel against the wrong session
			if (chan.getSession() != node.mySession)
			{
				for (int i = 0; i < myRealmLists.Count; i++)
				{
					nRealmNode rn = (nRealmNode) myRealmLists.ElementAt(i).Value;
					if (rn.mySession.getServerRealmName().Equals(chan.getSession().getServerRealmName()))
					{
						node = rn;
					}
				}
				if (node == null)
					throw new nBaseClientException("Unable to locate redirected realm");
			}
			com.lanritro.nirvana.nAdmin.nAdminSession na = node.mySession;
			// The server may return several entries for a name; only the one whose name matches
			// exactly is registered.
			ArrayList list = na.getChannelStats(chan.getName());
			for (int i = 0; i < list.Count; i++)
			{
				com.lanritro.nirvana.nbase.nSecureChannel rsc = (com.lanritro.nirvana.nbase.nSecureChannel) list[i];
				if ((rsc.Name.Equals(chan.getName())))
				{
					// The leaf index is keyed by the channel's unique id. A channel already
					// registered returns its existing node instead of parsing the name again.
					nPkgLeafNodeIndex index = (nPkgLeafNodeIndex) node.myLeafNodeIndex.find(rsc.getAttributes().getUniqueId());
					if (index == null)
					{
						ret = (nLeafNode) node.parseName(rsc.Name, rsc);
						try
						{
							node.myLeafNodeIndex.Add(rsc.getAttributes().getUniqueId(), new nPkgLeafNodeIndex(rsc.getAttributes().getUniqueId(), ret));
						}
						catch (System.Exception e)
						{
							fLogger.log.report(fLog.WARN, e);
						}
					}
					else
					{
						ret = index.myNode;
					}
				}
			}
			return ret;
		}
		
		
		/// <summary>
		/// Same rule as registerChannel, but a redirected queue is looked up in the static registry
		/// by its session's server realm name. The first exact name match returns at once.
		/// </summary>
		private nLeafNode registerQueue(nRealmNode node, com.lanritro.nirvana.client.nQueue queue)
		{
			nLeafNode ret = null;
			if (queue.getSession() != node.mySession)
			{
				node = (nRealmNode) myRealmLists.find(queue.getSession().getServerRealmName());
				if (node == null)
					throw new System.Exception("Unable to locate redirected realm");
			}
			com.lanritro.nirvana.nAdmin.nAdminSession na = node.mySession;
			ArrayList list = null;
			list = na.getChannelStats(queue.getName());
			for (int i = 0; i < list.Count; i++)
			{
				com.lanritro.nirvana.nbase.nSecureChannel rsc = (com.lanritro.nirvana.nbase.nSecureChannel) list[i];
				if (rsc.Name.Equals(queue.getName()))
				{
					if (node.myLeafNodeIndex.find(rsc.getAttributes().getUniqueId()) == null)
					{
						ret = (nLeafNode) node.parseName(rsc.Name, rsc);
						node.myLeafNodeIndex.Add(rsc.getAttributes().getUniqueId(), new nPkgLeafNodeIndex(rsc.getAttributes().getUniqueId(), ret));
						
						return ret;
					}
					else
					{
						return ((nPkgLeafNodeIndex) node.myLeafNodeIndex.find(rsc.getAttributes().getUniqueId())).myNode;
					}
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Waits, with the same timeout, for the namespace of every child realm, including realms
		/// behind link nodes and inside plain containers.
		/// </summary>
		private void  scanChildren(IEnumerator nodes, long timeout)
		{
			while (nodes.MoveNext())
			{
				System.Object node = nodes.Current;
				if (node is nRealmNode)
				{
					((nRealmNode) node).waitForEntireNameSpace(timeout);
				}
				else if (node is nLinkNode)
				{
					nRealmNode realmNode = ((nLinkNode) node).getRealmNode();
					realmNode.waitForEntireNameSpace(timeout);
				}
				else if (node is nContainer)
				{
					nContainer n = (nContainer) node;
					scanChildren(n.getNodes(), timeout);
				}
			}
		}
		
		/// <summary>
		/// Loads every channel and queue from the server into the tree and indexes each by unique
		/// id. One entry that fails is logged and skipped.
		/// </summary>
		private void  loadChannels()
		{
			// The base realm record is fetched here because setACLs and getACLs read their ACL
			// from it.
			myBaseRealm = mySession.getRealmStats(myName);
			ArrayList list = mySession.getChannelStats();
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					com.lanritro.nirvana.nbase.nSecureChannel rsc = (com.lanritro.nirvana.nbase.nSecureChannel) list[i];
					try
					{
						nNode node = parseName(rsc.Name, rsc);
						myLeafNodeIndex.Add(rsc.getAttributes().getUniqueId(), new nPkgLeafNodeIndex(rsc.getAttributes().getUniqueId(), (nLeafNode) node));
					}
					catch (System.Exception e)
					{
						fLogger.log.report(fLog.WARN, e);
					}
				}
			}
		}

		/// <summary>
		/// The listener is locked while the groups are fetched and the container is attached. Group
		/// events that arrive during loading therefore wait until the container exists.
		/// </summary>
		private void  loadDataGroups()
		{
			myDataGroupListener = new nPkgDataGroupListener();
			// synchronized group listener
			lock (myDataGroupListener)
			{
				nDataGroup[] groups = mySession.getDataGroups(myDataGroupListener).ToArray();
				myDataGroupsContainer = (nDataGroupsContainer) parseName(groups);
				myDataGroupListener.setContainer(myDataGroupsContainer);
				
				defaultGroup = new nDataGroupNode(this.mySession.getDefaultDataGroup(), myDataGroupsContainer);
			}
		}

		internal readonly fSortedList<long, object> myLeafNodeIndex = new fSortedList<long, object>();
		internal readonly fSortedList<long, object> myServiceNodeIndex = new fSortedList<long, object>();
		internal readonly ArrayList myAuditListeners = new ArrayList();
		internal readonly fSortedList<string, object> myRealmNodes = new fSortedList<string, object>();
		internal readonly fSortedList<string, object> myLinkNodes = new fSortedList<string, object>();
		internal static readonly fSortedList<string, object> myRealmLists = new fSortedList<string, object>();
		internal static readonly fSortedList<string, object> myRealmString = new fSortedList<string, object>();

		//Main Realm settings
		private bool	_isAuthorised=true;
		internal readonly object		myCompletedObject=new object ();
		internal static readonly int myACLWaitDelay=10000;
		internal static bool sMyEnableUpdates = true;


		// Node settings

		protected internal nSecurityGroupManager securityGroupManager;

		internal com.lanritro.nirvana.client.nRealm myRealm;
		internal com.lanritro.nirvana.nAdmin.nAdminSession mySession;
		internal nACL myACLs;
		internal nInterfaceManager myInterfaceManager;
		internal nRemoteInterestManager myRemoteInterestManager;
		internal nZoneManager myZoneManager;
		internal int myNoOfRealms;
		internal com.lanritro.nirvana.nbase.nSecureRealm myBaseRealm;
		internal Hashtable myConnections=new Hashtable ();

		internal nPkgListenerMapper myListener;
		internal nPkgDataGroupListener myDataGroupListener;
		private nPkgReconnectHandler myReconnectHandler;
		internal fSortedList<string, object> myConfigObjects;
		internal System.Net.NetworkCredential myCred;
		private bool _isNamespaceComplete;

		private nPkgIncompleteJoinQueue incompleteJoins = new nPkgIncompleteJoinQueue();
		private nPkgGetJoins joins = new nPkgGetJoins();
		private bool isEmbedded;
		internal long updateInterval = 1000L;
		// Status Variables
		internal int myNoThreads;
		internal long myTotalSubscribed;
		internal long myTotalPublished;
		internal long myTotalMemory;
		internal long myTotalConnection;
		internal long myCurrentConnections;
		internal long gc_count;
		internal long gc_time;
		internal long myFreeMemory;
		internal DateTime myStartTime;
		internal DateTime myServerTime;
		internal com.lanritro.nirvana.client.nSessionAttributes myAttr;

		private nPkgLogListener myLogListener;
		private nPkgLogListener myAccessListener;
		private nPkgLogListener myErrorListener;
		private nPkgLogListener myPluginListener;
		private nPkgAuditListener myAuditListener;
		private nPkgConfigListener myCfgListener;

		internal nClusterMemberConfiguration myClusterCfg;
		internal nClusterNode myClusterNode;
		internal nEventProperties myThreadDetails;
		internal nDataGroupNode defaultGroup;
		internal bool isClosed;
		internal bool isPublishPaused;
		internal readonly object myNamespaceLock = new object();
		internal ArrayList closeListeners = new ArrayList();
		internal nDataGroupsContainer myDataGroupsContainer;
		
		/// <summary> Constructs the RealmNode object.</summary>
		internal nRealmNode():base()
		{
			this.myAttr = null;
			this.securityGroupManager = new nSecurityGroupManager(this);
		}
		
		/// <summary> Constructs the RealmNode object. With the use of this constructor a new <BR>
		/// connection to the realm will be made.
		/// </summary>
		/// <param name="sAttr">Session attributes that will be used to connect to the backend Realm
		/// 
		/// </param>
		public nRealmNode(com.lanritro.nirvana.client.nSessionAttributes sAttr):this(sAttr, (string) null, (SecureString) null)
		{
		}
		
		/// <summary> Constructs the RealmNode object.
		/// </summary>
		/// <param name="sAttr">Session attributes that will be used to connect to the backend Realm
		/// </param>
		/// <param name="creds">Credentials to connect to the realm.
		/// 
		/// </param>
		public nRealmNode(com.lanritro.nirvana.client.nSessionAttributes sAttr, NetworkCredential creds):this(sAttr, (nNode) null)
		{
			myCred = creds;
			create();
			this.securityGroupManager = new nSecurityGroupManager(this);

		}

		public nRealmNode(com.lanritro.nirvana.client.nSessionAttributes sAttr, string username, SecureString password = null)
			: this(sAttr, username == null ? null : new NetworkCredential(username, password))
		{
		}

		/// <summary> Creates a new connection to the realm.</summary>
		/// <throws>  nNodeNameAlreadyExists -</throws>
		/// <summary> If the realm already exists.
		/// </summary>
		/// <throws>  nNodeDoesNotExist -</throws>
		/// <summary> If the realm does not exist.
		/// 
		/// 
		/// 
		/// </summary>
		internal virtual void  create()
		{
			// The name is read again after connecting; a failure here keeps the name set during
			// connect.
			connectToRealm();
			try
			{
				myName = mySession.getServerRealmName();
			}
			catch (System.Exception e)
			{
			}
		}
		
		/// <summary> Closes this connection to the realm. If there is a cluster this will also
		/// only remove this realm from it leaving the other members active.
		/// </summary>
		/// <throws>  nNodeNameAlreadyExists- </throws>
		/// <summary>  If the realm already exists.
		/// </summary>
		/// <throws>  nNodeDoesNotExist- </throws>
		/// <summary>  If the realm does not exist.
		/// 
		/// 
		/// </summary>
		public virtual void close()
		{
			try
			{
				doClose();
			}
			catch (System.Exception e)
			{
				System.Console.Out.WriteLine(e.StackTrace);
			}
		}
		
		/// <summary>
		/// The isClosed check must stay first. It makes repeated close calls a no-op, so shared
		/// static registries and cluster membership are not torn down twice.
		/// </summary>
		private void  doClose()
		{
			if (isClosed)
				return;
			isClosed = true;
			try
			{
				if (mySession != null)
				{
					// The admin event listener is removed before the session is closed, so no
					// server event reaches a half-closed node.
					mySession.delAdminEventListener();
					if (mySession.isConnected())
					{
						// The forced read flushes outstanding traffic before the session factory
						// and the session are closed.
						mySession.getServerStats(); // this forces the session to request a read from the server.
					}
					com.lanritro.nirvana.client.nSessionFactory.close(mySession);
					mySession.close();
				}
			}
			catch (System.Exception e)
			{
				System.Console.Out.WriteLine(e.StackTrace);
				fLogger.log.report(3, e);
			}
			// Child realm sessions are closed before the link nodes are dropped. Realm nodes
			// reached through containers are closed recursively.
			closeRemoteSessions(getNodes());

			// Entries are always taken from index 0 and removed before each link node is closed.
			// The loop ends when the list is empty, whatever order the entries are in.
			while (myLinkNodes.Count != 0)
			{
				
				KeyValuePair<string, object> entry = myLinkNodes.ElementAt(0);
				nLinkNode linkNode = (nLinkNode) entry.Value;
				myLinkNodes.RemoveAt(0);
				if (linkNode.Name != null)
					myNodes.Remove(linkNode.Name);
				
				linkNode.close();
			}
			int i;
			
			for (i = 0; i < closeListeners.Count; i++)
			{
				((nPkgCloseListener) closeListeners[i]).closed(this);
			}
			
			closeListeners.Clear();
			
			myLinkNodes.Clear();
			
			
			// synchronized realm list
			lock (myRealmLists)
			{
				// The static registry entry is removed by name when it is keyed that way.
				// Otherwise it is removed by its value, which covers an entry added before the
				// name was known.
				if (myRealmLists.ContainsKey(Name))
				{
					myRealmLists.Remove(Name);
				}
				else if (myRealmLists.ContainsValue(this))
				{
					int idx = myRealmLists.IndexOfValue(this);
					if (idx >= 0)
					{
						myRealmLists.RemoveAt(idx);
					}
				}
				
				// The background load record is keyed by the realm's own name when the realm
				// object exists; otherwise the node name is used.
				if (myRealm != null)
				{
					myRealmString.Remove(myRealm.getName());
				}
				else
				{
					myRealmString.Remove(Name);
				}
			}
			if (myClusterNode != null)
			{
				try
				{
					myClusterNode.delNode(this);
				}
				catch (nBaseAdminException e)
				{
				}
			}
			// The session reference is cleared only after every step that needs it. Later calls
			// that use mySession will then fail.
			mySession = null;
			if (this.myClusterCfg != null)
			{
				// The field is cleared before close runs, so a call back into this node during
				// close sees no cluster configuration.
				nClusterMemberConfiguration clustCfg = this.myClusterCfg;
				this.myClusterCfg = null;
				clustCfg.close();
			}
			
			if (myConfigObjects != null)
				myConfigObjects.Clear();
			cleanup();
			
			// Clearing the parent last detaches the node from the tree. remove() treats a null
			// parent as the namespace root.
			myParent = null;
		}
		
		private void  cleanup()
		{
			myLeafNodeIndex.Clear();
			myServiceNodeIndex.Clear();
			myAuditListeners.Clear();
			myClusterNode = null;
			lock (myConnections)
			{
				myConnections.Clear();
			}
			
			myRealmNodes.Clear();
			myRealm = null;
			myBaseRealm = null;
			closeListeners.Clear();
			myInterfaceManager = null;
			myRemoteInterestManager = null;
			myZoneManager = null;
			myClusterCfg = null;
			if (incompleteJoins != null)
			{
				incompleteJoins = null;
			}
			if (joins != null)
			{
				joins.close();
			}
			joins = null;
		}
		
		internal virtual void  addCloseListener(nPkgCloseListener l)
		{
			closeListeners.Add(l);
		}
		
		internal virtual void  delCloseListener(nPkgCloseListener l)
		{
			closeListeners.Remove(l);
		}
		
		
		/// <summary> A realm can be set to be Async update enabled this means that the whole  cluster will automatically 
		/// keep itself in sync for connections channels queues and Bearer bonds without the need to refresh. If
		/// Async updates are NOT enabled then you will need to call the refresh command to update the realm namespace.
		/// </summary>
		/// <param name="flag">true to enable false to disable
		/// </param>
		public static void  setAsyncUpdateFlag(bool flag)
		{
			sMyEnableUpdates = flag;
		}
		
		/// <summary> Returns whether Async updates are enabled.
		/// </summary>
		public static bool getAsyncUpdateFlag()
		{
			return sMyEnableUpdates;
		}
		
		/// <summary> Indicates whether publishing on the server is paused.
		/// </summary>
		public virtual bool isServerPublishPaused()
		{
			return isPublishPaused;
		}
		
		/// <summary> The memory in the JVM in bytes that is currently being used by the JVM.
		/// </summary>
		public virtual long getFreeMemory()
		{
			return myFreeMemory;
		}
		
		/// <summary> Provides the total number of channels currently in the cluster.
		/// </summary>
		/// <returns> Returns the number of channels in the cluster as an int
		/// </returns>
		public virtual int getNoOfChannels()
		{
			int ch = 0;
			// Every indexed leaf that is not a channel counts as a queue, so the channel and queue
			// counts together equal the index size.
			for (int i = 0; i < myLeafNodeIndex.Values.Count; i++)
			{
				if (((nPkgLeafNodeIndex) myLeafNodeIndex.Values[i]).myNode.isChannel())
					ch++;
			}
			
			return ch;
		}
		
		/// <summary> Provides the total number of queues currently in the cluster.
		/// </summary>
		/// <returns> Returns the number of queues in the cluster as an int
		/// </returns>
		public virtual int getNoOfQueues()
		{
			int qu = 0;
			for (int i = 0; i < myLeafNodeIndex.Values.Count; i++)
			{
				if (!((nPkgLeafNodeIndex) myLeafNodeIndex.Values[i]).myNode.isChannel())
					qu++;
			}
			
			return qu;
		}
		
		/// <summary> Provides the total number of Threads in the JVM
		/// </summary>
		/// <returns> Returns the JVM thread count as an int
		/// </returns>
		public virtual long getNoOfThreads()
		{
			return myNoThreads;
		}


		/// <summary> Provides details of all the thread pools running in the JVM
		/// </summary>
		/// <returns> Returns the thread details as an ArrayList of nThreadPool objects
		/// </returns>
		public virtual System.Collections.ArrayList getThreadPoolDetails()
		{
			System.Collections.ArrayList threadPools = new System.Collections.ArrayList();
			if (this.myThreadDetails != null)
			{
				System.Collections.IEnumerator keys = this.myThreadDetails.getKeysAsStrings();
				while (keys.MoveNext())
				{
					System.String key = (System.String) keys.Current;
					System.Object val = this.myThreadDetails.@get(key);
					if (val is nEventProperties)
					{
						nEventProperties tpDetails = (nEventProperties) val;
						int size = tpDetails.getInt("Size");
						int idle = tpDetails.getInt("Idle");
						int queueSize = tpDetails.getInt("Queue");
						long totalThreads = tpDetails.getLong("Total");
						nThreadPool tp = new nThreadPool(key, size, idle, queueSize, totalThreads);
						threadPools.Add(tp);
					}
				}
			}

			return threadPools;
		}

		public long getTotalGCCount()
		{
			return gc_count;
		}

		public long getTotalGCTime()
		{
			return gc_time;
		}

		/// <summary>
		/// Server statistics are read from the last thread details event; 0 is returned until one
		/// has arrived.
		/// </summary>
		public long getFanoutBacklog()
		{
			if (this.myThreadDetails != null)
				return this.myThreadDetails.getLong("FanoutQueue");
			return 0;
		}

		/// <summary> Provides the number of Events waiting on the Nirvana's internal scheduler.
		/// </summary>
		/// <returns> Returns the number of events waiting on the internal scheduler as a long.
		/// </returns>
		public virtual long getInternalSchedulerSize()
		{
			if (this.myThreadDetails != null)
				return this.myThreadDetails.getLong("Scheduler");
			return 0;
		}
		
		/// <summary> Provides the number of Threads Nirvana's internal scheduler has reused <BR>
		/// as opposed to recreate.This value gives you a snapshot of the number of threads reused since the
		/// server was last started i.e it will not be a rolling measurement
		/// </summary>
		/// <returns> Returns the number of threads reused by the scheduler as an int.<BR>
		/// This value is a snapshot and represents the state since the last realm restart
		/// </returns>
		public virtual int getReUsedThreads()
		{
			if (this.myThreadDetails != null)
				return this.myThreadDetails.getInt("Reused");
			return 0;
		}
		
		/// <summary> Provides the number of Vended Threads Nirvana's internal scheduler has had since startup <BR>
		/// This value gives you a snapshot of the number of threads Vended since the
		/// server was last started i.e it will not be a rolling measurement
		/// </summary>
		/// <returns> Returns the number of Vended Threads the scheduler as an int.<BR>
		/// This value is a snapshot and represents the state since the last realm restart
		/// </returns>
		public virtual int getVendedThreads()
		{
			if (this.myThreadDetails != null)
				return this.myThreadDetails.getInt("Vended");
			return 0;
		}
		
		/// <summary> Provides the number of Queued Threads Nirvana's internal scheduler has waiting at any given
		/// point
		/// </summary>
		/// <returns> Returns the number of Queued Threads the scheduler as an int.
		/// </returns>
		public virtual int getQueuedThreads()
		{
			if (this.myThreadDetails != null)
				return this.myThreadDetails.getInt("Queued");
			return 0;
		}
		
		/// <summary> Provides the number of Buffers Nirvana's internal scheduler has created <BR>
		/// as opposed to recreate.This value gives you a snapshot of the number of buffers created since the
		/// server was last started i.e it will not be a rolling measurement
		/// </summary>
		/// <returns> Returns the number of buffers created by the scheduler as an int.<BR>
		/// This value is a snapshot and represents the state since the last realm restart
		/// </returns>
		public virtual long getBuffersCreated()
		{
			if (this.myThreadDetails != null)
				return this.myThreadDetails.getLong("BufCre");
			return 0;
		}
		
		/// <summary> Provides the number of Buffers Nirvana's internal scheduler has Reused <BR>
		/// as opposed to recreate.This value gives you a snapshot of the number of bufefers created since the
		/// server was last started i.e it will not be a rolling measurement
		/// </summary>
		/// <returns> Returns the number of buffers reused by the scheduler as an int.<BR>
		/// This value is a snapshot and represents the state since the last realm restart
		/// </returns>
		public virtual long getBuffersReused()
		{
			if (this.myThreadDetails != null)
				return this.myThreadDetails.getLong("BufReused");
			return 0;
		}
		
		/// <summary> Indicates whether the realm is a member of a cluster or not.
		/// </summary>
		/// <returns> Returns true if it is a member of a cluster, false if it isn't
		/// </returns>
		public  bool isClustered()
		{
			return !(myClusterNode == null);
		}
		
		/// <summary> Provides the start time of the realm instance as a Date object.
		/// </summary>
		/// <returns> The start time of the realm as a java.util.Date
		/// </returns>
		public virtual DateTime getStartTime()
		{
			return myStartTime;
		}
		
		/// <summary> Provides the current servertime of the realm instance as a Date object.
		/// </summary>
		/// <returns> The current servertime of the realm as a java.util.Date
		/// </returns>
		public virtual DateTime getServerTime()
		{
			return myServerTime;
		}
		
		/// <summary> Provides the total number of connections that have ever connected to the realm since it
		/// was started. This value is reset when the realm is recycled.
		/// </summary>
		/// <returns> Returns A long object containing the connection total.
		/// </returns>
		public virtual long getTotalConnections()
		{
			return myTotalConnection;
		}
		
		/// <summary> Provides the total amount of memory available to the JVM in bytes.
		/// </summary>
		/// <returns> Returns a long object containing the maximum amount available to the realm.
		/// </returns>
		public virtual long getTotalMemory()
		{
			return myTotalMemory;
		}
		
		/// <summary> Provides the total number of Events that have been published to the Realm.<BR> This value
		/// is reset when the realm server is restarted
		/// </summary>
		/// <returns> A long object containing the total number of published events in the realm
		/// </returns>
		public virtual long getTotalPublished()
		{
			return myTotalPublished;
		}
		
		/// <summary> Provides the total number of Events consumed by clients to the Realm
		/// </summary>
		/// <returns> A long object containing the total events consumed since restart
		/// </returns>
		public virtual long getTotalSubscribed()
		{
			return myTotalSubscribed;
		}
		
		/// <summary> Detects whether the realm is embedded or not. Embedded servers don't allow <BR>
		/// updates when they are created.
		/// </summary>
		/// <returns> True if the
		/// </returns>
		public virtual bool isAnEmbeddedServer()
		{
			return isEmbedded;
		}
		
		
		/// <summary> Adds an ACL entry to the realm. There are various ACL entries that may be supplied:<br>
		/// nRealmACLEntry - A user or group to give access to this entry
		/// rights - 
		/// <pre>
		/// access - To connect to this realm (super user)
		/// cache update - To purge logs of redundant secure objects and cache objects
		/// create channels - To create public channels
		/// create queues - To create public queues
		/// cluster control - To be able to change the status of cluster members
		/// config control - To be able to change the server configuration
		/// shutdown - To be able to stop the server (prevents restart)
		/// monitor - To be able to monitor the server
		/// group control - To be able to create and edit DataGroups
		/// public group add - To be able to add public channels and queues to a DataGroup
		/// realm log rights - To be able to manipulate realm logging
		/// csecception rights - To be able to view and manipulate client sessions 
		/// role selection rights - To be able to select permission roles used to determine administration permissions
		/// zone control rights - To be able to add, remove and edit zones, members and configurations
		/// leaf node - To access a node in the namespace</pre>
		/// 
		/// </summary>
		/// <param name="entry">A valid ACL entry as defined above
		/// </param>
		/// <throws>  nBaseAdminException - </throws>
		/// <summary> when an error situation is detected
		/// </summary>
		public virtual void  addRealmACLEntry(nACLEntry entry)
		{
			nACL n = new nACL();
			n.add(entry);
			addRealmACLEntries(n);
		}
		
		/// <summary> Adds a list of ACL entries to this realm.<br>
		/// This can be done as the following - <br>
		/// BitArray bits = new BitArray(15);<br>
		/// Below are the bits that can be set - for this example access and monitor<br>
		/// bits.set(fAdminPrivelidges.Access);<br>
		/// bits.set(fAdminPrivelidges.ServerMonitor);<br>
		/// nACL acl= new nACL();<br>
		/// acl.add(new nACLEntry("Administrator",bits));<br>
		/// nsa.addRealmACLEntries(acl); 
		/// </summary>
		/// <param name="entry">A valid ACL entry as defined above
		/// </param>
		/// <throws>  nBaseAdminException - </throws>
		/// <summary> when an error situation is detected
		/// </summary>
		public void  addRealmACLEntries(nACL entry)
		{
			try
			{
				com.lanritro.foundation.security.fAclEntry[] list;
				// The request is sent while holding myNamespaceLock and the method then waits up
				// to myACLWaitDelay (10000 ms). The wait ends early when the lock is pulsed, or at
				// the timeout. Either way the method returns without further checking.
				lock (myNamespaceLock)
				{
					list = new com.lanritro.foundation.security.fAclEntry[entry.size()];
					for (int i = 0; i < list.Length; i++)
					{
						// Each entry is converted in order, so list[i] matches entry i of the
						// supplied nACL.
						list[i] = convertTofAclList((nACLEntry) entry.get(i));
					}
					
					mySession.addRealmACL(list);
					Monitor.Wait(this.myNamespaceLock, myACLWaitDelay);
				}
			}
			catch (System.Exception e)
			{
				// Every failure, including conversion and session errors, is reported as
				// nBaseAdminException carrying the original message.
				throw new nBaseAdminException("Failed to perform the ACL request:" + e.Message);
			}
		}
		
		/// <summary> Removes an ACL entry to the realm. There are various ACL entries that may be supplied:<br>
		/// nRealmACLEntry - A user or group to give access to this entry
		/// rights - 
		/// <pre>
		/// access - To connect to this realm (super user)
		/// cache update - To purge logs of redundant secure objects and cache objects
		/// create channels - To create public channels
		/// create queues - To create public queues
		/// cluster control - To be able to change the status of cluster members
		/// config control - To be able to change the server configuration
		/// shutdown - To be able to stop the server (prevents restart)
		/// monitor - To be able to monitor the server
		/// group control - To be able to create and edit DataGroups
		/// public group add - To be able to add public channels and queues to a DataGroup
		/// realm log rights - To be able to manipulate realm logging
		/// csecception rights - To be able to view and manipulate client sessions
		/// role selection rights - To be able to select permission roles used to determine administration permissions
		/// zone control rights - To be able to add, remove and edit zones, members and configurations
		/// leaf node - To access a node in the namespace</pre>
		/// 
		/// </summary>
		/// <param name="entry">A valid ACL entry as defined above
		/// </param>
		/// <throws>  nBaseAdminException - </throws>
		/// <summary> when an error situation is detected
		/// </summary>
		public virtual void  removeRealmACLEntry(nACLEntry entry)
		{
			nACL n = new nACL();
			n.add(entry);
			removeRealmACLEntries(n);
		}
		
		/// <summary> Removes a list of ACL entries to this realm.<br>
		/// This can be done as the following - <br>
		/// BitArray bits = new BitArray(15);<br>
		/// Below are the bits that can be set - for this example access and monitor<br>
		/// bits.set(fAdminPrivelidges.Access);<br>
		/// bits.set(fAdminPrivelidges.ServerMonitor);<br>
		/// nACL acl= new nACL();<br>
		/// acl.add(new nACLEntry("Administrator",bits));<br>
		/// nsa.removeRealmACLEntries (acl); 
		/// </summary>
		/// <param name="entry">A valid ACL entry as defined above
		/// </param>
		/// <throws>  nBaseAdminException - </throws>
		/// <summary> when an error situation is detected
		/// </summary>
		public void  removeRealmACLEntries(nACL entry)
		{
			try
			{
				com.lanritro.foundation.security.fAclEntry[] list;
				lock (myNamespaceLock)
				{
					list = new com.lanritro.foundation.security.fAclEntry[entry.size()];
					for (int i = 0; i < list.Length; i++)
					{
						list[i] = convertTofAclList((nACLEntry) entry.get(i));
					}
					mySession.delRealmACL(list);
					Monitor.Wait(this.myNamespaceLock, myACLWaitDelay);
				}
			}
			catch (System.Exception e)
			{
				throw new nBaseAdminException("Failed to perform the ACL request:" + e.Message);
			}
		}
		
		
		/// <summary> Changes whether an ACL entry exists for a specific Role/User
		/// The ACL entry can be one of the following<br>
		/// nRealmACLEntry - A user or group to give access to this entry
		/// rights - 
		/// <pre>
		/// access - To connect to this realm (super user)
		/// cache update - To purge logs of redundant secure objects and cache objects
		/// create channels - To create public channels
		/// create queues - To create public queues
		/// cluster control - To be able to change the status of cluster members
		/// config control - To be able to change the server configuration
		/// shutdown - To be able to stop the server (prevents restart)
		/// monitor - To be able to monitor the server
		/// group control - To be able to create and edit DataGroups
		/// public group add - To be able to add public channels and queues to a DataGroup
		/// realm log rights - To be able to manipulate realm logging
		/// csecception rights - To be able to view and manipulate client sessions
		/// role selection rights - To be able to select permission roles used to determine administration permissions
		/// zone control rights - To be able to add, remove and edit zones, members and configurations
		/// leaf node - To access a node in the namespace</pre>
		/// 
		/// </summary>
		/// <param name="entry">A valid ACL entry as defined above
		/// </param>
		/// <throws>  nBaseAdminException - </throws>
		/// <summary> when an error situation is detected
		/// </summary>
		public virtual void  modRealmACLEntry(nACLEntry entry)
		{
			nACL n = new nACL();
			n.add(entry);
			modRealmACLEntries(n);
		}
		
		/// <summary> Changes the ACL entries that has been loaded against the realm. <BR>
		/// This can be done as the following - <br>
		/// BitArray bits = new BitArray(15);<br>
		/// Below are the bits that can be set - for this example access and monitor<br>
		/// bits.set(fAdminPrivelidges.Access);<br>
		/// bits.set(fAdminPrivelidges.ServerMonitor);<br>
		/// nACL acl= new nACL();<br>
		/// acl.add(new nACLEntry("Administrator",bits));<br>
		/// nsa.modRealmACLEntry(acl); 
		/// 
		/// </summary>
		/// <param name="entry">A valid ACL entry as defined above
		/// </param>
		/// <throws>  nBaseAdminException - </throws>
		/// <summary> when an error situation is detected
		/// </summary>
		public void  modRealmACLEntries(nACL entry)
		{
			try
			{
				com.lanritro.foundation.security.fAclEntry[] list;
				lock (myNamespaceLock)
				{
					list = new com.lanritro.foundation.security.fAclEntry[entry.size()];
					for (int i = 0; i < list.Length; i++)
					{
						list[i] = convertTofAclList((nACLEntry) entry.get(i));
					}
					mySession.modRealmACL(list);
					Monitor.Wait(this.myNamespaceLock, myACLWaitDelay);
				}
			}
			catch (System.Exception e)
			{
				throw new nBaseAdminException("Failed to perform the ACL request:" + e.Message);
			}
		}
		
		/// <summary> Sets all of the Realm ACL entries. Using this method effectively sets the ACL list
		/// to equal the one you pass.
		/// </summary>
		/// <param name="acl">A valid ACL entry as defined above
		/// </param>
		public virtual void  setACLs(nACL acl)
		{
			// Passing a different nACL replaces the held one and marks it changed, so it is always
			// sent. Passing the same object only sends it when its shape has changed.
			lock (getACLs())
			{
				if (myACLs != acl)
				{
					myACLs = acl;
					myACLs.hasChanged = true;
				}
				if (myACLs.changedShape())
				{
					try
					{
						((fDefaultSecureObject) myBaseRealm).getACL().clear();
						convertTofAclList(myACLs, ((fDefaultSecureObject) myBaseRealm).getACL());
					}
					catch (System.Exception e)
					{
						throw new nBaseAdminException("Failed to convert ACL request :" + e.Message);
					}
					try
					{
						mySession.setRealmACL(myBaseRealm);
						// The change flag is reset only after the server accepted the update, so a
						// failed send is retried on the next call.
						myACLs.resetChange();
					}
					catch (System.Exception e)
					{
						// Server messages containing "SECURITY" are reported as insufficient
						// privileges; all others as a general admin error.
						if (e.Message.IndexOf("SECURITY") != - 1)
						{
							throw new nInsufficientPrivilegesException("Realm:" + Name + " Exception : " + e.Message);
						}
						throw new nBaseAdminException("Realm:" + Name + " Exception : " + e.Message);
					}
				}
			}
		}
		
		/// <summary> Gets a specific configuration group from the server by name.
		/// Use this method if you wish to check that a configuration group exists without searching the <BR>
		/// namespace using the findNode method
		/// </summary>
		/// <param name="groupName">Name of the configuration group to find
		/// 
		/// </param>
		/// <returns> The configuration group if found or null if not found.
		/// </returns>
		public virtual nConfigGroup findConfigGroup(string groupName)
		{
			return (nConfigGroup) ((myConfigObjects != null)?myConfigObjects.find(groupName):null);
		}
		
		public override nNode findNode(string name)
		{
			return findNode(name, false);
		}

		public nNode findNode(string name, bool flag)
		{
			// Without the flag a missing node returns null at once.
			nNode ret = base.findNode(name);
			if (ret == null)
			{
				if (flag)
				{
					lock (myNamespaceLock)
					{
						try
						{
							// With the flag set, the lookup is retried up to 50 times, waiting up
							// to 100 ms each time, so it gives up after roughly 5 seconds.
							for (int j = 0; ret == null && j < 50; ret = base.findNode(name), j++)
							{
								System.Threading.Monitor.Wait(this.myNamespaceLock, 100);
							}
						}
						catch (System.Exception e)
						{
							System.Console.WriteLine(e.Message);
						}
					}
				}
			}
			return ret;
		}
		
		/// <summary> Provides a list of all the Configuration groups registered on the realm
		/// Use this method to pull down all the configuration groups available and possibly look through them
		/// to get all the configuration settings.
		/// 
		/// </summary>
		/// <returns> An enumeration containing nConfigGroup objects.
		/// </returns>
		public virtual IEnumerator getConfigGroups()
		{
			return myConfigObjects.Values.GetEnumerator();
		}
		
		/// <summary> Provides the total number of Configuration groups on the realm
		/// 
		/// </summary>
		/// <returns> Returns the total number of config groups
		/// </returns>
		public virtual int getConfigGroupsLength()
		{
			return myConfigObjects.Values.Count;
		}
		
		public virtual nConfigGroup getConfigGroup(string name)
		{
			nConfigGroup group = null;
			
			group = (nConfigGroup) myConfigObjects.find(name);
			
			return group;
		}
		
		/// <summary> Commits any configuration changes back to the server. Allows you to resubmit a configuration
		/// group back to the realm, Nirvana will check the submitted group for changes. Any valid changes will
		/// take immediate effect. IF there is a change to the realm listening port then ALL clients will be disconnected
		/// and ALL realms will be disconnected from this realm.
		/// </summary>
		/// <param name="changedGroup">The new configuration for this realm
		/// </param>
		/// <throws>  nBaseAdminException - </throws>
		/// <summary> when an error situation is detected
		/// </summary>
		public virtual void commitConfig(nConfigGroup changedGroup)
		{
			System.Collections.ArrayList cfg = new System.Collections.ArrayList();
			if (changedGroup.isReadOnly())
			{
				throw new nConfigurationException("Config group is read only " + changedGroup.Name);
			}
			cfg.Add(changedGroup.getBaseConfigObject());
			try
			{
				mySession.setConfiguration(cfg);
			}
			catch (com.lanritro.nirvana.nbase.nException e)
			{
				throw new nConfigurationException(e.Message);
			}
		}

		public virtual nLeafNode createChannel(com.lanritro.nirvana.client.nChannelAttributes attr)
		{
			nLeafNode ret = null;
			nChannel nc;
			// Creation, the wait and registration all happen under myNamespaceLock, so concurrent
			// creates and deletes on this realm are serialised.
			lock (myNamespaceLock)
			{
				nc = mySession.createChannel(attr);
				try
				{
					// The wait gives the server's creation event time to arrive and update the
					// namespace before the channel is looked up. registerChannel reads the channel
					// stats back from the session.
					System.Threading.Monitor.Wait(this.myNamespaceLock, (int) nConstants.getEVENTWAIT());
					ret = registerChannel(this, nc);
				}
				catch (nBaseAdminException nr)
				{
					fLogger.log.report(fLog.WARN, nr);
				}
				catch (nBaseClientException nr)
				{
					fLogger.log.report(fLog.WARN, nr);
				}
			}
			
			return ret;
		}
		
		/// <summary> Creates a new channel in the realm. This channel will be created in this realm only. If the realm is
		/// part of a cluster this realm will be deemed the home realm for this channel and thus this realm will
		/// publish this channel to the rest of the cluster.
		/// </summary>
		/// <param name="attr">Attributes for this channel
		/// </param>
		/// <param name="dead">Channel that will contain dead events (if set in attr) can be null
		/// </param>
		/// <returns> The new channel created
		/// </returns>
		/// <throws>  nBaseAdminException - </throws>
		public virtual nLeafNode createChannel(com.lanritro.nirvana.client.nChannelAttributes attr, nLeafNode dead)
		{
			nLeafNode ret = null;
			nChannel nc;
			lock (myNamespaceLock)
			{
				// A dead event handler is only set when the given node is a channel or a queue;
				// with null the attributes are left as supplied.
				if (dead != null && dead.isChannel())
				{
					attr.setDeadEventHandler(dead.myClientChannel);
				}
				else if (dead != null && dead.isQueue())
				{
					attr.setDeadEventHandler(dead.myClientQueue);
				}
				nc = mySession.createChannel(attr);
				try
				{
					System.Threading.Monitor.Wait(this.myNamespaceLock, (int) nConstants.getEVENTWAIT());
					ret = registerChannel(this, nc);
				}
				catch (nBaseAdminException nr)
				{
					fLogger.log.report(fLog.WARN, nr);
				}
				catch (nBaseClientException nr)
				{
					fLogger.log.report(fLog.WARN, nr);
				}
			}
			
			return ret;

		}
		
		/// <summary> Creates a new channel in the realm. This channel will be created in this realm only. If the realm is
		/// part of a cluster this realm will be deemed the home realm for this channel and thus this realm will
		/// publish this channel to the rest of the cluster.
		/// </summary>
		/// <param name="attr">Attributes for this channel
		/// </param>
		/// <param name="p_initialEID">The EID assigned to this channel if the channel is not persistent
		/// </param>
		/// <returns> The new channel created
		/// </returns>
		/// <throws>  nBaseAdminException - </throws>
		public virtual nLeafNode createChannel(com.lanritro.nirvana.client.nChannelAttributes attr, long p_initialEID)
		{
			nLeafNode ret = null;
			nChannel nc;
			lock (myNamespaceLock)
			{
				nc = mySession.createChannel(attr, p_initialEID);
				try
				{
					System.Threading.Monitor.Wait(this.myNamespaceLock, (int) nConstants.getEVENTWAIT());
					ret = registerChannel(this, nc);
				}
				catch (System.Exception e)
				{
					fLogger.log.report(3, e);
				}
			}
			return ret;
		}
		
		/// <summary> Creates a new channel in the realm. This channel will be created in this realm only. If the realm is
		/// part of a cluster this realm will be deemed the home realm for this channel and thus this realm will
		/// publish this channel to the rest of the cluster.
		/// </summary>
		/// <param name="attr">Attributes for this channel
		/// </param>
		/// <param name="p_initialEID">The EID assigned to this channel if the channel is not persistent
		/// </param>
		/// <param name="dead">The nLeafNode that represents the dead events channel can be null
		/// </param>
		/// <returns> The new channel created
		/// </returns>
		/// <throws>  nBaseAdminException - </throws>
		public virtual nLeafNode createChannel(com.lanritro.nirvana.client.nChannelAttributes attr, long p_initialEID, nLeafNode dead)
		{
			nLeafNode ret = null;
			nChannel nc;
			lock (myNamespaceLock)
			{
				if (dead != null && dead.isChannel())
				{
					attr.setDeadEventHandler(dead.myClientChannel);
				}
				else if (dead != null && dead.isQueue())
				{
					attr.setDeadEventHandler(dead.myClientQueue);
				}
				nc = mySession.createChannel(attr, p_initialEID);
				try
				{
					System.Threading.Monitor.Wait(this.myNamespaceLock, (int) nConstants.getEVENTWAIT());
					ret = registerChannel(this, nc);
				}
				catch (System.Exception e)
				{
					fLogger.log.report(3, e);
				}
			}
			return ret;
		}
		
		/// <summary> Creates a new channel in the realm. This channel will be created in this realm only. If the realm is
		/// part of a cluster this realm will be deemed the home realm for this channel and thus this realm will
		/// publish this channel to the rest of the cluster. 
		/// This constructor also takes a nACL object that represents the initial ACL entries for this channel.
		/// </summary>
		/// <param name="attr">Attributes for this channel
		/// </param>
		/// <param name="p_initialEID">The EID assigned to this channel if the channel is not persistent
		/// </param>
		/// <param name="initialACL">The default ACL for this Channel/Queue can be null
		/// </param>
		/// <returns> The new channel created
		/// </returns>
		/// <throws>  nBaseAdminException - </throws>
		public virtual nLeafNode createChannel(com.lanritro.nirvana.client.nChannelAttributes attr, long p_initialEID, nACL initialACL)
		{
			nLeafNode ret = null;
			nChannel nc;
			lock (myNamespaceLock)
			{
				nc = mySession.createChannel(attr, p_initialEID);
				try
				{
					System.Threading.Monitor.Wait(this.myNamespaceLock, (int) nConstants.getEVENTWAIT());
					ret = registerChannel(this, nc);
					// The initial ACL is applied only after the node is registered, since it is
					// set on the returned leaf node.
					if (initialACL != null)
					{
						ret.setACLs(initialACL);
					}
				}
				catch (System.Exception e)
				{
					fLogger.log.report(3, e);
				}
			}

			return ret;
		}
		/// <summary> Returns a list of groups for this realm.
		/// </summary>
		/// <returns> The list of defined groups for this realm
		/// </returns>
		public virtual List<fAclGroup> getACLGroups()
		{
			lock (this)
			{
				try
				{
					return this.mySession.getSecurityGroups();
				}
				catch (nBaseClientException e)
				{
				}
			}
			return null;
		}

		/// <summary> Creates a new channel in the realm. This channel will be created in this realm only. If the realm is
		/// part of a cluster this realm will be deemed the home realm for this channel and thus this realm will
		/// publish this channel to the rest of the cluster. 
		/// This constructor also takes a nACL object that represents the initial ACL entries for this channel.
		/// </summary>
		/// <param name="attr">Attributes for this channel
		/// </param>
		/// <param name="p_initialEID">The EID assigned to this channel if the channel is not persistent
		/// </param>
		/// <param name="initialACL">The default ACL for this Channel/Queue can be null
		/// </param>
		/// <param name="dead">The nLeafNode that represents the dead events channel can be null
		/// </param>
		/// <returns> The new channel created
		/// </returns>
		/// <throws>  nBaseAdminException - </throws>
		public virtual nLeafNode createChannel(com.lanritro.nirvana.client.nChannelAttributes attr, long p_initialEID, nACL initialACL, nLeafNode dead)
		{
			nLeafNode ret = null;
			nChannel nc;
			lock (myNamespaceLock)
			{
				if (dead != null && dead.isChannel())
				{
					attr.setDeadEventHandler(dead.myClientChannel);
				}
				else if (dead != null && dead.isQueue())
				{
					attr.setDeadEventHandler(dead.myClientQueue);
				}
				nc = mySession.createChannel(attr, p_initialEID);
				try
				{
					System.Threading.Monitor.Wait(this.myNamespaceLock, (int) nConstants.getEVENTWAIT());
					ret = registerChannel(this, nc);
					if (initialACL != null)
					{
						ret.setACLs(initialACL);
					}
				}
				catch (System.Exception e)
				{
					fLogger.log.report(3, e);
				}
			}

			return ret;
		}
		/// <summary> Creates a queue in the realm. This queue will be created in this realm only. If the realm is
		/// part of a cluster this realm will be deemed the home realm for this queue and thus this realm will
		/// publish this channel to the rest of the cluster.
		/// </summary>
		/// <param name="attr">The attributes for this queue to be created.
		/// </param>
		/// <returns> The queue created as an nLeafNode.
		/// </returns>
		/// <throws>  nBaseAdminException - </throws>
		public virtual nLeafNode createQueue(com.lanritro.nirvana.client.nChannelAttributes attr)
		{
			nLeafNode ret = null;
			nQueue nq;
			lock (myNamespaceLock)
			{
				nq = mySession.createQueue(attr);
				try
				{
					System.Threading.Monitor.Wait(this.myNamespaceLock, (int) nConstants.getEVENTWAIT());
					ret = registerQueue(this, nq);
					// The client queue handle from creation is stored on the node, so later join
					// and delete calls use this queue object.
					ret.myClientQueue = nq;
				}
				catch (System.Exception e)
				{
					fLogger.log.report(3, e);
				}
			}
			return ret;
		}
		
		/// <summary> Creates a queue in the realm. This queue will be created in this realm only. If the realm is
		/// part of a cluster this realm will be deemed the home realm for this queue and thus this realm will
		/// publish this channel to the rest of the cluster.
		/// This constructor allows you to specify the initial ACL entries for this channel
		/// </summary>
		/// <param name="attr">The attributes for this queue to be created.
		/// </param>
		/// <param name="initialACL">The initial ACL entries for this queue
		/// </param>
		/// <returns> The queue created as an nLeafNode.
		/// </returns>
		/// <throws>  nBaseAdminException - </throws>
		public virtual nLeafNode createQueue(com.lanritro.nirvana.client.nChannelAttributes attr, nACL initialACL)
		{
			nLeafNode ret = null;
			nQueue nq;
			lock (myNamespaceLock)
			{
				nq = mySession.createQueue(attr);
				try
				{
					System.Threading.Monitor.Wait(this.myNamespaceLock, (int) nConstants.getEVENTWAIT());
					ret = registerQueue(this, nq);
					if (initialACL != null)
					{
						ret.setACLs(initialACL);
					}
					ret.myClientQueue = nq;
				}
				catch (System.Exception e)
				{
					fLogger.log.report(3, e);
				}
			}
			return ret;
		}
		
		/// <summary> Deletes an nLeafNode from the Realm and publishes it to the cluster if the realm
		/// is part of one
		/// </summary>
		/// <param name="node">The nLeafNode object to remove from the cluster
		/// </param>
		/// <throws>  nBaseAdminException - </throws>
		public virtual void  delLeafNode(nLeafNode node)
		{
			// Remove the associated joins if there are any
			// synchronized namespace
			lock (myNamespaceLock)
			{
				// Only nodes present in this realm's leaf index can be deleted. Any other node
				// throws nIllegalArgumentException.
				nPkgLeafNodeIndex index = (nPkgLeafNodeIndex) myLeafNodeIndex.find(node.getAttributes().getUniqueId());
				bool exists = index != null;
				
				if (exists)
				{
					// Joins are removed before the channel or queue itself is deleted. Failures on
					// individual joins are ignored so the delete still goes ahead.
					IEnumerator outJoins = node.getOutboundJoins();
					while (outJoins.MoveNext())
					{
						nJoinDetails jd = (nJoinDetails) outJoins.Current;
						nLeafNode remote = jd.getRemoteNode();
						try
						{
							if (remote.myClientChannel != null)
								node.myClientChannel.deleteJoin(remote.myClientChannel);
							else
								node.myClientChannel.deleteJoin(remote.myClientQueue);
						}
						catch (System.Exception e)
						{
						}
					}
					
					// For inbound joins the remote channel owns the join, so the delete is issued
					// on the remote side, naming this node's queue or channel.
					outJoins = node.getInboundJoins();
					while (outJoins.MoveNext())
					{
						nJoinDetails jd = (nJoinDetails) outJoins.Current;
						try
						{
							if (node.myClientQueue != null)
								jd.getRemoteNode().myClientChannel.deleteJoin(node.myClientQueue);
							else
								jd.getRemoteNode().myClientChannel.deleteJoin(node.myClientChannel);
						}
						catch (nRealmNotFoundException e)
						{
						}
					}

					if (node.isChannel())
					{
						mySession.deleteChannel(node.getAttributes());
					}
					else if (node.isQueue())
					{
						mySession.deleteQueue(node.getAttributes());
					}
					// Waits for the server's delete event to update the namespace before
					// returning.
					Monitor.Wait(this.myNamespaceLock, (int) nConstants.getEVENTWAIT());
					closeListeners.Remove(node);
				}
				else
				{
					throw new nIllegalArgumentException("The node specified is unknown");
				}
			}
		}
		
		/// <summary> Creates a queue in the realm. This queue will be created in this realm only. If the realm is
		/// part of a cluster this realm will be deemed the home realm for this queue and thus this realm will
		/// publish this channel to the rest of the cluster.
		/// This constructor allows you to specify the dead events channel for this channel
		/// </summary>
		/// <param name="attr">The attributes for this queue to be created.
		/// </param>
		/// <param name="dead">The nLeafNode representing the dead events channel for this queue.
		/// </param>
		/// <returns> The queue created as an nLeafNode.
		/// </returns>
		/// <throws>  nBaseAdminException - </throws>
		public virtual nLeafNode createQueue(com.lanritro.nirvana.client.nChannelAttributes attr, nLeafNode dead)
		{
			nLeafNode ret = null;
			nQueue nq;
			lock (myNamespaceLock)
			{
				if (dead != null && dead.isChannel())
				{
					attr.setDeadEventHandler(dead.myClientChannel);
				}
				else if (dead != null && dead.isQueue())
				{
					attr.setDeadEventHandler(dead.myClientQueue);
				}
				nq = mySession.createQueue(attr);
				try
				{
					System.Threading.Monitor.Wait(this.myNamespaceLock, (int) nConstants.getEVENTWAIT());
					ret = registerQueue(this, nq);
					ret.myClientQueue = nq;
				}
				catch (System.Exception e)
				{
					fLogger.log.report(3, e);
				}
			}

			return ret;
		}
		
		/// <summary> Creates a queue in the realm. This queue will be created in this realm only. If the realm is
		/// part of a cluster this realm will be deemed the home realm for this queue and thus this realm will
		/// publish this channel to the rest of the cluster.
		/// This constructor allows you to specify the dead events channel and the initial ACL entries for 
		/// this channel
		/// </summary>
		/// <param name="attr">The attributes for this queue to be created.
		/// </param>
		/// <param name="initialACL">The initial ACL entries for this queue
		/// </param>
		/// <param name="dead">The nLeafNode representing the dead events channel for this queue.
		/// </param>
		/// <returns> The queue created as an nLeafNode.
		/// </returns>
		/// <throws>  nBaseAdminException - </throws>
		public virtual nLeafNode createQueue(com.lanritro.nirvana.client.nChannelAttributes attr, nACL initialACL, nLeafNode dead)
		{
			nLeafNode ret = null;
			nQueue nq;
			lock (myNamespaceLock)
			{
				if (dead != null && dead.isChannel())
				{
					attr.setDeadEventHandler(dead.myClientChannel);
				}
				else if (dead != null && dead.isQueue())
				{
					attr.setDeadEventHandler(dead.myClientQueue);
				}
				nq = mySession.createQueue(attr);
				try
				{
					System.Threading.Monitor.Wait(this.myNamespaceLock, (int) nConstants.getEVENTWAIT());
					ret = registerQueue(this, nq);
					
					if (initialACL != null)
					{
						ret.setACLs(initialACL);
					}
					ret.myClientQueue = nq;
				}
				catch (System.Exception e)
				{
					fLogger.log.report(3, e);
				}
			}
			return ret;
		}
		
		/// <summary> Returns the ACL entries for this realm
		/// </summary>
		/// <returns> The ACL list associated with this realm
		/// </returns>
		public virtual nACL getACLs()
		{
			// The realm ACL is built from the base realm record on first use and cached
			// afterwards.
			lock (this)
			{
				if (this.myACLs == null)
				{
					myACLs = this.convertToAdminAPI(((fDefaultSecureObject) this.myBaseRealm).getACL());
				}
			}
			return myACLs;
		}
		
		/// <summary> This method adds a connection listener to the realm. This listener will therefore monitor
		/// any connections made to the realm. If the listener is not registered to the current realm this method
		/// will register it as such.
		/// </summary>
		/// <param name="listener">The connection listener to add to the realm
		/// </param>
		/// <throws>  nBaseAdminException - </throws>
		/// <summary>  when an error situation is detected
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  addConnectionListener(nConnectionListener listener)
		{
			// One mapper is registered with the session for all connection listeners; later
			// listeners are only added to the mapper.
			if (myListener == null)
			{
				myListener = new nPkgListenerMapper(this);
				myListener.addListener(listener);
				try
				{
					mySession.addConnectionListener(myListener);
				}
				catch (nBaseClientException e)
				{
					throw new nBaseAdminException("Unknown exception : adding connection listener to realm: " + this.Name + ":" + e.Message);
				}
			}
			else
			{
				myListener.addListener(listener);
			}
		}
		
		/// <summary> Adds a connection listener to all leaf nodes in the realm. This is an easy way to register for
		/// all connection events on every channel and queue in the realm.
		/// </summary>
		/// <param name="listener">The connection listener to add to the realm
		/// </param>
		/// <throws>  nBaseAdminException - </throws>
		/// <summary>  when an error situation is detected
		/// </summary>
		public virtual void  addConnectionListenerToAllLeafNodes(nConnectionListener listener)
		{
			addConnectionListenersToLeafNodes(getNodes(), listener);
		}
		
		private void  addConnectionListenersToLeafNodes(IEnumerator nodes, nConnectionListener listener)
		{
			while (nodes.MoveNext())
			{
				System.Object node = nodes.Current;
				if (node is nLeafNode)
				{
					try
					{
						((nLeafNode) node).addListener(listener);
					}
					catch (System.Exception e)
					{
						throw new nBaseAdminException("Unknown exception : adding connection listener to leaf node: " + Name + ":" + e.Message);
					}
				}
				else
				{
					if (node is nContainer)
						addConnectionListenersToLeafNodes(((nContainer) node).getNodes(), listener);
				}
			}
		}
		
		/// <summary> Queries whether the realm has registered a connection listener with
		/// anyone
		/// </summary>
		public virtual bool hasConnectionListener()
		{
			return !(myListener == null);
		}
		
		/// <summary> Removes a client connection from the realm. Once the connection is removed the client
		/// connection on the client app will thrown an appropriate exception. The connections last user 
		/// will receive no disconnection reason.
		/// </summary>
		/// <param name="connectionId">The unique connectionId to remove. This can be retrieved from the connection node.
		/// 
		/// </param>
		public virtual void  removeConnection(string connectionId)
		{
			removeConnection(connectionId, false);
		}
		
		/// <summary> Removes a client connection from the realm. Once the connection is removed the client
		/// connection on the client app will thrown an appropriate exception. <br>
		/// If the sendRedirection flag is true and any other realm in the cluster has room for this connection<br>
		/// it will be sent a redirection event and will then be expected to reconnect to a client in that realm
		/// </summary>
		/// <param name="connectionId">The unique connectionId to remove. This can be retrieved from the connection node.
		/// </param>
		/// <param name="sendRedirection">Flag to indicate to sent a redirection to the connection if possible.
		/// 
		/// </param>
		public virtual void  removeConnection(string connectionId, bool sendRedirection)
		{
			try
			{
				mySession.disconnectConnection(connectionId, sendRedirection, false);
			}
			catch (System.Exception e)
			{
				throw new nBaseAdminException(e.Message);
			}
		}
		
		/// <summary> This method adds a Logging Listener to the realm. This listener will therefore monitor
		/// any Logging Events that occur in Nirvana.
		/// </summary>
		/// <param name="listener">The Logging listener to add to the realm
		/// </param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  addLogListener(nLogListener listener)
		{
			if (myLogListener == null)
			{
				myLogListener = new nPkgLogListener();
				myLogListener.addListener(listener);
				mySession.addLogListener(myLogListener);
			}
			else
			{
				myLogListener.addListener(listener);
			}
		}
		
		/// <summary> This method adds a Plugin Access Logging Listener to the realm. This listener will therefore monitor
		/// any Logging events that occur from Plugins that communicate with external systems.
		/// </summary>
		/// <param name="listener">The Logging listener to add to the realm
		/// </param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  addPluginAccessListener(nLogListener listener)
		{
			if (myAccessListener == null)
			{
				myAccessListener = new nPkgLogListener();
				myAccessListener.addListener(listener);
				mySession.addAccessListener(myAccessListener);
			}
			else
			{
				myAccessListener.addListener(listener);
			}
		}
		
		/// <summary> This method adds a Plugin Error Logging Listener to the realm. This listener will therefore monitor
		/// any error Logging events that occur from Plugins that communicate with external systems.
		/// </summary>
		/// <param name="listener">The Logging listener to add to the realm
		/// </param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  addPluginErrorListener(nLogListener listener)
		{
			if (myErrorListener == null)
			{
				myErrorListener = new nPkgLogListener();
				myErrorListener.addListener(listener);
				mySession.addErrorListener(myErrorListener);
			}
			else
			{
				myErrorListener.addListener(listener);
			}
		}
		
		/// <summary> This method adds a Plugin Logging Listener to the realm. This listener will therefore monitor
		/// any normal Logging events that occur from Plugins that communicate with external systems.
		/// </summary>
		/// <param name="listener">The Logging listener to add to the realm
		/// </param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  addPluginLogListener(nLogListener listener)
		{
			if (myPluginListener == null)
			{
				myPluginListener = new nPkgLogListener();
				myPluginListener.addListener(listener);
				mySession.addPluginListener(myPluginListener);
			}
			else
			{
				myPluginListener.addListener(listener);
			}
		}
		
		/// <summary> Adds a listener that provides Audit events from the server. This will
		/// remain active and will receive all Audit Events - to stop please
		/// call the delAuditListener.
		/// </summary>
		/// <param name="listener">The listener to register for updates
		/// </param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  addAuditListener(nAuditListener listener)
		{
			// Every listener is recorded, but the server registration is made only once, on the
			// first listener.
			myAuditListeners.Add(listener);
			if (myAuditListener == null)
			{
				myAuditListener = new nPkgAuditListener(this);
				mySession.addAuditListener(myAuditListener, false);
			}
		}
		
		/// <summary> Adds a listener that provides Audit events from the server. This will
		/// remain active and will receive all Audit Events - to stop please
		/// call the delAuditListener.
		/// </summary>
		/// <param name="listener">The listener to register for updates
		/// </param>
		/// <param name="replay">Indicates that you want the server to replay
		/// all the audit events in the audit file after the connection established.
		/// </param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  addAuditListener(nAuditListener listener, bool replay)
		{
			myAuditListeners.Add(listener);
			if (myAuditListener == null)
			{
				myAuditListener = new nPkgAuditListener(this);
				mySession.addAuditListener(myAuditListener, replay);
			}
			else
			{
				// A later listener asking for replay registers the shared listener again with
				// replay; without replay nothing more is sent.
				if (replay) //don't replay again if already registered
					mySession.addAuditListener(myAuditListener, replay);
			}
		}

		/// <summary> Makes the server roll the current audit file.</summary>
		/// <throws>  nBaseAdminException </throws>
		public virtual void  rollAuditFile()
		{
			try
			{
				mySession.rollAuditLog();
			}
			catch (System.Exception e)
			{
				throw new nBaseAdminException(e.Message);
			}
		}
		
		/// <summary> Removes this listener or decrements the listener.
		/// usage count. If the usage count decrements to 0 the
		/// logging event listener is removed.
		/// </summary>
		/// <param name="listener">The listener to unregister
		/// </param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  delLogListener(nLogListener listener)
		{
			// When the last local listener is removed the server registration is dropped and the
			// field cleared, so the next add registers again.
			myLogListener.delListener(listener);
			if (myLogListener.size() == 0)
			{
				mySession.delLogListener(myLogListener);
				myLogListener = null;
			}
		}
		
		/// <summary> Removes this listener or decrements the listener.
		/// usage count. If the usage count decrements to 0 the
		/// logging event listener is removed.
		/// </summary>
		/// <param name="listener">The listener to unregister
		/// </param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  delPluginAccessListener(nLogListener listener)
		{
			myAccessListener.delListener(listener);
			if (myAccessListener.size() == 0)
			{
				mySession.delAccessListener(myAccessListener);
				myAccessListener = null;
			}
		}
		
		/// <summary> Removes this listener or decrements the listener.
		/// usage count. If the usage count decrements to 0 the
		/// logging event listener is removed.
		/// </summary>
		/// <param name="listener">The listener to unregister
		/// </param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  delPluginErrorListener(nLogListener listener)
		{
			myErrorListener.delListener(listener);
			if (myErrorListener.size() == 0)
			{
				mySession.delErrorListener(myErrorListener);
				myErrorListener = null;
			}
		}
		
		/// <summary> Removes this listener or decrements the listener.
		/// usage count. If the usage count decrements to 0 the
		/// logging event listener is removed.
		/// </summary>
		/// <param name="listener">The listener to unregister
		/// </param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  delPluginLogListener(nLogListener listener)
		{
			myPluginListener.delListener(listener);
			if (myPluginListener.size() == 0)
			{
				mySession.delPluginListener(myPluginListener);
				myPluginListener = null;
			}
		}
		
		/// <summary> Removes a prevously added audit listener.
		/// </summary>
		/// <param name="listener">The listener to remove from updates
		/// </param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  delAuditListener(nAuditListener listener)
		{
			// The server audit registration is dropped once no listeners remain.
			myAuditListeners.Remove(listener);
			if (myAuditListeners.Count == 0)
			{
				mySession.delAuditListener(myAuditListener);
				myAuditListener = null;
			}
		}
		
		/// <summary> Changes the Transaction logs properties<BR>
		/// Types:<br>
		/// nRealmNode.FILE_TXN<br>
		/// nRealmNode.CHANNEL_TXN
		/// 
		/// </summary>
		/// <param name="type">Type of Object to change</param>
		/// <param name="age">Maximum age of elements</param>
		/// <param name="capacity">Maximum number storable</param>
		public virtual void  changeTransactionChannel(int type, long age, int capacity)
		{
			try
			{
				mySession.changeTransactionFile(type, age, capacity);
			}
			catch (System.Exception e)
			{
				throw new nBaseAdminException(e.Message);
			}
		}
		
		/// <summary> Changes Status logs properties<BR>
		/// Types:<br>
		/// nRealmNode.FILE_STS<br>
		/// nRealmNode.CHANNEL_STS
		/// 
		/// </summary>
		/// <param name="type">Type of Object to change</param>
		/// <param name="age">Maximum age of elements</param>
		/// <param name="capacity">Maximum number storable</param>
		public virtual void  changeStatusChannel(int type, long age, int capacity)
		{
			try
			{
				mySession.changeStatusFile(type, age, capacity);
			}
			catch (System.Exception e)
			{
				throw new nBaseAdminException(e.Message);
			}
		}
		
		/// <summary> Removes this listener or decrements the listener.
		/// usage count. If the usage count decrements to 0 the
		/// listener is removed.
		/// </summary>
		/// <param name="listener">The listener to unregister
		/// </param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  delConnectionListener(nConnectionListener listener)
		{
			try
			{
				myListener.delListener(listener);
				// The session listener is removed and the mapper discarded when it holds no more
				// listeners.
				if (myListener.size() == 0)
				{
					mySession.delConnectionListener(myListener);
					myListener = null;
					// no longer kept up to date, the table would tell a later listener of connections gone
					lock (myConnections)
					{
						myConnections.Clear();
					}
				}
			}
			catch (nBaseClientException e)
			{
				throw new nBaseAdminException(e.Message);
			}
		}
		
		/// <summary> Query whether the namespace for this realm has finished downloading from the realm server.
		/// 
		/// </summary>
		/// <returns> True if completed, false if not.
		/// </returns>
		public virtual bool  isNamespaceComplete()
		{
			return _isNamespaceComplete;
		}
		
		public virtual bool  isAuthorised()
		{
			return _isAuthorised;
		}
		
		/// <summary> This method can be used to wait until a realm namespace is completely downloaded from the server
		/// for this node only, Call the waitForEntireNamespace to block until the complete cluster is in place
		/// </summary>
		/// <throws>  nBaseAdminException - </throws>
		/// <summary>  when an error situation is detected
		/// </summary>
		public virtual void  waitForNameSpace(long timeout)
		{
			
			// synchronized complete object
			lock (myCompletedObject)
			{
				// With a timeout, a single wait is made and the method returns whether or not the
				// namespace finished. Only the -1 form loops until complete.
				while (!isNamespaceComplete())
				{
					if (timeout != - 1)
					{
						System.Threading.Monitor.Wait(this.myCompletedObject, (int) timeout);
						return;
					}
					System.Threading.Monitor.Wait(this.myCompletedObject);
				}
			}
		}
		
		/// <summary> This method can be used to wait until a realm namespace is completely downloaded from the server
		/// for this node only, Call the waitForEntireNamespace to block until the complete cluster is in place<br>
		/// 
		/// The default timeout for this wait is  -1 or forever - to set a timeout pass it to the <BR>
		/// waitForNameSpace(long) method
		/// </summary>
		/// <throws>  nBaseAdminException - </throws>
		/// <summary>  when an error situation is detected
		/// </summary>
		public virtual void  waitForNameSpace()
		{
			try
			{
				waitForNameSpace(- 1);
			}
			catch (System.Exception e)
			{
			}
		}
		
		/// <summary>
		/// True only when this realm and every directly held child realm report a complete
		/// namespace; the check stops at the first incomplete one.
		/// </summary>
		public virtual bool  isEntireNamespaceComplete()
		{
			bool flag = isNamespaceComplete();
			IEnumerator nodes = getNodes();
			while (flag && nodes.MoveNext())
			{
				System.Object node = nodes.Current;
				if (node is nRealmNode)
				{
					flag = ((nRealmNode) node).isEntireNamespaceComplete();
				}
			}
			
			return flag;
		}
		
		/// <summary> This method establishes whether the entire cluster is in place and that the whole
		/// namespace is downloaded
		/// </summary>
		/// <param name="timeout">The time, in milliseconds, to wait for the namespace to arrive
		/// </param>
		/// <throws>  nBaseAdminException - </throws>
		/// <summary>  when an error situation is detected
		/// </summary>
		public virtual void  waitForEntireNameSpace(long timeout)
		{
			
			// The time spent waiting for this realm and its children is taken off the overall
			// budget. With a timeout of 5000 ms and 1200 ms already used, about 3800 ms remain,
			// polled every 100 ms (about 38 polls). A timeout of -1 means no limit.
			long start = nConstants.currentTimeMillis();
			waitForNameSpace(timeout);
			scanChildren(getNodes(), timeout);
			
			long diff = nConstants.currentTimeMillis() - start;
			
			// A timeout of -1 becomes Int64.MaxValue, so the loop only ends when all background
			// loaders have completed.
			long time = timeout == - 1 ? System.Int64.MaxValue : timeout - diff;
			
			while (!nPkgThreadUpdate.haveAllCompleted() && time > 0)
			{
				System.Threading.Thread.Sleep(100);
				time -= 100;
			}
		}



		/// <summary> This method establishes whether the entire cluster is in place and that the whole
		/// namespace is downloaded<br>
		/// The default timeout for this wait is  -1 or forever - to set a timeout pass it to the <BR>
		/// waitForEntireNameSpace(long) method
		/// </summary>
		/// <throws>  nBaseAdminException - </throws>
		/// <summary>  when an error situation is detected
		/// </summary>
		public virtual void  waitForEntireNameSpace()
		{
			try
			{
				waitForEntireNameSpace(- 1);
			}
			catch (System.Exception e)
			{
			}
		}
		
		/// <summary> Checks to see if the realm is still connected.
		/// </summary>
		/// <returns> True if the realm is connected, false otherwise.
		/// </returns>
		public new virtual bool isConnected()
		{
			return mySession != null && mySession.isConnected();
		}
		
		/// <summary> Forces a thread dump on the server side. The dump will be written into the global
		/// log of the server which you will need to monitor
		/// </summary>
		public virtual void  requestThreadDump()
		{
			try
			{
				// The diagnostic request codes 10, 16 and 12 each choose a server action. Client
				// errors from these requests are ignored.
				mySession.diagnosticRequest(nDiagEvent.sThreadDump);
			}
			catch (nBaseClientException e)
			{
			}
		}
		
		public void  rollLogFile()
		{
			try
			{
				mySession.diagnosticRequest(16);
			}
			catch (nBaseClientException e)
			{
			}
		}
		
		/// <summary> Releases all the cached memory held by the server and its plugins. This can be used to reduce
		/// the memory footprint of the server when it becomes idle. If invoked by applications, the caller should
		/// wait for about 10 seconds before checking the available memory of the server.
		/// </summary>
		public virtual void  releaseCachedMemory()
		{
			try
			{
				mySession.diagnosticRequest(nDiagEvent.sMemoryClear);
			}
			catch (nBaseClientException e)
			{
			}
		}
		
		/// <summary> Retrieves the thread and CPU time for threads currently running in the the realm's thread scheduler.
		/// </summary>
		/// <returns> returns an array of nThreadEntry objects containing the thread CPU time, the thread name and the last stack trace item
		/// </returns>
		public virtual nThreadEntry[] getRealmScheduledThreadList()
		{
			System.Collections.ArrayList threadCpuList = new System.Collections.ArrayList();
			try
			{
				System.String details = mySession.diagnosticRequest(nDiagEvent.sScheduler);
				while (details.Length > 0)
				{
					// Each line of the diagnostic reply is cut at its newline and the remainder
					// kept for the next pass. For "Worker-1, 250\nTimer, 40\n" the first pass
					// yields "Worker-1, 250" and leaves "Timer, 40\n".
					System.String currLine = details.Substring(0, (details.IndexOf("\n")) - (0));
					details = details.Substring(currLine.Length + 1);
					if (currLine.Length > 0)
					{
						// The text before the first comma is the thread name and the trimmed text
						// after it is the CPU time. "Worker-1, 250" gives the name "Worker-1" and
						// the time 250. Lines without a comma are skipped.
						int nameValueSeparatorStart = currLine.IndexOf(",");
						if (nameValueSeparatorStart != - 1)
						{
							nThreadEntry cpt = null;
							try
							{
								System.String threadName = currLine.Substring(0, (nameValueSeparatorStart) - (0));
								// Convert.ToInt32 throws on text that is not a whole number or
								// does not fit in an int. The catch below absorbs that and the
								// loop carries on with the next line.
								System.Int32 threadCPUTime = System.Convert.ToInt32(currLine.Substring(nameValueSeparatorStart + 1).Trim());
								cpt = new nThreadEntry(threadName, threadCPUTime);
							}
							catch (System.Exception ex)
							{
								//OK try again next time
							}
							threadCpuList.Add(cpt);
						}
					}
				}
			}
			catch (nBaseClientException e)
			{
			}
			nThreadEntry[] retList = new nThreadEntry[threadCpuList.Count];
			for (int i = 0; i < threadCpuList.Count; i++)
			{
				retList[i] = (nThreadEntry) threadCpuList[i];
			}
			return retList;
		}
		
		/// <summary> Removes the realm from the cluster<br>
		/// If removeChildren is set TRUE then all child nodes
		/// will also be removed.</summary>
		/// <param name="removeChildren">The flag that allows child node removal 
		/// 
		/// </param>
		public virtual void  remove(bool removeChildren)
		{
			// The root realm has no parent and cannot be removed. Deletion is requested through
			// the parent's session because the parent realm holds this realm's definition.
			if (myParent == null)
			{
				throw new nUnsupportedRemoveException(Name + " cannot be removed, it is the namespace root");
			}
			// Children are removed first, and only when asked for; nodes that are not removable
			// are skipped.
			if (removeChildren && myNodes.Count > 0)
			{
				searchNodes(myNodes.Values.GetEnumerator());
			}
			nRealmNode p = (nRealmNode) myParent;
			try
			{
				p.getSession().deleteRealm(getRealm());
			}
			catch (com.lanritro.nirvana.client.nBaseClientException e)
			{
				throw new nNodeException(e.Message);
			}
		}
		
		/// <summary> Returns the number of active connections to this the realm.
		/// </summary>
		public virtual int getCurrentConnections()
		{
			// The long counter is narrowed to int; values above Int32.MaxValue do not fit.
			return (int) myCurrentConnections;
		}
		
		/// <summary> Returns the number of interfaces on the realm. This is not in use in current
		/// releases.
		/// </summary>
		public virtual nInterfaceManager getInterfaceManager()
		{
			return myInterfaceManager;
		}
		/// <summary> Returns the number of multicast groups on the realm.
		/// </summary>
		public nMulticastManager getMulticastManager()
		{
			return myInterfaceManager.getMulticastManager();
		}
		
		/// <summary> Returns the main realm object for this realm
		/// </summary>
		public virtual com.lanritro.nirvana.client.nRealm getRealm()
		{
			return myRealm;
		}
		
		/// <summary> Provides a sorted ArrayList of the realms within a cluster or a list of the <br>
		/// realms behind a linknode.
		/// </summary>
		public virtual ArrayList getRealmList()
		{
			ArrayList sortedList = new ArrayList();

			// Insertion sort by node name using string.CompareTo (culture-aware). A node goes in
			// before the first entry that sorts after it; equal names keep their arrival order.
			// "B" followed by "A" gives ["A", "B"].
			for (int i = 0; i < myRealmNodes.Count; i++)
			{
				bool done = false;
				nRealmNode realmNode1 = (nRealmNode)myRealmNodes.ElementAt(i).Value;
				for (int k = 0; k < sortedList.Count; k++)
				{
					nRealmNode realmNode2 = (nRealmNode)sortedList[k];
					if (realmNode2.Name.CompareTo(realmNode1.Name) > 0)
					{
						sortedList.Insert(k, realmNode1);
						done = true;
						break;
					}
				}
				if (!done)
				{
					sortedList.Add(realmNode1);
				}
			}



			// Realms reached through link nodes are merged into the same sorted list as direct
			// child realms.
			for (int i = 0; i < myLinkNodes.Count; i++)
			{
				bool done = false;
				nRealmNode ref_realmNode = ((nLinkNode)myLinkNodes.ElementAt(i).Value).getRealmNode();
				for (int k = 0; k < sortedList.Count; k++)
				{
					nRealmNode realmNode2 = (nRealmNode) sortedList[k];
					if ((realmNode2.Name).CompareTo(ref_realmNode.Name) > 0)
					{
						sortedList.Insert(k, ref_realmNode);
						done = true;
						break;
					}
				}
				if (!done)
				{
					sortedList.Add(ref_realmNode);
				}
			}
			return sortedList;
		}


		/// <summary> Returns the session object
		/// </summary>
		public virtual com.lanritro.nirvana.client.nSession getSession()
		{
			return mySession;
		}

		/// <summary> Provides The time in milliseconds since which realm last updated.
		/// </summary>
		public virtual long getUpdateInterval()
		{
			return updateInterval;
		}
		
		/// <summary>
		/// Looks up a leaf node by its unique id; the result is null when that id is not indexed.
		/// </summary>
		internal virtual nLeafNode findNodeById(long uniqueId)
		{
			nPkgLeafNodeIndex pkg = (nPkgLeafNodeIndex) myLeafNodeIndex.find(uniqueId);
			if (pkg != null)
				return pkg.myNode;
			return null;
		}
		
		
		
		internal nRealmNode(com.lanritro.nirvana.client.nSessionAttributes sAttr, nNode parent)
		{
			this.myParent = parent;
			this.myAttr = sAttr;
		}
		
		internal virtual com.lanritro.nirvana.nAdmin.nAdminSession createSession()
		{
			return nAdminSessionFactory.createAdmin(myAttr, myReconnectHandler, myCred);
		}
		
		/// <summary>
		/// Opens the admin session and builds this node's view of the realm. The steps run in this
		/// order: session, event listener, name and realm, configuration, static registry entry,
		/// managers, namespace, status subscription, cluster. Later steps rely on the earlier ones.
		/// </summary>
		internal virtual void  connectToRealm()
		{
			nPkgStatusListener statusListener = null;

			String nodename;
			ArrayList configGroups;
			int counter;
			nConfigGroup group;
			nConfigEntry te;
			
			try
			{
				// A previous session is closed before a new one is made, so a reconnect does not
				// leave two live sessions.
				if (this.mySession != null)
					nSessionFactory.close(mySession);
				// Once a connection has been refused for security reasons this node never tries
				// again.
				if (!_isAuthorised)
					return ;
				
				//let's set up events that is cool
				
				nEventFactory.setInstance(new nAdminEventFactory(), nEventFactory.MainVersion);
				myReconnectHandler = new nPkgReconnectHandler(this);
				statusListener = new nPkgStatusListener(this);
				
				
				try
				{
					mySession = createSession();
				}
				catch (System.Exception e)
				{
					throw new nBaseAdminException(e.Message);
				}
				try
				{
					mySession.init(statusListener);
				}
				catch (System.Exception e)
				{
					com.lanritro.nirvana.client.nSessionFactory.close(mySession);
					mySession = null;
					// A security failure is remembered in _isAuthorised and reported as
					// nAdminSecurityException. Any other init failure becomes a generic connection
					// error.
					if (e is nSecurityException)
					{
						_isAuthorised = false;
						if (myRealm!=null) 
							throw new nAdminSecurityException(myRealm.getName() + " " + e.Message);
						else
							throw new nAdminSecurityException(e.Message);
					}
					else
					{
						throw new nBaseAdminException("Unable to establish connection with realm");
					}
				}
				
				mySession.addAdminEventListener(new nPkgAdminListener(this));
				
				nodename = mySession.getServerRealmName();
				myName = nodename;
				if (myRealm == null)
					myRealm = mySession.getRealm(nodename);
				
				try
				{
					// Configuration groups and the config listener are only loaded while
					// asynchronous updates are enabled. Otherwise myConfigObjects stays null and
					// findConfigGroup returns null.
					if (sMyEnableUpdates)
					{
						myConfigObjects = new fSortedList<string, object>();
						configGroups = mySession.getConfiguration();
						for (counter = 0; counter < configGroups.Count; counter++)
						{
							try
							{
								group = new nConfigGroup((fConfigObject) configGroups[counter]);
								if (group.Name.Equals("EnvironmentConfig"))
								{
									te = group.find("Embedded");
									if (te != null)
									{
										// The Embedded entry counts as true only when its value is
										// "true", ignoring case.
										isEmbedded = te.Value.ToLower().Equals("true");
									}
								}
								myConfigObjects.Add(group.Name, group);
							}
							catch (System.Exception e)
							{
							}
						}
						myCfgListener = new nPkgConfigListener(this);
						mySession.addConfigListener(myCfgListener);
					}
						
					// Only realms at the namespace root ("/" or no mount point) are entered in the
					// shared static registry.
					if (myRealm.getMountPoint() == null || myRealm.getMountPoint().Equals("/"))
					{
						// synchronized realm list
						lock (myRealmLists)
						{
							try
							{
								nRealmNode nr = (nRealmNode) myRealmLists.find(Name);
								// An existing registry entry is only replaced when it has been
								// closed, so two live nodes for one realm never both sit in the
								// registry.
								if (nr == null || nr.isClosed)
								{
									if (nr != null)
									{
										myRealmLists.Remove(Name);
									}
									myRealmLists.Add(Name, this);
								}
							}
							catch (System.Exception e)
							{
							}
						}
					}
				}
				catch (nSecurityException sec)
				{
					throw;
				}
				catch (System.Exception e)
				{
					// On any other failure the node is marked unauthorised and its namespace
					// complete. Threads blocked in waitForNameSpace are then released instead of
					// waiting on a namespace that will never load.
					_isAuthorised = false;
					_isNamespaceComplete = true;
					if (this.mySession.isConnected())
					{
						com.lanritro.nirvana.client.nSessionFactory.close(mySession);
						this.mySession = null;
					}
					triggerUpdates(this, false);
					return ;
				}
				
				// A failure to build the interface manager is ignored; getInterfaceManager then
				// returns null.
				try 
				{
					myInterfaceManager = new nInterfaceManager(this);
				}
				catch (System.Exception e) 
				{
				}
				
				//Create Manager Nodes
				myRemoteInterestManager = new nRemoteInterestManager(this);
				myZoneManager = new nZoneManager(this);
				createNameSpace();
				
				
				//We now need to setup a listener for the status channel so that we get
				// Cluster realm updates
				nStatusChannel st = this.mySession.findStatusChannel();
				// The subscription starts at the channel's last EID, so only status events after
				// this point are delivered.
				st.addSubscriber(statusListener, st.getLastEID());
				
				// People may also want to have know if the status update interval
				// so lets listen to this too!
				nConfigGroup group2 = findConfigGroup("GlobalValues");
				if (group2 != null)
				{
					nConfigEntry ce = group2.find("StatusBroadcast");
					// The config listener is attached to StatusBroadcast so later changes to the
					// broadcast interval reach this node. Its current value seeds updateInterval,
					// for example "1000" gives 1000 ms.
					ce.addObserver(myCfgListener);
					updateInterval = System.Convert.ToInt64(ce.Value);
				}

				// Cluster membership is worked out last, because it needs the session and the
				// realm name set above.
				processCluster();
				
				triggerUpdates(this, false);
			}
			catch (nSecurityException e)
			{
				statusListener.closed(this);
				throw new nAdminSecurityException(e.Message);
			}
			catch (nBaseClientException e)
			{
				statusListener.closed(this);
				throw new nBaseAdminException(e.Message);
			}
		}
		
		public virtual nClusterNode getCluster()
		{
			return myClusterNode;
		}
		
		/// <summary>
		/// When the server reports a cluster name, this node joins the process-wide cluster node of
		/// that name. The first member to connect registers it; later members add themselves unless
		/// already present.
		/// </summary>
		internal virtual void  processCluster()
		{
			//We need to get the base nClusterMemberStatusEvent
			nClusterRequest clusterEvent = mySession.getClusterStatus();
			string clusterName = clusterEvent.getClusterName();
			if (clusterName != null)
			{
				myClusterNode = nClusterNode.find(clusterName);
				
				if (myClusterNode == null)
				{
					//THis is the first member of the cluster
					myClusterNode = nClusterNode.registerCluster(clusterEvent);
				}
				else
				{
					if (myClusterNode.findNode(Name) == null)
					{
						myClusterNode.addNode(this);
					}
				}
				setHasChanged(true);
				base.notifyObservers(myClusterNode);
				myClusterNode.statusUpdate(clusterEvent.getStatus());
				myClusterCfg = new nClusterMemberConfiguration(this, clusterEvent.getStatus().canBeMaster());
			}
		}
		
		/// <summary>
		/// Replaces the cluster node and notifies observers with it.
		/// </summary>
		internal virtual void  setCluster(nClusterNode node)
		{
			myClusterNode = node;
			triggerUpdates(myClusterNode, false);
		}
		
		
		internal override nACLEntry createACLEntry(System.String subject, System.Collections.BitArray bs)
		{
			return new nRealmACLEntry(subject, bs);
		}
		
		internal static nACLEntry createACLEntry(fPrincipal principle, System.Collections.BitArray bs)
		{
			return new nRealmACLEntry(principle.getName(), bs);
		}
		

		
		internal static nACLEntry createACLEntryStatic(nSecurityGroup grp, System.Collections.BitArray bs)
		{
			return new nRealmACLEntry(grp, bs);
		}
		
		
		internal override nACLEntry createACLEntry(nSecurityGroup grp, System.Collections.BitArray bs)
		{
			return new nRealmACLEntry(grp, bs);
		}
		
		internal override nACLEntry createACLEntry(com.lanritro.foundation.security.fAclGroup grp, System.Collections.BitArray bs)
		{
			return new nRealmACLEntry(grp, bs);
		}
		
		public static nACL createACL()
		{
			return new nACL();
		}
		
		/// <summary>
		/// Duplicate key messages from the collection map to nNodeException; any other failure is
		/// reported as a generic admin error naming the node.
		/// </summary>
		internal override void  delNode(nNode node)
		{
			try
			{
				myNodes.Remove(node.Name);
				triggerUpdates(node, true);
			}
			catch (System.Exception e)
			{
				if (e.Message.Equals("An entry with the same key already exists.") || e.Message.Equals("Duplicates not allowed"))
				{
					throw new nNodeException(node.Name);
				}
				else
				{
					throw new nBaseAdminException("Unknown exception thrown constructing the realm: " + node.Name);
				}
			}
		}
		
		/// <summary>
		/// Observers are notified while holding this node's monitor, so updates from this node and
		/// from background loaders reach observers one at a time. Observer exceptions are logged,
		/// not thrown.
		/// </summary>
		internal virtual void  triggerUpdates(System.Object arg, bool deleted)
		{
			// added to fix BASE-4936 - synchronise the eventing, same as in nPkgThreadUpdate
			lock (this)
			{
				this.setChanged();
				
				// trigger the update
				try
				{
					if (arg != null)
						base.notifyObservers(arg);
					else
						base.notifyObservers();
				}
				catch (System.Exception e)
				{
					fLogger.log.report(3, e);
				}
			}
		}
		
		internal virtual void  addJoin(com.lanritro.nirvana.client.nJoinInformation join, nLeafNode source)
		{
			incompleteJoins.addJoin(join, source);
		}
		
		internal virtual void  addGetJoin(nLeafNode source)
		{
			joins.getJoinsForLeaf(source);
		}
		
		/// <summary>
		/// Looks first at this realm, then searches the subtree, link nodes and enclosing realms.
		/// The result is null when no realm with that name is found.
		/// </summary>
		internal virtual nRealmNode findRealm(string realmname)
		{
			if ((myRealm.getName()).Equals(realmname))
			{
				return this;
			}
			return scanForRealm(this, realmname);
		}
		
		private nRealmNode scanForRealm(nContainer cont, string name)
		{
			nRealmNode node;
			if (cont is nLinkNode)
			{
				node = ((nLinkNode) cont).getRealmNode();
				if ((node.myRealm.getName()).Equals(name))
				{
					return node;
				}
			}
			for (int i = 0; i < cont.myNodes.Count; i++)
			{
				if (cont.myNodes.Values[i] is nRealmNode)
				{
					node = (nRealmNode) cont.myNodes.ElementAt(i).Value;
					if ((node.myRealm.getName()).Equals(name))
						return node;
					node = scanForRealm(node, name);
					if (node != null)
						return node;
				}
				else if (cont.myNodes.Values[i]is nContainer)
				{
					nRealmNode node2 = scanForRealm((nContainer) cont.myNodes.Values[i], name);
					if (node2 != null)
						return node2;
				}
			}
			// Walks up from this node to the nearest enclosing realm node and continues the search
			// there.
			nContainer parent = (nContainer) getParent();
			if (parent != null)
			{
				while (!(parent is nRealmNode))
				{
					parent = (nContainer) parent.getParent();
				}
			}
			if ((parent is nRealmNode))
			{
				nRealmNode node2 = ((nRealmNode) parent).findRealm(name);
				if (node2 != null)
					return node2;
			}
			return null;
		}
		
		/// <summary>
		/// First load of the child realms, done while holding the static registry lock. The rules
		/// match addRealmNodes, except that no observers are notified here.
		/// </summary>
		private void  loadRealms()
		{
			ArrayList realmList = mySession.getRealmStats();
			if (realmList == null)
				return ;
			myNoOfRealms = realmList.Count;
			// synchronized realm list
			lock (myRealmLists)
			{
				for (int i = 0; i < realmList.Count; i++)
				{
					com.lanritro.nirvana.nbase.nSecureRealm realmi = (com.lanritro.nirvana.nbase.nSecureRealm) realmList[i];
					if (!realmi.Name.Equals(Name))
					{
						bool control = !isMemberOfRealmList(realmi.Name);
						
						if (control)
						{
							shuffleConnectionList(realmi);
							bool mountP = realmi.getMountPoint() != null && !realmi.getMountPoint().Equals("/");
							
							if (mountP)
							{
								new nPkgThreadUpdate(this, realmi);
							}
							else
							{
								nRealmNode node = nNodeUtilities.findRealmNode(realmi.Name);
								if (node == null)
								{
									bool realmsString = myRealmString.find(realmi.Name) == null;
									if (realmsString)
									{
										myRealmString.Add(realmi.Name, realmi);
										new nPkgThreadUpdate(this, realmi);
									}
								}
								else
								{
									myRealmNodes.Add(node.Name, node);
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The port is the text after the second colon of the session's remote id; "nsp:host:9000"
		/// gives 9000. The realm's connection entry on that port is moved to the front of its list.
		/// Parse failures leave the list unchanged.
		/// </summary>
		private void  shuffleConnectionList(com.lanritro.nirvana.nbase.nSecureRealm realm)
		{
			string remoteId = mySession.getRemoteId();
			if (remoteId != null)
			{
				try
				{
					int sep = remoteId.IndexOf(":");
					sep = remoteId.IndexOf(":", sep + 1);
					int port = System.Convert.ToInt32(remoteId.Substring(sep + 1));
					System.Collections.Generic.List<com.lanritro.foundation.drivers.fConnectionDetails> connectionList = realm.getConnections();
					for (int i = 0; i < connectionList.Count; i++)
					{
						com.lanritro.foundation.drivers.fConnectionDetails con = connectionList[i];
						if (con.getPort() == port && i != 0)
						{
							connectionList.RemoveAt(i);
							connectionList.Insert(0, con);
							break;
						}
					}
				}
				catch (System.Exception e)
				{
				}
			}
		}
		
		/// <summary>
		/// The namespace is always marked complete, even when loading fails part way. Waiters are
		/// released and see whatever was loaded.
		/// </summary>
		private void  createNameSpace()
		{
			try
			{
				loadChannels();
				loadDataGroups(); // needs to be before loadRealms
				loadRealms();
			}
			catch (System.Exception e)
			{
				fLogger.log.report(fLog.WARN, e);
			}
			_isNamespaceComplete = true;
		}
		
		private bool isMemberOfRealmList(string name)
		{
			return !(myRealmNodes.find(name) == null);
		}
		
		private bool isMemberOfLinkNodeList(string name)
		{
			return !(myLinkNodes.find(name) == null);
		}
		
		/// <summary>
		/// Depth-first search from the given container. The first realm or link node with a
		/// matching name is removed from its own parent and the search stops. Realm nodes are also
		/// removed from both static registries.
		/// </summary>
		private void  removeRealm(string name, nContainer cont)
		{
			IEnumerator nodes = cont.getNodes();
			
			while (nodes.MoveNext())
			{
				nNode n = (nNode) nodes.Current;
				if (n is nRealmNode)
				{
					nRealmNode node2 = (nRealmNode) n;
					if (node2.Name.Equals(name))
					{
						((nContainer) node2.myParent).delNode(node2);
						myRealmLists.Remove(node2.Name);
						myRealmString.Remove(node2.myRealm.getName());
						return ;
					}
				}
				else if (n is nLinkNode)
				{
					nLinkNode node3 = (nLinkNode) n;
					if (node3.Name.Equals(name))
					{
						((nContainer) node3.myParent).delNode(node3);
						return ;
					}
				}
				else if (n is nContainer)
				{
					removeRealm(name, (nContainer) n);
				}
			}
		}
		
		/// <summary>
		/// A mount point longer than one character replaces the realm name. Mount point "/eu" gives
		/// "/eu", while "/" keeps the realm name. When the realm object is not loaded yet, the node
		/// name is used.
		/// </summary>
		internal virtual System.String getInternalName()
		{
			System.String realmName = myName;
			if (myRealm != null)
			{
				realmName = myRealm.getName();
				if (myRealm.getMountPoint() != null && myRealm.getMountPoint().Length > 1)
				{
					realmName = myRealm.getMountPoint();
				}
			}
			return realmName;
		}
		
		
		/// <summary> Provides access to the realms datagroups. It returns the nDataGroupsContainer object
		/// from which you can access all the storage groups in this realm.
		/// </summary>
		/// <returns> Returns the root Datagroup node as an nDataGroupsContainer object.
		/// </returns>
		public nDataGroupsContainer getDataGroups()
		{
			return this.myDataGroupsContainer;
		}
		
		public void  onMessage(nConsumeEvent evt)
		{
		}
		
		
		/// <summary> Returns the security group manager associated to this realm
		/// </summary>
		public virtual nSecurityGroupManager getSecurityGroupManager()
		{
			// Created on demand when the constructor used did not create one.
			if (securityGroupManager == null)
			{
				securityGroupManager = new nSecurityGroupManager(this);
			}
			return securityGroupManager;
		}
		
		
		
		/// <summary> Removes the references to the groups locally as the global changes are broadcast as soon as the config the is applied
		/// </summary>
		/// <param name="groupNames">The names of the groups to remove references to
		/// </param>
		protected internal virtual void  removeLocalGroupReferences(System.String[] groupNames)
		{
			// Each group is removed with an entry built from its name and an empty 15-bit right
			// set. Failures on a single leaf or on the realm are ignored, so the remaining nodes
			// are still processed.
			for (int i = 0; i < groupNames.Length; i++)
			{
				nACLEntry theEntry = new nACLEntry(new nSecurityGroup(groupNames[i]), new BitArray(15));
				
				//Remove from all leaf nodes and realm
				for (int j = 0; j < myLeafNodeIndex.Count; j++)
				{
					try
					{
						KeyValuePair<long, object> kvp = myLeafNodeIndex.ElementAt(j);
						nACL leafACL = ((nPkgLeafNodeIndex)kvp.Value).myNode.getACLs();
						lock (leafACL)
						{
							leafACL.remove(theEntry);
							leafACL.sendToObservers(theEntry);
						}
					}
					catch (System.Exception e)
					{
					}
				}
				
				
				try
				{
					lock (myACLs)
					{
						myACLs.remove(theEntry);
						myACLs.notifyObservers(theEntry);
					}
				}
				catch (System.Exception e)
				{
				}
			}
		}
		
		/// <summary> Registers this realm as a cluster realm to the server realm - This creates a proper cluster explicitly
		/// between two or more realm objects.
		/// </summary>
		/// <param name="remoteRealm">The remote realm definition
		/// </param>
		/// <param name="session">An open admin session connected to the remote realm
		/// </param>
		/// <param name="name">The target realm name
		/// </param>
		/// <param name="localClusterName">The name of the cluster the local realm is in. Can be null.
		/// </param>
		protected internal void  addClusterRealm(com.lanritro.nirvana.client.nRealm remoteRealm, com.lanritro.nirvana.nAdmin.nAdminSession session, System.String name, System.String localClusterName)
		{
			mySession.addRemoteClusterNode(remoteRealm, session, name, localClusterName);
		}
		
		/// <summary> Returns the remote interest manager associated to this realm
		/// </summary>
		public nRemoteInterestManager getRemoteInterestManager()
		{
			return myRemoteInterestManager;
		}
		
		
		/// <summary> Returns the zone manager associated to this realm
		/// </summary>
		public virtual nZoneManager getZoneManager()
		{
			return myZoneManager;
		}
	}
}
