using System;
using System.Collections.Generic;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;

namespace com.lanritro.nirvana.nAdminAPI
{
	/// <summary>
	/// This class contains channel resource controls for a particular realm node.
	/// It caches all local RemoteInterestEntry objects and also checks the validity
	/// of those entries before passing them to the server.
	/// </summary>
	public class nRemoteInterestManager : nPkgCloseListener
	{
		/// <summary>
		/// The realm node that this manager belongs to
		/// </summary>
		private nRealmNode myRealmNode;
		/// <summary>
		/// The map that stores the remote interest entries by channel name
		/// </summary>
		private readonly Dictionary<string, nRemoteInterestEntry> channelEntries = new Dictionary<string, nRemoteInterestEntry>();
		
		internal nRemoteInterestManager(nRealmNode realmNode)
		{
			myRealmNode = realmNode;

			//get close notification
			myRealmNode.addCloseListener(this);

			// initialize list
			try
			{
				// The cache is filled once from the server here; afterwards it changes only
				// through update and del, not through add or remove.
				IEnumerator<nRemoteInterestEntry> c  = myRealmNode.mySession.getRemoteInterestEntries();
				while (c.MoveNext())
				{
					nRemoteInterestEntry e = c.Current;
					// Dictionary.Add throws on a duplicate channel name, which is not an
					// nBaseClientException, so a repeated name from the server escapes this
					// constructor.
					channelEntries.Add(e.getChannelName(), e);
				}
			}
			catch (nBaseClientException e)
			{
				// A failure here leaves the manager with whatever entries were loaded before the
				// exception; construction still succeeds.
				Console.WriteLine("Exception while creating RemoteInterestManager" + e.Message + "\n" + e.StackTrace);
			}
		}

		/// <summary>
		/// Method called by the realm node
		/// </summary>
		/// <param name="realmNode"> </param>
		public virtual void closed(nRealmNode realmNode)
		{
			// The realm node notifies every close listener, so only a close of this manager's own
			// node clears it.
			if (myRealmNode.Equals(realmNode))
			{
				close();
			}
		}
		
		/// <summary>
		/// Closes this manager and cleansup
		/// </summary>
		internal void close()
		{
			channelEntries.Clear();
			// After close, any add, remove or update call dereferences a null realm node.
			myRealmNode = null;
		}

		/// <summary>
		/// Adds a new remote interest entry. To remove use remove(String)
		/// </summary>
		/// <param name="channelName"> the name of the channel </param>
		/// <param name="canSend"> the send value
		/// @see RemoteIntersetEntry#CAN_SEND </param>
		/// <param name="canReceive"> the receive value
		/// @see RemoteIntersetEntry#CAN_RECEIVE </param>
		/// <seealso cref="RemoteIntersetEntry#CAN_RECEIVE"/>
		/// <seealso cref="RemoteIntersetEntry#CAN_SEND"/>
		/// <seealso cref="#remove(String)"/>
		public void add(string channelName, bool canSend, bool canReceive)
		{
			add(new nRemoteInterestEntry(channelName, canSend, canReceive));
		}

		/// <summary>
		/// Adds a remote interest entry to the list.
		/// </summary>
		/// <param name="entry"> the RemoteInterestEntry object define receive and sen privs </param>
		/// <exception cref="nAdminIllegalArgumentException"> if the channel cannot be found </exception>
		public void add(nRemoteInterestEntry entry)
		{
			// The cast means a node that is found but is not an nLeafNode raises
			// InvalidCastException rather than the argument exception.
			nLeafNode cnode = (nLeafNode) myRealmNode.findNode(entry.getChannelName(), true);
			if (cnode == null)
			{
				throw new nAdminIllegalArgumentException("channel node not found : " + entry.getChannelName());
			}
			if (cnode.isChannel() == false)
			{
				throw new nAdminIllegalArgumentException("cannot add remote interest to a resource which is not a channel");
			}
			// The local cache is not touched here; it changes only when the server's update
			// arrives through update(...).
			myRealmNode.mySession.addRemoteInterestEntry(entry);
		}

		/// <summary>
		/// Adds a set of RemoteInterestEntry objects to the list.
		/// </summary>
		/// <param name="entries"> the list of remote interests to add </param>
		/// <exception cref="nAdminIllegalArgumentException"> if any channel cannot be found or is not a channel </exception>
		public void add(IEnumerable<nRemoteInterestEntry> entries)
		{
			nLeafNode cnode;
			// Every entry is checked before anything is sent, so one bad channel rejects the whole
			// batch and nothing reaches the server.
			foreach (nRemoteInterestEntry e in entries)
			{
				cnode = (nLeafNode) myRealmNode.findNode(e.getChannelName(), true);
				if (cnode == null)
				{
					throw new nAdminIllegalArgumentException("channel node not found : " + e.getChannelName());
				}
				if (cnode.isChannel() == false)
				{
					throw new nAdminIllegalArgumentException("cannot add remote interest to a resource which is not a channel");
				}
			}
			myRealmNode.mySession.addRemoteInterestEntries(entries);
		}

		/// <summary>
		/// Removes the remote interest on a channel </summary>
		/// <param name="channelName"> the channel to remove from  the list</param>
		/// <exception cref="nAdminIllegalArgumentException"> if the channel cannot be found </exception>
		public void remove(string channelName)
		{
			// Only the channel name matters for removal; both flags are set false as placeholders.
			remove(new nRemoteInterestEntry(channelName, false, false));
		}

		/// <summary>
		/// Removes the remote interest on a channel </summary>
		/// <param name="entry"> the channel to remove from  the list</param>
		/// <exception cref="nAdminIllegalArgumentException"> if the channel cannot be found </exception>
		public void remove(nRemoteInterestEntry entry)
		{
			nLeafNode cnode = (nLeafNode) myRealmNode.findNode(entry.getChannelName(), true);
			if (cnode == null)
			{
				throw new nAdminIllegalArgumentException("channel node not found : " + entry.getChannelName());
			}
			if (cnode.isChannel() == false)
			{
				throw new nAdminIllegalArgumentException("cannot remove remote interest to a resource which is not a channel");
			}
			myRealmNode.mySession.removeRemoteInterestEntry(entry);
		}
		
		/// <summary>
		/// Removes a collection of remote interest entries 
		/// </summary>
		/// <param name="entries"> the list of channels to remove privs for </param>
		/// <exception cref="nAdminIllegalArgumentException"> if any channel cannot be found or is not a channel </exception>
		public void remove(IEnumerable<nRemoteInterestEntry> entries)
		{
			nLeafNode cnode;
			foreach (nRemoteInterestEntry e in entries)
			{
				cnode = (nLeafNode) myRealmNode.findNode(e.getChannelName(), true);
				if (cnode == null)
				{
					throw new nAdminIllegalArgumentException("channel node not found : " + e.getChannelName());
				}
				if (cnode.isChannel() == false)
				{
					throw new nAdminIllegalArgumentException("cannot remove remote interest to a resource which is not a channel");
				}
			}
			myRealmNode.mySession.removeRemoteInterestEntries(entries);
		}

		/// <summary>
		/// Returns true if the remote interest entries allows send access on the channel
		/// else false. If the channel is not found then false
		/// </summary>
		/// <param name="channelNode"> the channel of intereset
		/// @since 3.3 </param>
		/// <returns> true if send access is allowed </returns>
		public bool canSend(nLeafNode channelNode)
		{
			string name = channelNode.getAttributes().getName();
			lock (channelEntries)
			{
				// A channel with no cached entry is reported as not allowed, not as an error.
				return channelEntries.ContainsKey(name) && channelEntries[name].CanSend;
			}
		}

		/// <summary>
		/// Returns true if the remote interest entry allows receive access on the channel.
		/// If the channel is not found then false.
		/// </summary>
		/// <param name="channelNode"> the channel of interest
		/// @since 3.3 </param>
		/// <returns> true if recieve access is allowed </returns>
		public bool canReceive(nLeafNode channelNode)
		{
			string name = channelNode.getAttributes().getName();
			lock (channelEntries)
			{
				return channelEntries.ContainsKey(name) && channelEntries[name].CanReceive;
			}
		}

		/// <summary>
		/// Called to add a new set of entries from the server
		/// </summary>
		/// <param name="entries"> the new entries </param>
		internal void update(IEnumerator<nRemoteInterestEntry> entries)
		{
			while (entries.MoveNext())
			{
				nRemoteInterestEntry e = entries.Current;
				update(e.getChannelName(), e.CanSend, e.CanReceive);
			}
		}

		/// <summary>
		/// Update the manager and remove entries
		/// </summary>
		/// <param name="entries"> the entries to delete </param>
		internal void del(IEnumerator<nRemoteInterestEntry> entries)
		{
			while (entries.MoveNext())
			{
				nRemoteInterestEntry e = entries.Current;
				del(e.getChannelName());
			}
		}

		/// <summary>
		/// Deletes a remote interest 
		/// </summary>
		/// <param name="channelName"> the channel to delete </param>
		internal void del(string channelName)
		{
			// Removing a missing name is a no-op.
			lock (channelEntries)
			{
				channelEntries.Remove(channelName);
			}
		}

		/// <summary>
		/// Update an existing remote intersest entry
		/// </summary>
		/// <param name="channelName"> the name of the channel </param>
		/// <param name="canSend"> the send value
		/// @see RemoteIntersetEntry#CAN_SEND </param>
		/// <param name="canReceive"> the receive value
		/// @see RemoteIntersetEntry#CAN_RECEIVE </param>
		internal void update(string channelName, bool canSend, bool canReceive)
		{
			try
			{
		        // Updates for channels this node cannot find are dropped silently, so the cache
		        // only holds known channels.
		        nLeafNode cnode = (nLeafNode) myRealmNode.findNode(channelName, true);
		        if (cnode == null)
		        {
		            return;
		        }
				nRemoteInterestEntry entry;
				lock (channelEntries)
				{
					// The cache is keyed by the full channel name, as the server reports it.
					if (channelEntries.ContainsKey(channelName))
					{
						entry = channelEntries[channelName];
						entry.CanSend = canSend;
						entry.CanReceive = canReceive;
					}
					else
					{
						entry = new nRemoteInterestEntry(channelName, canSend, canReceive);
						channelEntries.Add(channelName, entry);
					}
				}
			}
			catch (nAdminIllegalArgumentException)
			{
			}
		}
	}
}
