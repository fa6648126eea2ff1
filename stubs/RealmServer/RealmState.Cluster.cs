// A stand-in for the realm server: the cluster record of its realm.
using System;
using System.Collections.Generic;
using com.lanritro.foundation.drivers;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nbase;
using nChannelAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;

namespace stubs.RealmServer
{
	/// <summary>
	/// The realm's cluster record: the cluster's name, its members in the order they joined (name,
	/// whether it may be master, its site, whether it was reachable when last asked), the sites'
	/// prime flags, and the stores still to be converted to cluster stores when the cluster was made
	/// from a realm that had stores. The master is the first member, in that order, that may be
	/// master and is reachable (this realm always is). myClusterName and myClusterMaster
	/// (RealmState.cs) follow the record. The realm that makes the cluster may be master: the
	/// request that makes it does not say.
	/// </summary>
	public partial class RealmState
	{
		/// <summary>Lattice state of the master (the codes nClusterStatus.getState names).</summary>
		public const int sClusterMasterState = 1;
		/// <summary>Lattice state of a member that follows a master.</summary>
		public const int sClusterSlaveState = 2;
		/// <summary>Lattice state of a member of a cluster that has no master.</summary>
		public const int sClusterOnlineState = 4;

		private readonly List<ClusterMember> myClusterMembers = new List<ClusterMember>();
		private readonly Dictionary<string, bool> myClusterSites = new Dictionary<string, bool>(StringComparer.Ordinal);
		private readonly List<ChannelRecord> myConversion = new List<ChannelRecord>();
		private long myClusterRequestCount;

		/// <summary>
		/// Makes the realm the first member of a new cluster (it may be master). With convertLocal its
		/// stores are to be converted to cluster stores, one by one (convertNextStore). False when
		/// the realm is in a cluster already.
		/// </summary>
		public virtual bool createCluster(string name, bool convertLocal)
		{
			lock (this)
			{
				if (myClusterName != null)
				{
					return false;
				}
				clearCluster();
				myClusterName = name;
				myClusterMembers.Add(new ClusterMember(myName, true));
				if (convertLocal)
				{
					myConversion.AddRange(getChannels());
				}
				updateMaster();
				return true;
			}
		}

		/// <summary>
		/// Whether stores are left to convert.
		/// </summary>
		public virtual bool isConverting()
		{
			lock (this)
			{
				return myConversion.Count > 0;
			}
		}

		/// <summary>
		/// Converts the next store of a conversion to a cluster store and returns it with the
		/// attributes it had (null when none is left). progress is what nClusterConversionStatus is
		/// told: "store:events converted:events:stores remaining".
		/// </summary>
		public virtual ChannelRecord convertNextStore(out nChannelAttributes before, out string progress)
		{
			lock (this)
			{
				before = null;
				progress = null;
				if (myConversion.Count == 0)
				{
					return null;
				}
				ChannelRecord store = myConversion[0];
				myConversion.RemoveAt(0);
				lock (store)
				{
					before = ChannelRequests.copy(store.getAttributes());
					store.getAttributes().setClusterWide(true);
				}
				int events = store.getEvents().Count;
				progress = store.getName() + ":" + events + ":" + events + ":" + myConversion.Count;
				return store;
			}
		}

		/// <summary>
		/// Adds a member at the end (or changes whether an existing one may be master). False when the
		/// realm is in no cluster.
		/// </summary>
		public virtual bool addClusterMember(string realm, bool canBeMaster)
		{
			lock (this)
			{
				if (myClusterName == null)
				{
					return false;
				}
				ClusterMember member = findClusterMember(realm);
				if (member == null)
				{
					myClusterMembers.Add(new ClusterMember(realm, canBeMaster));
				}
				else
				{
					member.myCanBeMaster = canBeMaster;
				}
				updateMaster();
				return true;
			}
		}

		/// <summary>
		/// Takes the record of the cluster another member holds (its member list in the status form
		/// "realm[:site[:prime]]"), with this realm in it, and whether this realm may be master. False
		/// when the realm is in another cluster.
		/// </summary>
		public virtual bool joinCluster(string name, string[] members, bool canBeMaster)
		{
			lock (this)
			{
				if (myClusterName != null && !myClusterName.Equals(name))
				{
					return false;
				}
				clearCluster();
				myClusterName = name;
				foreach (string entry in members)
				{
					string[] parts = entry.Split(':');
					ClusterMember member = new ClusterMember(parts[0], false);
					if (parts.Length > 1)
					{
						member.mySite = parts[1];
						myClusterSites[parts[1]] = parts.Length > 2 && bool.Parse(parts[2]);
					}
					myClusterMembers.Add(member);
				}
				ClusterMember self = findClusterMember(myName);
				if (self == null)
				{
					self = new ClusterMember(myName, canBeMaster);
					myClusterMembers.Add(self);
				}
				self.myCanBeMaster = canBeMaster;
				updateMaster();
				return true;
			}
		}

		/// <summary>
		/// Removes a member; false when it is not one.
		/// </summary>
		public virtual bool removeClusterMember(string realm)
		{
			lock (this)
			{
				ClusterMember member = findClusterMember(realm);
				if (member == null || myClusterName == null)
				{
					return false;
				}
				myClusterMembers.Remove(member);
				dropUnusedSites();
				updateMaster();
				return true;
			}
		}

		/// <summary>
		/// Takes the realm out of the named cluster (it forgets the record); false when it is not in
		/// that cluster.
		/// </summary>
		public virtual bool leaveCluster(string name)
		{
			lock (this)
			{
				if (myClusterName == null || !myClusterName.Equals(name))
				{
					return false;
				}
				clearCluster();
				return true;
			}
		}

		/// <summary>
		/// A site change: realm "*" sets the site's prime flag; a member realm goes into the site (and
		/// the site takes the prime flag), or out of any site when site is null. False when the realm
		/// is not a member.
		/// </summary>
		public virtual bool setClusterSite(string realm, string site, bool prime)
		{
			lock (this)
			{
				if ("*".Equals(realm))
				{
					if (site == null || !myClusterSites.ContainsKey(site))
					{
						return false;
					}
					myClusterSites[site] = prime;
					return true;
				}
				ClusterMember member = findClusterMember(realm);
				if (member == null)
				{
					return false;
				}
				member.mySite = site;
				if (site != null)
				{
					myClusterSites[site] = prime;
				}
				dropUnusedSites();
				return true;
			}
		}

		/// <summary>
		/// The members other than this realm, in order.
		/// </summary>
		public virtual List<string> getClusterPeers()
		{
			lock (this)
			{
				List<string> peers = new List<string>();
				foreach (ClusterMember member in myClusterMembers)
				{
					if (!isThisRealm(member.myName))
					{
						peers.Add(member.myName);
					}
				}
				return peers;
			}
		}

		/// <summary>
		/// Records what asking a member gave: whether it answered as a member of this cluster and
		/// whether it may be master. Returns the master afterwards.
		/// </summary>
		public virtual string setClusterMemberState(string realm, bool online, bool canBeMaster)
		{
			lock (this)
			{
				ClusterMember member = findClusterMember(realm);
				if (member != null && !isThisRealm(realm))
				{
					member.myOnline = online;
					if (online)
					{
						member.myCanBeMaster = canBeMaster;
					}
				}
				return updateMaster();
			}
		}

		/// <summary>
		/// The master of the realm's cluster (null when it is in none or no member may be master).
		/// </summary>
		public virtual string getClusterMaster()
		{
			lock (this)
			{
				return myClusterName == null ? null : myClusterMaster;
			}
		}

		/// <summary>
		/// Fills a cluster status reply (command 20): the cluster's name ("" when none), and for a
		/// clustered realm its members ("realm[:site:prime]"), its master and this realm's lattice
		/// member.
		/// </summary>
		public virtual void fillClusterStatus(com.lanritro.nirvana.nAdmin.events.nClusterRequest reply)
		{
			lock (this)
			{
				reply.setClusterName(myClusterName == null ? "" : myClusterName);
				if (myClusterName == null)
				{
					return;
				}
				string[] members = new string[myClusterMembers.Count];
				for (int i = 0; i < members.Length; i++)
				{
					ClusterMember member = myClusterMembers[i];
					members[i] = member.mySite == null ? member.myName : member.myName + ":" + member.mySite + ":" + (myClusterSites[member.mySite] ? "true" : "false");
				}
				reply.setClusterMembers(members);
				reply.setRemoteRealmName(myClusterMaster);
				reply.setStatus(getLatticeMember());
			}
		}

		/// <summary>
		/// This realm's view of the cluster: itself (may it be master, its site), the master, its
		/// state and whether each member is reachable. Null when the realm is in no cluster.
		/// </summary>
		public virtual nLatticeMember getLatticeMember()
		{
			lock (this)
			{
				ClusterMember self = findClusterMember(myName);
				if (myClusterName == null || self == null)
				{
					return null;
				}
				nClusterMember member = new nClusterMember(myName, self.myCanBeMaster);
				if (self.mySite != null)
				{
					member.setSiteName(self.mySite);
					member.setPrimeSite(myClusterSites[self.mySite]);
				}
				LatticeState state = new LatticeState(getClusterState(), ++myClusterRequestCount);
				nLatticeMember lattice = new nLatticeMember(myName, member, state, state);
				lattice.setMaster(myClusterMaster);
				foreach (ClusterMember other in myClusterMembers)
				{
					lattice.add(new nLatticeEntry(other.myName, isThisRealm(other.myName) || other.myOnline));
				}
				return lattice;
			}
		}

		/// <summary>
		/// The realm's lattice state: master, slave (there is another master) or online (no master).
		/// </summary>
		public virtual int getClusterState()
		{
			lock (this)
			{
				if (myClusterMaster == null)
				{
					return sClusterOnlineState;
				}
				return isThisRealm(myClusterMaster) ? sClusterMasterState : sClusterSlaveState;
			}
		}

		/// <summary>
		/// What a change to the cluster would alter in its status: name, members (reachable, may be
		/// master, site), sites and master.
		/// </summary>
		public virtual string getClusterSignature()
		{
			lock (this)
			{
				if (myClusterName == null)
				{
					return null;
				}
				System.Text.StringBuilder text = new System.Text.StringBuilder(myClusterName).Append('|').Append(myClusterMaster);
				foreach (ClusterMember member in myClusterMembers)
				{
					text.Append('|').Append(member.myName).Append(',').Append(member.myOnline).Append(',').Append(member.myCanBeMaster).Append(',').Append(member.mySite);
				}
				foreach (KeyValuePair<string, bool> site in myClusterSites)
				{
					text.Append('|').Append(site.Key).Append('=').Append(site.Value);
				}
				return text.ToString();
			}
		}

		/// <summary>
		/// The addresses (URLs) of a realm added to this one, or null when it is not known.
		/// </summary>
		public virtual string[] getRealmAddresses(string realm)
		{
			lock (this)
			{
				nSecureRealm known = findRealm(realm);
				if (known == null)
				{
					return null;
				}
				List<fConnectionDetails> connections = known.getConnections();
				string[] urls = new string[connections.Count];
				for (int i = 0; i < urls.Length; i++)
				{
					urls[i] = connections[i].ToString();
				}
				return urls;
			}
		}

		private bool isThisRealm(string realm)
		{
			return myName.Equals(realm, StringComparison.OrdinalIgnoreCase);
		}

		private ClusterMember findClusterMember(string realm)
		{
			foreach (ClusterMember member in myClusterMembers)
			{
				if (member.myName.Equals(realm, StringComparison.OrdinalIgnoreCase))
				{
					return member;
				}
			}
			return null;
		}

		private void clearCluster()
		{
			myClusterName = null;
			myClusterMaster = null;
			myClusterMembers.Clear();
			myClusterSites.Clear();
			myConversion.Clear();
		}

		private void dropUnusedSites()
		{
			foreach (string site in new List<string>(myClusterSites.Keys))
			{
				if (!myClusterMembers.Exists(delegate (ClusterMember member) { return site.Equals(member.mySite); }))
				{
					myClusterSites.Remove(site);
				}
			}
		}

		/// <summary>
		/// The first member, in order, that may be master and is reachable.
		/// </summary>
		private string updateMaster()
		{
			myClusterMaster = null;
			foreach (ClusterMember member in myClusterMembers)
			{
				if (member.myCanBeMaster && (isThisRealm(member.myName) || member.myOnline))
				{
					myClusterMaster = member.myName;
					break;
				}
			}
			return myClusterMaster;
		}

		/// <summary>
		/// One member of the cluster as this realm knows it.
		/// </summary>
		private sealed class ClusterMember
		{
			internal readonly string myName;
			internal bool myCanBeMaster;
			internal string mySite;
			internal bool myOnline;

			internal ClusterMember(string name, bool canBeMaster)
			{
				myName = name;
				myCanBeMaster = canBeMaster;
			}
		}

		/// <summary>
		/// The state and request id the realm's own lattice member reports.
		/// </summary>
		private sealed class LatticeState : nClusterEngineStateMonitor, nClusterIdFactory
		{
			private readonly int myState;
			private readonly long myRequestId;

			internal LatticeState(int state, long requestId)
			{
				myState = state;
				myRequestId = requestId;
			}

			public int getState()
			{
				return myState;
			}

			public long getClusterRequestId()
			{
				return myRequestId;
			}
		}
	}
}
