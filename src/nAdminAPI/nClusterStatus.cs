using System;
using System.Collections;
using com.lanritro.foundation.collections;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;
using System.Linq;

namespace com.lanritro.nirvana.nAdminAPI{

	/// <summary>
	/// This class represents the extended status information for a single realm node within the cluster
	/// </summary>
	/// <seealso cref= nClusterSessionStatus </seealso>
	/// <seealso cref= nClusterNode#reportStatus(String) </seealso>
	public class nClusterStatus: Observable{

		private readonly ArrayList myConnections = new ArrayList();
		private bool _canBeMaster;
		private int myState;
		private String myRealmName;
		private String myElectedMaster;
		internal nClusterSite mySite;

		internal nClusterStatus(String name)
		{
			myRealmName = name;
		}

		/// <summary>
		/// This method will return the cluster status information directly from the session this realm node has with the specified realm node
		/// </summary>
		/// <param name="realm"> the realm node to extract the cluster status from </param>
		/// <returns> an nClusterSessionStatus representing the extended cluster status information or null if the specified realm node is not a member of
		///         the cluster </returns>
		public virtual nClusterStatusEntry getStatus(String realm)
		{
			return (find(realm));
		}
	
		/// <summary>
		/// This method will return the cluster status for the cluster node at the specified index
		/// </summary>
		/// <param name="idx"> the index of the cluster node to get </param>
		/// <returns> an nClusterSessionStatus representing the cluster status information from the cluster node at the specified index or null if the idex is out
		///         of range </returns>
		public virtual nClusterStatusEntry getStatus(int idx)
		{
			// Only the upper bound is checked, so a negative idx makes the ArrayList throw instead
			// of returning null.
			if (idx >= myConnections.Count)
			{
				return(null);
			}
			return((nClusterStatusEntry)myConnections[idx]);
		}

		/// <summary>
		/// This method will return the name of this realm node
		/// </summary>
		/// <returns> the realm node name </returns>
		public virtual String Name
		{
			get
			{
				return myRealmName;
			}
		}

		/// <summary>
		/// This method will return the name of the master realm node currently elected
		/// </summary>
		/// <returns> the name of the elected master realm node within the cluster or null if there is not an elected master realm node currently </returns>
		public virtual String getElectedMaster()
		{
			return(myElectedMaster);
		}

		/// <summary>
		/// This method will return the number of nClusterStatusEntry contained within this object
		/// </summary>
		/// <returns> the number of nClusterStatusEntry objects within this cluster </returns>
		public virtual int size()
		{
			return(myConnections.Count);
		}

		/// <summary>
		/// This method will return the cluster status for this realm node
		/// </summary>
		/// <returns> the state of this realm node within the cluster. The following strings represent this realms current cluster state. These are initial, master, slave,
		///         offline, online and recovery </returns>
		public virtual String getState()
		{
			// The numeric codes come from the server's lattice state. Any value outside 0 to 5
			// maps to "Unknown" rather than throwing.
			switch (myState)
			{
				case 0:
		
					return("Initial");
				case 1:
		
					return("Master");
				case 2:
		
					return("Slave");
				case 3:
		
					return("Offline");
				case 4:
		
					return("Online");
				case 5:
		
					return("Recovery");
				default:
		
					return("Unknown");
			}
		}

		/// <summary>
		/// This method will indicate if this realm node is capable of becomong a master realm node
		/// </summary>
		/// <returns> true if this realm node is capable of becoming a master realm node within the cluster otherwise false </returns>
		public virtual bool canBeMaster()
		{
			return(_canBeMaster);
		}

		/// <summary>
		/// This method will return the cluster site this realm node is a member of
		/// </summary>
		/// <returns> the nClusterSite </returns>
		public virtual nClusterSite getSite()
		{
			return(mySite);
		}

		/// <summary>
		/// This method will return a boolean indicating wether this realm node is a member of a cluster site or not
		/// </summary>
		/// <returns> true if this realo node is a member of a cluster site or false if it is a memeber of none </returns>
		public virtual bool hasSite()
		{
			return(mySite != null);
		}

		internal virtual void addMember(String name)
		{
			nClusterStatusEntry aNew = this.find(name);
			// Adding a name that already exists does nothing and notifies no one. New entries
			// start out offline.
			if (aNew == null)
			{
				aNew = new nClusterStatusEntry(name, false);
				myConnections.Add(aNew);
				setChanged();
				notifyObservers(aNew);
			}
		}

		internal virtual void delMember(String name)
		{
			nClusterStatusEntry aNew = this.find(name);
			if (aNew != null)
			{
				myConnections.Remove(aNew);
				setChanged();
				notifyObservers(aNew);
			}
		}

		internal virtual nClusterStatusEntry find(String realm)
		{
			for (int i = 0; i < myConnections.Count; i++)
			{
				nClusterStatusEntry ent = (nClusterStatusEntry)myConnections[i];
				if (ent.Name.Equals(realm))
				{
					return (ent);
				}
			}
			return (null);
		}

		internal virtual void setSite(nClusterSite site)
		{
			mySite = site;
			setChanged();
			notifyObservers(mySite);
		}

		/// <summary>
		/// Copies master, state, eligibility and site from the lattice snapshot, then merges its
		/// entries. Entries that are missing from the snapshot are kept, not removed.
		/// </summary>
		internal virtual void statusUpdate(nLatticeMember lm, nClusterSite site)
		{
			fSortedList<string, object> lentries = lm.getEntries();
			
			myElectedMaster = lm.getMaster();
			myState = lm.getState();
			_canBeMaster = lm.canBeMaster();
			mySite = site;

			for (int i = 0; i < lentries.Count; i++)
			{
				nLatticeEntry lentry = (nLatticeEntry)lentries.ElementAt(i).Value;
				
				nClusterStatusEntry aNew = find(lentry.Name);
				if (aNew != null)
				{
					aNew.setState(lentry.isOnline());
				}
				else
				{
					aNew = new nClusterStatusEntry(lentry.Name, lentry.isOnline());
					myConnections.Add(aNew);
				}

				// Observers are notified once for every entry, changed or not, and then once more
				// with no argument to mark the end of the batch.
				setChanged();
				notifyObservers(aNew);
			}
			setChanged();
			notifyObservers();
		}
	}
}
