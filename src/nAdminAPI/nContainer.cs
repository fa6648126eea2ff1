using System;
using System.Collections;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using com.lanritro.foundation.collections;
using com.lanritro.foundation.fbase;
using com.lanritro.nirvana.nbase;
using com.lanritro.nirvana.client;

namespace com.lanritro.nirvana.nAdminAPI
{
	public class nContainer : nNode, nPkgCloseListener
	{
		internal com.lanritro.foundation.collections.fSortedList<string, object> myNodes = null;
			
		/// <summary>
		/// Indicates a realm has been closed
		/// </summary>
		/// <param name="node">The node that has been closed</param>
		public virtual void closed(nRealmNode node)
		{	
			if(myParent!=null && node.Equals(myParent))
			{	
				myParent=null;
			}
		}
	
		/// <summary>
		/// Gets an enumeration of the nodes in this container
		/// </summary>
		/// <returns>An enumeration of nodes</returns>
		public virtual IEnumerator getNodes()
		{
			System.Collections.IList list = myNodes.Values.ToList();
			return list.GetEnumerator();
		}

		/// <summary>
		/// Gets the size of the nodes in this container
		/// </summary>
		/// <returns>The size</returns>
		public virtual int getSize()
		{
			return myNodes.Count;
		}

		/// <summary>
		/// Gets the total number of nodes for this container including children
		/// </summary>
		/// <returns>The size of the nodes</returns>
		public virtual int getTotalNodes()
		{
			int intCount=myNodes.Count;

			for(int i=0;i<myNodes.Count;i++)
			{
				if(myNodes.Values[i] is nContainer)
				{
					intCount+=((nContainer)myNodes.Values[i]).getTotalNodes();
				}
			}
			return intCount;
		}
		
		/// <summary>
		/// Attempts to find the named node. The name can be either a leaf node, ie an event channel / a
		/// queue etc or a container.
		/// </summary>
		/// <param name="name">The name to find, this can be either of the form "1stlevel/2ndlevel" etc or 
		///             just "2ndlevel"</param>
		/// <returns>The name found or null if it was not</returns>
		public virtual nNode findNode(string name)
		{
			if(name==null)
			{
				throw new nAdminIllegalArgumentException("Argument is null");
			}
			if(name.IndexOf("/")==0)
			{
				name=name.Substring(1,name.Length-1);
			}
			int idx = name.IndexOf("/");
			if(idx !=-1)
			{
				string str = name.Substring(0,idx);
				// The remainder keeps its leading slash, e.g. "a/b/c" gives str "a" and name
				// "/b/c"; the callee strips that slash again.
				name=name.Substring(idx);				
				
				// Lookup the service
				nNode node = (nNode) myNodes.find( str );

				// If it is null then look for a realm mounted there
				if(node==null)
				{
					// A path segment with no child of that name may still be a realm mounted here,
					// and the rest of the path is then resolved inside that realm.
					if(hasRealmAt(str))
					{
						return getRealmAt(str).findNode(name);
					}
					return null;
				}

				// Check its a Service
				if(node is nContainer)
				{
					nContainer service = (nContainer) node;
					return service.findNode( name );
				}
				// A leaf found part way down a path is returned as is and the rest of the path is
				// ignored, so "q/x" yields the leaf "q".
				return node;					
			}

			return (nNode) myNodes.find(name);				
		}

		/// <summary>
		/// Checks to see if this container has a realm at the given name
		/// </summary>
		/// <param name="name">The name of the realm to check</param>
		/// <returns>The result of the test</returns>
		public virtual bool hasRealmAt(string name)
		{
			if(name==null)
			{
				throw new nAdminIllegalArgumentException("Argument is null");
			}
			if(name.IndexOf("/")==0)
			{
				name=name.Substring(1,name.Length-1);
			}
			IEnumerator enumer = myNodes.Values.GetEnumerator();
			while(enumer.MoveNext())
			{
				nNode node=(nNode)enumer.Current;
				if(node is nRealmNode)
				{
					string mPnt = ((nRealmNode)node).getRealm().getMountPoint();
					if(mPnt.StartsWith("/"))
					{
						mPnt=mPnt.Substring(1);
					}
					if(mPnt.Equals(name))
					{
						return true;
					}
					// A mount point may be stored relative to this container's name, e.g. mount
					// point "parent/r" matches name "r" when myName is "parent".
					if(mPnt.Equals(myName+"/"+name))
					{//Ok this might be a link(which doesnt have a full path....)
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the realm mounted at the specified point
		/// </summary>
		/// <param name="name">The name to look for</param>
		/// <returns>The realm node or null if it was not found</returns>
		public virtual nRealmNode getRealmAt(string name)
		{
			// hasRealmAt rejects null, so by here name is non-null; the loop below repeats the
			// same matching rules and must be kept in step with them.
			if(!hasRealmAt(name))
			{
				return null;
			}
			if(name.IndexOf("/")==0)
			{
				name=name.Substring(1,name.Length-1);
			}
			IEnumerator enumer = myNodes.Values.GetEnumerator();
			while(enumer.MoveNext())
			{
				nNode node=(nNode)enumer.Current;
				if(node is nRealmNode)
				{
					string mPnt = ((nRealmNode)node).getRealm().getMountPoint();
					if(mPnt.StartsWith("/"))
					{
						mPnt=mPnt.Substring(1);
					}
					if(mPnt.Equals(name))
					{
						return (nRealmNode)node;
					}
					if(mPnt.Equals(myName+"/"+name))
					{//Ok this might be a link(which doesnt have a full path....)
						return (nRealmNode)node;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the next node in the parent container
		/// </summary>
		/// <returns>The node after this in the parent container or null</returns>
		public nNode getNextSibling()
		{
			return getNextSibling(0);
		}

		/// <summary>
		/// Gets the next node in the parent container
		/// </summary>
		/// <param name="idx">This idx is returned when we search for data group containers as 
		///					we loop through data groups containers because we need to jump the
		///					number of data groups that restricts the admin API from rendering them.</param>
		/// <returns>The node after this in the parent container or null</returns>
		public virtual nNode getNextSibling(int idx	)
		{
			if(myParent==null)
			{
				return null;
			}
			if(myParent is nContainer)
			{
				fSortedList<string,object> sibs = ((nContainer)myParent).myNodes;
				int loc = sibs.IndexOfKey(myName);

				// idx shifts the base position before the increment; with idx of -1 the result is
				// this node's own position, and a missing key (-1) plus idx is not caught by the
				// -1 test unless idx is 0.
				loc+=idx;
				if(loc==-1)
				{
					return null;
				}
				// Moves to the entry after the base position; running past the end gives null
				// instead of wrapping.
				loc++;
				if(loc>=sibs.Count)
				{
					return null;
				}
				return (nNode)sibs.ElementAt(loc).Value ;
			}
			return null;
		}
		
		/// <summary>
		/// Checks to see if this container matches the node passed in
		/// </summary>
		/// <param name="node">The node to search for</param>
		/// <returns>The found node or null</returns>
		public virtual nNode findNode(nNode node)
		{
			if(node==null)
			{
				throw new nAdminIllegalArgumentException("Argument is null");
			}								
			return (nNode) myNodes.find(node.myName);				
		}

		/// <summary>
		/// Checks to see if this container matches the node passed in
		/// </summary>
		/// <param name="node">The node to search for</param>
		/// <param name="searchChildren">True to search the entire tree, otherwise false</param>
		/// <returns>The found node or null</returns>
		public virtual nNode findNode(nNode node, bool searchChildren)
		{
			if(node==null)
			{
				throw new nAdminIllegalArgumentException("Argument is null");
			}			
			if(!searchChildren)
			{
				return findNode(node);
			}
			
			// A direct child with the same name is returned first, before any deeper search.
			nNode rc = (nNode) myNodes.find(node.myName);
			if(rc!=null)return rc;
			
			IEnumerator enumer = myNodes.Values.GetEnumerator();
			while(enumer.MoveNext())
			{
				nNode child=(nNode)enumer.Current;
				if(child.Equals(node))
				{
					return child;
				}
				rc = findNode(node, child);				
				if(rc!=null)
				{//Wont support links... Effectively we won't see beyond the link
					// A match found behind a link is replaced by the link's realm node, so callers
					// never get the link itself.
					if(rc is nLinkNode)
					{
						nLinkNode link = (nLinkNode)rc;
						rc=link.getRealmNode();
					}
					return rc;
				}
			}
			return rc;
		}

		/// <summary>
		/// Adds an acl entry to the current container and all sub containers
		/// </summary>
		/// <param name="entry">The entry</param>
		public virtual void addACLEntry(nACLEntry entry)
		{
			addACLEntry(entry, true, true, true);
		}
		/// <summary>
		/// Adds an acl entry to the current container and all sub containers
		/// </summary>
		/// <param name="entry">The entry</param>
		/// <param name="allChannels">True to apply to all channels otherwise false</param>
		/// <param name="allQueues">True to apply to all queues otherwise false</param>
		/// <param name="allServices">True to apply to all services otherwise false</param>
		public virtual void addACLEntry(nACLEntry entry, bool allChannels, bool allQueues, bool allServices)
		{
			try
			{
				com.lanritro.foundation.security.fAclEntry[] addAclList = new com.lanritro.foundation.security.fAclEntry[] {convertTofAclList(entry)};
				// All ACL requests on a realm take the realm's namespace lock and then wait on it
				// for up to myACLWaitDelay, giving the server reply time to arrive and pulse the
				// lock; if none comes the call still returns after the delay.
				lock (getRealmNode().myNamespaceLock)
				{
					getRealmNode().mySession.addACLs(addAclList, new string[] { getAbsolutePath() }, allChannels, allQueues);
					// Wait releases the lock while it blocks and takes it back before returning.
					Monitor.Wait(getRealmNode().myNamespaceLock, nRealmNode.myACLWaitDelay);
				}
			}
			catch(Exception e)
			{
				// Every failure, including a timeout or a bad argument, surfaces as
				// nBaseAdminException carrying only the inner message.
				throw new nBaseAdminException("Failed to perform the ACL request:"+e.Message);
			}
		}
		/// <summary>
		/// Removes the given entry from the current container and all sub containers
		/// </summary>
		/// <param name="entry">The entry</param>
		public virtual void removeACLEntry(nACLEntry entry)
		{
			removeACLEntry(entry, true, true, true);
		}
		/// <summary>
		/// Removes the given entry from the current container and all sub containers
		/// </summary>
		/// <param name="entry">The entry</param>
		/// <param name="allChannels">True to apply to all channels otherwise false</param>
		/// <param name="allQueues">True to apply to all queues otherwise false</param>
		/// <param name="allServices">True to apply to all services otherwise false</param>
		public virtual void removeACLEntry(nACLEntry entry, bool allChannels, bool allQueues, bool allServices)
		{
			try
			{	
				com.lanritro.foundation.security.fAclEntry[] remAclList = new com.lanritro.foundation.security.fAclEntry[] {convertTofAclList(entry)};
				lock (getRealmNode().myNamespaceLock)
				{
					getRealmNode().mySession.delACLs(remAclList, new string[]{getAbsolutePath()}, allChannels, allQueues);
					Monitor.Wait(getRealmNode().myNamespaceLock, nRealmNode.myACLWaitDelay);
				}
			}
			catch(Exception e)
			{
				throw new nBaseAdminException("Failed to perform the ACL request:"+e.Message);
			}
		}

		/// <summary>
		/// Sets the given entry on the current container and all sub containers
		/// </summary>
		/// <param name="entry">The entry</param>
		public virtual void modACLEntry(nACLEntry entry)
		{
			modACLEntry(entry, true, true, true);
		}
		/// <summary>
		/// Sets the given entry on the current container and all sub containers
		/// </summary>
		/// <param name="entry">The entry</param>
		/// <param name="allChannels">True to apply to all channels otherwise false</param>
		/// <param name="allQueues">True to apply to all queues otherwise false</param>
		/// <param name="allServices">True to apply to all services otherwise false</param>
		public virtual void modACLEntry(nACLEntry entry, bool allChannels, bool allQueues, bool allServices)
		{
			try
			{
				// This goes through addACLs, the same request as addACLEntry.
				com.lanritro.foundation.security.fAclEntry[] addAclList = new com.lanritro.foundation.security.fAclEntry[] {convertTofAclList(entry)};
				lock (getRealmNode().myNamespaceLock)
				{
					getRealmNode().mySession.addACLs(addAclList, new string[]{getAbsolutePath()}, allChannels, allQueues);
					Monitor.Wait(getRealmNode().myNamespaceLock, nRealmNode.myACLWaitDelay);
				}
			}
			catch(Exception e)
			{
				throw new nBaseAdminException("Failed to perform the ACL request:"+e.Message);
			}
		}

		/// <summary>
		/// Sets the given acl on the realm attached to the current node
		/// </summary>
		/// <param name="acl">The entry to add</param>
		public void addACLEntries(nACL acl)
		{
			addACLEntries(acl, null );
		}
		/// <summary>
		/// Sets the given acl on the realm attached to the current node
		/// </summary>
		/// <param name="acl">The entry to add</param>
		/// <param name="nodes">The nodes to ad this ACL to</param>
		public void addACLEntries(nACL acl, nNode[] nodes)
		{
			if(acl==null)
			{
				throw new nAdminIllegalArgumentException("Acl Entry must not be null");
			}
			// An empty ACL is refused before any request is sent.
			if(acl.size()==0)
			{
				throw new nAdminIllegalArgumentException("Acl Entry must have at least 1 entry");
			}			
			string[] names =createNodeList(nodes);
			com.lanritro.foundation.security.fAclEntry[] addAclList = createAclList(acl);
			try
			{
				lock (getRealmNode().myNamespaceLock)
				{
					getRealmNode().mySession.addACLs(addAclList, names);
					Monitor.Wait(getRealmNode().myNamespaceLock, nRealmNode.myACLWaitDelay);
				}
			}			
			catch(Exception e)
			{
				throw new nBaseAdminException("Failed to perform the ACL request:"+e.Message);
			}
		}		
		/// <summary>
		/// Sets the given acl on the realm attached to the current node
		/// </summary>
		/// <param name="acl">The entry to add</param>
		public void modACLEntries(nACL acl)
		{
			modACLEntries(acl, null );
		}
		/// <summary>
		/// Sets the given acl on the realm attached to the current node
		/// </summary>
		/// <param name="acl">The entry to add</param>
		/// <param name="nodes">The nodes to ad this ACL to</param>
		public void modACLEntries(nACL acl, nNode[] nodes)
		{
			if(acl==null)
			{
				throw new nAdminIllegalArgumentException("Acl Entry must not be null");
			}
			if(acl.size()==0)
			{
				throw new nAdminIllegalArgumentException("Acl Entry must have at least 1 entry");
			}			
			string[] names =createNodeList(nodes);
			com.lanritro.foundation.security.fAclEntry[] addAclList = createAclList(acl);
			try
			{
				lock (getRealmNode().myNamespaceLock)
				{
					// Uses addACLs, the same request as addACLEntries.
					getRealmNode().mySession.addACLs(addAclList, names);
					Monitor.Wait(getRealmNode().myNamespaceLock, nRealmNode.myACLWaitDelay);
				}
			}			
			catch(Exception e)
			{
				throw new nBaseAdminException("Failed to perform the ACL request:"+e.Message);
			}
		}		
		/// <summary>
		/// Removes the given acl from the realm attached to the current node
		/// </summary>
		/// <param name="acl">The entry to remove</param>
		public void removeACLEntries(nACL acl)
		{
			removeACLEntries(acl, null );
		}
		/// <summary>
		/// Removes the given acl from the realm attached to the current node
		/// </summary>
		/// <param name="acl">The entry to remove</param>
		/// <param name="nodes">The nodes to remove this ACL from</param>
		public void removeACLEntries(nACL acl, nNode[] nodes)
		{
			if(acl==null)
			{
				throw new nAdminIllegalArgumentException("Acl Entry must not be null");
			}
			if(acl.size()==0)
			{
				throw new nAdminIllegalArgumentException("Acl Entry must have at least 1 entry");
			}			
			string[] names =createNodeList(nodes);
			com.lanritro.foundation.security.fAclEntry[] remAclList = createAclList(acl);
			try
			{
				lock (getRealmNode().myNamespaceLock)
				{
					getRealmNode().mySession.delACLs(remAclList, names);
					Monitor.Wait(getRealmNode().myNamespaceLock, nRealmNode.myACLWaitDelay);
				}
			}			
			catch(Exception e)
			{
				throw new nBaseAdminException("Failed to perform the ACL request:"+e.Message);
			}
		}
		
		/// <summary>
		/// Sets the ACL for This container and its children
		/// </summary>
		/// <param name="acl">The ACL to set</param>
		public virtual void setACL(nACL acl)
		{
			setACL(acl, true, true, true);
		}
		/// <summary>
		/// Sets the ACL for This container and its children
		/// </summary>
		/// <param name="acl">The acl</param>
		/// <param name="allChannels">True to apply to all channels otherwise false</param>
		/// <param name="allQueues">True to apply to all queues otherwise false</param>
		/// <param name="allServices">True to apply to all services otherwise false</param>
		public virtual void setACL(nACL acl, bool allChannels, bool allQueues, bool allServices)
		{
			try
			{
				lock (getRealmNode().myNamespaceLock)
				{
					com.lanritro.foundation.security.fAclList entry = new com.lanritro.foundation.security.fAclList();
					convertTofAclList(acl, entry);
					// The container path is sent relative to its realm, unlike the add and remove
					// calls, which send absolute paths.
					getRealmNode().mySession.setContainerACL(entry, getRelativePath(getRealmNode()), allChannels, allQueues, allServices);				
					Monitor.Wait(getRealmNode().myNamespaceLock, nRealmNode.myACLWaitDelay);		
				}
			}
			catch(Exception e)
			{
				throw new nBaseAdminException("Failed to perform the ACL request:"+e.Message);
			}
		}
		
		/// <summary>
		/// Depth-first search from one node: first its own subtree, then the siblings that follow
		/// it in its parent.
		/// </summary>
		private nNode findNode(nNode find, nNode from)
		{			
			if(from.Equals(find))
			{
				return from;
			}
			else if(from is nContainer)
			{
				int idx;
				for(idx=0;idx<((nContainer)from).myNodes.Count;idx++)
				{
					nNode child=(nNode)((nContainer)from).myNodes.Values[idx];
					nNode rc=findNode(find, child);
					if(rc!=null)
					{
						return rc;
					}
				}
				nNode sibling = ((nContainer)from).getNextSibling();
				// For leaf and data stream siblings the walk advances by offset from 'from' and
				// not from the sibling, with dgidx rising by one each time so later leaf siblings
				// are reached: the first leaf sibling follows 'from', the next is one further on.
				int dgidx=1;
				while(sibling!=null)
				{
					nNode rc=findNode(find, sibling);
					if(rc!=null)
					{
						return rc;
					}
					if(sibling is nDataStreamNode ||sibling  is nLeafNode)
					{
						sibling = ((nContainer)from).getNextSibling(dgidx);
						dgidx++;
					}
					else
					{
						sibling = ((nContainer)sibling).getNextSibling();
					}
				}
			}
			return null;
		}
	
		internal nContainer() : base()
		{												
			myNodes= new com.lanritro.foundation.collections.fSortedList<string,object>();
		}

		internal nContainer(string name, nNode parent): base(name, parent)
		{			 					
			myNodes= new com.lanritro.foundation.collections.fSortedList<string,object>();
		}
		
		internal virtual void handleDisconnect()
		{
			for(int i=0;i<myNodes.Count;i++)
			{
				object node=myNodes.Values[i];
				if(node is nLeafNode)
				{
					((nLeafNode)node).disconnected();
				}
				else if(!(node is nRealmNode))
				{
					if(node is nContainer)
					{
						((nContainer)node).handleDisconnect();
					}
				}
			}
		}
		
		internal virtual void handleReconnect()
		{
			for(int i=0;i<myNodes.Count;i++)
			{
				object node=myNodes.ElementAt(i).Value;
				if(node is nLeafNode)
				{
					((nLeafNode)node).reconnected();
				}
				else if(!(node is nRealmNode))
				{
					if(node is nContainer)
					{
						((nContainer)node).handleReconnect();
					}
				}
			}
		}

		internal virtual void addNode(nNode node)
		{
			try
			{
				lock(myNodes)
				{
					// Adding a name that already exists is ignored silently; nNodeException is
					// raised only if Add itself throws a duplicate error.
					if(myNodes.find(node.Name)==null)				
					{
						myNodes.Add(node.Name,node);
					}
				}
			}
			catch(Exception e)
			{				
				// Duplicate failures are recognised by message text, so a changed message in the
				// collection would turn them into the generic exception.
				if (e.Message.Equals("An entry with the same key already exists.") ||
					e.Message.Equals("Duplicates not allowed"))
				{
					throw new nNodeException(node.Name);
				}
				throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+node.Name);
			}				
		}
		
		internal virtual void delNode(nNode node)
		{
			try
			{
				lock(myNodes)
				{
					if(node!=null)
					{
						myNodes.Remove(node.Name);
					}
				}
				setChanged(); 
				try
				{
					notifyObservers(node);
				}catch(Exception e)
				{
					fLogger.log.report(fLog.WARN, e);
				}
				// A container left empty removes itself from its parent, which can cascade up the
				// tree; cluster nodes do not start that cascade, and data groups stay while empty.
				if(myNodes.Count==0 && !(node is nClusterNode) && !(this is nDataGroupNode || this is nDataGroupsContainer))
				{//Non cluster nodes can remove themselves from their parents...
					if(myParent!=null)
						((nContainer)myParent).delNode(this);
				}
			}
			catch(Exception e)
			{				
				if (e.Message.Equals("An entry with the same key already exists.") ||
					e.Message.Equals("Duplicates not allowed"))
				{
					throw new nNodeException(node.Name);
				}
				throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+node.Name);
			}				
		}

		/// <summary>
		/// Builds the intermediate containers for a slash-separated path and adds a leaf at its
		/// last segment, e.g. "a/b/q" creates containers "a" and "b" and leaf "q".
		/// </summary>
		internal virtual nNode parseName(string name, nSecureChannel nsl)
		{
			if(name.IndexOf("/")==0)
			{
				name=name.Substring(1,name.Length-1);
			}
			
			int idx = name.IndexOf("/");
			if(idx !=-1)
			{
				string str = name.Substring(0,idx);
				name=name.Substring(idx);
				// The first lookup is outside the lock; the locked find below catches a container
				// added by another thread in between.
				nContainer cnt = (nContainer)myNodes.find(str);
				if(cnt==null)
				{
					cnt = new nContainer(str, this);
					lock(myNodes)
					{
						if(myNodes.find(cnt.Name)==null)				
						{
							try
							{
								myNodes.Add(cnt.Name,cnt);
							}
							catch(Exception e)
							{				
								if (e.Message.Equals("An entry with the same key already exists.") ||
									e.Message.Equals("Duplicates not allowed"))
								{
									throw new nNodeException(str);
								}
								throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+str);
							}				
						}
						else
						{
							// A same-named entry appeared between the unlocked find and the lock;
							// the new container is kept under a marked name so both stay visible,
							// and the recursion then continues into this new one.
							cnt.myName=cnt.myName+"[namespace error]";
							try
							{
								myNodes.Add(cnt.Name,cnt);
							}
							catch(Exception e)
							{				
								if (e.Message.Equals("An entry with the same key already exists.") ||
									e.Message.Equals("Duplicates not allowed"))
								{
									throw new nNodeException(str);
								}
								throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+str);
							}				
						}						
					}
					setChanged(); 
					try
					{
						notifyObservers(cnt);
					}catch(Exception e)
					{
						fLogger.log.report(fLog.WARN, e);
					}
				}
				return cnt.parseName(name, nsl);				
			}
			nLeafNode leaf = new nLeafNode(name, nsl, this);
			lock(myNodes)
			{
				if(myNodes.find(leaf.Name)==null)				
				{
					try
					{
						myNodes.Add(leaf.Name,leaf);
					}
					catch(Exception e)
					{				
						if (e.Message.Equals("An entry with the same key already exists.") ||
							e.Message.Equals("Duplicates not allowed"))
						{
							throw new nNodeException(leaf.Name);
						}
						throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+leaf.Name);
					}				
				}
				else
				{
					leaf.myName=leaf.myName+"[namespace error]";
					try
					{
						myNodes.Add(leaf.Name,leaf);
					}
					catch(Exception e)
					{				
						if (e.Message.Equals("An entry with the same key already exists.") ||
							e.Message.Equals("Duplicates not allowed"))
						{
							throw new nNodeException(leaf.Name);
						}
						throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+leaf.Name);
					}				
				}
			}
			setChanged(); 
			try
			{
				notifyObservers(leaf);
			}catch(Exception e)
			{
				fLogger.log.report(fLog.WARN, e);
			}
			return leaf;
		}

		internal virtual nNode parseName(string name, nLeafNode node)
		{
			if(name.IndexOf("/")==0)
			{
				name=name.Substring(1,name.Length-1);
			}
			
			int idx = name.IndexOf("/");
			if(idx !=-1)
			{
				string str = name.Substring(0,idx);
				name=name.Substring(idx);
				nContainer cnt = (nContainer)myNodes.find(str);
				if(cnt==null)
				{
					cnt = new nContainer(str, this);
					lock(myNodes)
					{
						if(myNodes.find(cnt.Name)==null)				
						{
							try
							{
								myNodes.Add(cnt.Name,cnt);
							}
							catch(Exception e)
							{				
								if (e.Message.Equals("An entry with the same key already exists.") ||
									e.Message.Equals("Duplicates not allowed"))
								{
									throw new nNodeException(str);
								}
								throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+str);
							}				
						}
						else
						{
							cnt.myName=cnt.myName+"[namespace error]";
							try
							{
								myNodes.Add(cnt.Name,cnt);
							}
							catch(Exception e)
							{				
								if (e.Message.Equals("An entry with the same key already exists.") ||
									e.Message.Equals("Duplicates not allowed"))
								{
									throw new nNodeException(str);
								}
								throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+str);
							}				
						}						
					}
					setChanged(); 
					try
					{
						notifyObservers(cnt);
					}catch(Exception e)
					{
						fLogger.log.report(fLog.WARN, e);
					}
				}
				return cnt.parseName(name,node);				
			}
			lock(myNodes)
			{
				if(myNodes.find(node.Name)==null)				
				{
					try
					{
						myNodes.Add(node.Name,node);
					}
					catch(Exception e)
					{				
						if (e.Message.Equals("An entry with the same key already exists.") ||
							e.Message.Equals("Duplicates not allowed"))
						{
							throw new nNodeException(node.Name);
						}
						throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+node.Name);
					}				
				}
				else
				{
					node.myName=node.myName+"[namespace error]";
					try
					{
						myNodes.Add(node.Name,node);
					}
					catch(Exception e)
					{				
						if (e.Message.Equals("An entry with the same key already exists.") ||
							e.Message.Equals("Duplicates not allowed"))
						{
							throw new nNodeException(node.Name);
						}
						throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+node.Name);
					}				
				}
			}
			setChanged(); 
			try
			{
				notifyObservers(node);
			}catch(Exception e)
			{
				fLogger.log.report(fLog.WARN, e);
			}
			return node;
		}
		
		/// <summary>
		/// Same walk as parseName, but no node is added: deeper segments are validated the same way.
		/// </summary>
		internal virtual nNode validateName(string name, nSecureChannel nsl)
		{
			if(name.IndexOf("/")==0)
			{
				name=name.Substring(1,name.Length-1);
			}
			int idx = name.IndexOf("/");
			if(idx !=-1)
			{
				string str = name.Substring(0,idx);
				name=name.Substring(idx);
				nContainer cnt = (nContainer) myNodes.find(str);
				if(cnt==null)
				{
					cnt = new nContainer(str, this);
				}
				return cnt.validateName(name, nsl);				
			}
			return new nLeafNode(name, nsl, this);
		}

		/// <summary>
		/// Synchronized on this instance and also locked on myNodes.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		internal nNode parseName(nDataGroup anode)
		{
			nDataGroupNode node=null;
			lock(myNodes)
			{
				if(myNodes.find(anode.Name)==null)
				{
					try
					{
						// Children of the data groups container hang from it directly; any other
						// container is assumed to be a data group node and cast to one.
						if(this is nDataGroupsContainer)
						{
								node = new nDataGroupNode(anode,(nDataGroupsContainer)this);
								myNodes.Add(node.Name, node);
						}
						else
						{
							node = new nDataGroupNode(anode,(nDataGroupNode)this);
							myNodes.Add(node.Name, node);
						}
					}
					catch(Exception e){
						if (e.Message.ToLower().Equals("elements not in order") || 
							e.Message.ToLower().Equals("duplicates not allowed"))
						{
							throw new nNodeException(node.Name);
						}
						throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+node.Name);
					}
				}
				else
				{
					if(this is nDataGroupsContainer)
					{
						node = new nDataGroupNode(anode,(nDataGroupsContainer)this);
						try
						{
							// A nested or read-only group with a name that already exists is not
							// added again, but it is still returned and announced.
							if (!anode.isNested()  && !anode.isReadOnly())
							{
								myNodes.Add(node.Name+"[namespace error]", node);
							}
						}
						catch(Exception e)
						{
							if (e.Message.ToLower().Equals("elements not in order") || 
								e.Message.ToLower().Equals("duplicates not allowed"))
							{
								throw new nNodeException(node.Name);
							}						
							throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+node.Name);
						}	
					}
					else
					{
						node = new nDataGroupNode(anode,(nDataGroupNode)this);
						try
						{
							myNodes.Add(node.Name+"[namespace error]", node);
						}
						catch(Exception e)
						{
							if (e.Message.ToLower().Equals("elements not in order") || 
								e.Message.ToLower().Equals("duplicates not allowed"))
							{
								throw new nNodeException(node.Name);
							}						
							throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+node.Name);

						}
					}
					
					// The node is kept under its name with the marker, which its own name then
					// carries too, so it sits beside the node that holds the plain name.
					node.myName=node.myName+"[namespace error]";
				}
			}
			setChanged();
			try
			{
				notifyObservers(node);
			}catch(Exception e)
			{
				fLogger.log.report(fLog.WARN, e);
			}		
			return node;
		}		
	
		protected nNode parseName(nDataGroup[] groups)
		{
			nDataGroupsContainer node=null;
			lock(myNodes)
			{
				// Only one "Data Groups" container is expected here; a second one is added under a
				// marked name, and the cast assumes this is a realm node.
				if(myNodes.find("Data Groups")==null)
				{
					try
					{
						node = new nDataGroupsContainer(groups, (nRealmNode)this);
						myNodes.Add(node.Name, node);
					}
					catch(Exception e)
					{
						if (e.Message.ToLower().Equals("elements not in order") || e.Message.ToLower().Equals("duplicates not allowed"))
						{
							throw new nNodeException(node.Name);
						}
						throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+node.Name);
					}
				}
				else
				{
					node = new nDataGroupsContainer(groups, (nRealmNode)this);
					node.myName=node.myName+"[namespace error]";
					try
					{
						myNodes.Add(node.Name, node);
					}
					catch(Exception e)
					{
						if (e.Message.ToLower().Equals("elements not in order") || e.Message.ToLower().Equals("duplicates not allowed"))
						{
							throw new nNodeException(node.Name);
						}
						throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+node.Name);
					}
				}
			}
			setChanged();
			try
			{
				notifyObservers(node);
			}catch(Exception e)
			{
				fLogger.log.report(fLog.WARN, e);
			}		
			return node;
		}		

		internal virtual nNode parseName(string name, nContainer realm)
		{
			if(name.IndexOf("/")==0)
			{
				name=name.Substring(1,name.Length-1);
			}
			
			int idx = name.IndexOf("/");
			if(idx !=-1)
			{
				string str = name.Substring(0,idx);
				name=name.Substring(idx);
				nContainer cnt = null;
				lock(myNodes)
				{
					cnt = (nContainer)myNodes.find(str);			
					if(cnt==null)
					{
						// The new container takes the realm's old parent and becomes the realm's
						// parent, so each path segment is spliced in between the realm and
						// whatever it hung from before.
						cnt = new nContainer(str, realm.myParent);
						realm.myParent=cnt;
						try
						{
							myNodes.Add(cnt.Name,cnt);
						}
						catch(Exception e)
						{				
							if (e.Message.Equals("An entry with the same key already exists.") ||
								e.Message.Equals("Duplicates not allowed"))
							{
								throw new nNodeException(str);
							}
							throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+str);
						}				
					}
				}
				if(cnt!=null)
				{
					setChanged();
					try
					{
						notifyObservers(cnt);
					}catch(Exception e)
					{
						fLogger.log.report(fLog.WARN, e);
					}
				}
				return cnt.parseName(name, realm);				
			}
			// The realm is renamed to the last path segment before insertion, so it is keyed in
			// this container by that segment and not by its full mount point.
			realm.myName=name;
			try
			{
				if(myNodes.find(realm.Name)==null)
				{
					myNodes.Add(realm.Name, realm);
				}
				else
				{
					// An existing entry under the same name wins: the realm is returned without
					// being added and no observers are notified.
					return realm;
				}
			}
			catch(Exception e)
			{
				if (e.Message.Equals("An entry with the same key already exists.") ||
					e.Message.Equals("Duplicates not allowed"))
				{
					throw new nNodeException(name);
				}
				throw new nBaseAdminException("Unknown exception thrown constructing the realm: "+name);
			}				
			setChanged(); 
			try
			{
				notifyObservers(realm);
			}catch(Exception e)
			{
				fLogger.log.report(fLog.WARN, e);
			}
			return realm;
		}

		internal override void dump(int cnt)
		{
			for (int i = 0; i < cnt; i++)
			{
				Console.Write(" ");
			}
			Console.WriteLine("  nContainer:Name - "+Name+":"+myNodes.Count);
			
			for(int i=0;i<myNodes.Count;i++)
			{
				((nNode)myNodes.Values[i]).dump(cnt+2);
			}
		}
	
		/// <summary>
		/// Returns this node if it is a realm, else the nearest realm above it, or null when none
		/// is found.
		/// </summary>
		public nRealmNode getRealmNode()
		{	
			nNode temp = getParent();
			nRealmNode realm = null;
			if(this is nRealmNode)
			{
				return (nRealmNode) this;
			}
			while(temp!=null && realm==null)
			{
			
				if(temp is nRealmNode)
				{
					realm=(nRealmNode)temp;
				}
				temp=temp.myParent;
			}
			return realm;		
		}
		
		
		private com.lanritro.foundation.security.fAclEntry[] createAclList(nACL acl)
		{
			com.lanritro.foundation.security.fAclEntry[] acList= new com.lanritro.foundation.security.fAclEntry[acl.size()];
			for(int i=0;i<acList.Length;i++)
			{
				acList[i] = convertTofAclList(acl.get(i));
			}
			return acList;	
		}

		private string[] createNodeList(nNode[] nodes)
		{
			// A null or empty list means the request applies to this container alone.
			if(nodes==null || nodes.Length==0)
			{	
				nodes = new nNode[1]; 
				nodes[0]=this ; 
			}
			string[] retval = new string[nodes.Length];
			for(int i=0;i<nodes.Length;i++)
			{	
				if(!(nodes[i] is nLeafNode || nodes[i] is nContainer))
				{
					throw new nAdminIllegalArgumentException("Can not apply group acl entry on "+nodes[i].GetType().ToString());
				}	
				if(nodes[i] is nRealmNode)
				{
					// A realm is addressed as the root "/", containers get a trailing slash,
					// leaves their plain path, e.g. container "/a/b" gives "/a/b/".
					retval[i] = "/";
				}
				else if(nodes[i] is nContainer)
				{
					retval[i] = nodes[i].getAbsolutePath()+"/";
				}
				else if(nodes[i] is nLeafNode)
				{
					retval[i] = nodes[i].getAbsolutePath();
				}
			}
			return retval;
		}
	}
}
