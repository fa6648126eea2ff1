/*
 * Mirrors server-side data group events into the admin tree of nDataGroupNode objects.
 * myDataGroups maps each group ID to its node and is where every callback starts its lookup;
 * top-level nodes live in the container given by setContainer, which has to be set before groups
 * are created, moved or deleted. Each change callback runs under this instance's monitor and, for
 * group changes, then under the group's own lock, so the lock order is instance first, then group.
 * Failures in the callbacks, including lookups of unknown IDs, are caught and only their stack
 * trace is logged at level 2.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using com.lanritro.foundation.collections;
using com.lanritro.foundation.fbase;
using nDataGroup = com.lanritro.nirvana.client.nDataGroup;
using nDataGroupListener = com.lanritro.nirvana.client.nDataGroupListener;
using nDataStream = com.lanritro.nirvana.client.nDataStream;
namespace com.lanritro.nirvana.nAdminAPI
{
	
	
	sealed class nPkgDataGroupListener:nDataGroupListener
	{
        private nDataGroupsContainer myContainer;
        /// <summary>
        /// Group ID to tree node; entries come from addDataGroup and createdGroup and are removed
        /// only by deletedGroup.
        /// </summary>
        private fSortedList<Int64, nDataGroupNode> myDataGroups = new fSortedList<Int64, nDataGroupNode>();
        
        public nPkgDataGroupListener()
		{
		}
		
		public void  setContainer(nDataGroupsContainer cont)
		{
			myContainer = cont;
		}
		public nDataGroupNode getDataGroup(long id)
		{
			return myDataGroups.find(id);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void  addDataGroup(nDataGroupNode node)
		{
			// Every node built for a group registers itself; one built again where the group now
			// stands in the tree takes the place of the old one, so later changes reach it.
			myDataGroups[node.getDataGroup().getID()] = node;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void  addedStream(nDataGroup group, nDataStream stream, int count)
		{
			try
			{
				nDataGroupNode node = myDataGroups.find(group.getID());
				// The stream node is attached under the group's node before that node's own
				// listeners hear of it, so they find it already in the tree.
				node.addNode(new nDataStreamNode(stream, node));
                for (int i = 0; i < node.myListeners.Count; i++)
                {
                    node.myListeners[i].addedStream(group, stream, count);
                }
			}
			catch (Exception e)
			{
                if (fLogger.canLog(2))
                {
                    fLogger.println(2, e.StackTrace);
                }
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void  deletedStream(nDataGroup group, nDataStream stream, int count, bool serverRemoved)
		{
			try
			{
				nDataGroupNode node = myDataGroups.find(group.getID());
				// The stream's node is found by name under the group node and removed before the
				// node's listeners are told.
				nDataStreamNode streamNode = (nDataStreamNode) node.findNode(stream.Name);
				node.delNode(streamNode);
                for (int i = 0; i < node.myListeners.Count; i++)
                {
                    node.myListeners[i].deletedStream(group, stream, count, serverRemoved);
                }
			}
			catch (Exception e)
			{
                if (fLogger.canLog(2))
                {
                    fLogger.println(2, e.StackTrace);
                }
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void  createdGroup(nDataGroup group)
		{
			try
			{
				nDataGroupNode node;
                lock (group)
                {
                    node = myDataGroups.find(group.getID());
                    if (node == null)
                    {
                        
                        node = (nDataGroupNode)myContainer.parseName(group);
                        // Add runs only when no entry exists under the ID after parseName, so an
                        // entry already there is kept rather than added twice.
                        if (!myDataGroups.ContainsKey(group.getID()))
                        {
                            myDataGroups.Add(group.getID(), node);
                        }
                    }
                }
			}
			catch (Exception e)
			{
                if (fLogger.canLog(2))
                {
                    fLogger.println(2, e.StackTrace);
                }
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void  addedGroup(nDataGroup to, nDataGroup group, int count)
		{
			try
			{
				nDataGroupNode node;
                lock (group)
                {
                    node = myDataGroups.find(group.getID());
                    
                    // A group added to a different parent leaves the top level: its node is
                    // removed from the container and, unless the parent's node already has a child
                    // with that name, rebuilt under the parent's node.
                    if (!to.Name.Equals(group.Name))
                    {
                        
                        myContainer.delNode(node);
                        nDataGroupNode node2 = myDataGroups.find(to.getID());
                        if (node2.findNode(node.Name) == null)
                        {
                            node = (nDataGroupNode)node2.parseName(group);
                        }
                    }
                }
			}
			catch (Exception e)
			{
                if (fLogger.canLog(2))
                {
                    fLogger.println(2, e.StackTrace);
                }
			}
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public void  removedGroup(nDataGroup from, nDataGroup group, int count)
		{
            // Removal from one parent shares doRemove with deletedGroup.
            doRemove(from, group);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void  deletedGroup(nDataGroup group)
		{
			try
			{
				nDataGroupNode node;
                lock (group)
                {
                    node = myDataGroups.find(group.getID());
                    if (node != null)
                    {
                        // Every subgroup is unlinked from this group; getNodes walks a copy of the
                        // children, so the removals do not disturb it.
                        System.Collections.IEnumerator it = node.getNodes();
                        while (it.MoveNext())
                        {
                            Object child = it.Current;
                            if (child is nDataGroupNode)
                            {
                                doRemove(group, ((nDataGroupNode)child).getDataGroup());
                            }
                        }
                        // Remove this group from all groups it is a subgroup of
                        nDataGroup[] list = group.getGroupsContaining();
                        foreach (nDataGroup dg in list)
                        {
                            nDataGroupNode tmp = myDataGroups[dg.getID()];
                            tmp.delNode(node);
                        }
                        // Finally remove this group from the tree
                        node = (nDataGroupNode)this.myContainer.findNode(node);
                        if (node != null)
                        {
                            myContainer.delNode(node);
                        }
                        // The map entry goes last, after the tree no longer holds the node.
                        myDataGroups.Remove(group.getID());
                    }
                }
			}
			catch (Exception e)
			{
                if (fLogger.canLog(2))
                {
                    fLogger.println(2, e.StackTrace);
                }
			}
		}

        /**
         * Remove a group from the tree.
         */
        private void doRemove(nDataGroup from, nDataGroup group)
        {
            // Runs within the caller's instance monitor; when called from deletedGroup, the child
            // group's lock is taken while the parent group's lock is held.
            try
            {
                nDataGroupNode node;
                lock (group) {
                    node = myDataGroups.find(group.getID());
                    if (node != null)
                    {
                        nDataGroupNode fromNode = myDataGroups.find(from.getID());
                        // Nothing happens unless the parent's node actually holds a child with
                        // this group's name.
                        if (fromNode.findNode(node.Name) != null)
                        {
                            fromNode.delNode(fromNode.findNode(node.Name));
                            nDataGroup[] list = group.getGroupsContaining();
                            // A group left with no parent is rebuilt at the top of the container
                            // so it stays in the tree. Example: a group removed from its only
                            // parent moves to the top level; one still inside another parent stays
                            // only there.
                            if (list == null || list.Length == 0)
                            {
                                myContainer.parseName(group);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (fLogger.canLog(2))
                {
                    fLogger.println(2, e.StackTrace);
                }
            }
        }
    }
}
