/*
 * Tests realms working together through the admin API. The cases are a realm added to a session's
 * realm list or mounted as a link node, a realm added with no address, a cluster grown and shrunk
 * and destroyed, and a cluster refused because a member disallows inter-realm traffic. Further
 * cases cover a cluster that converts its stores, its sites and the move to the next master, and
 * two clusters linked and unlinked. start and stop bracket each test, starting one RealmServer per
 * name and closing whichever nodes are not null before stopping every server. listsRealm, statusOf
 * and allSeeMaster read the realm list and cluster status, and the tests poll them through
 * waitFor. The class belongs to RealmRegistryCollection, so xUnit does not run it in parallel with
 * other classes in that collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdminAPI;
using stubs.RealmServer;
using Xunit;
using static nAdminAPI.Tests.TestRealm;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// Several realms: realm links and mount points, clusters, following the master (issue 11).
	/// </summary>
	[Collection(RealmRegistryCollection.sName)]
	public class RealmClusterTests
	{
		/// <summary>
		/// Started stand-ins, one for each realm name.
		/// </summary>
		private static RealmServer[] start(params string[] names)
		{
			RealmServer[] servers = new RealmServer[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				// The servers are started in the order of the names given, so servers[i] is the
				// realm named names[i].
				servers[i] = new RealmServer(names[i], 0);
				servers[i].start();
			}
			return servers;
		}

		/// <summary>
		/// Closes the nodes (null: none) and stops the stand-ins.
		/// </summary>
		private static void stop(RealmServer[] servers, params nRealmNode[] nodes)
		{
			// The nodes are closed before any server is stopped, and null entries are skipped, so
			// tests can pass nodes that were never assigned.
			foreach (nRealmNode node in nodes)
			{
				if (node != null)
				{
					node.close();
				}
			}
			foreach (RealmServer server in servers)
			{
				server.stop();
			}
		}

		private static bool listsRealm(nRealmNode node, string name)
		{
			// Only an exact name match counts, so "rcremotea" does not match a realm named
			// "rcremoteab".
			foreach (nRealmNode realm in node.getRealmList())
			{
				if (realm.Name.Equals(name))
				{
					return true;
				}
			}
			return false;
		}

		private static nClusterStatus statusOf(nClusterNode cluster, string realm)
		{
			foreach (nClusterStatus status in cluster.getClusterConnectionStatus())
			{
				if (status.Name.Equals(realm))
				{
					return status;
				}
			}
			// Returns null when no status carries that realm name, for example after the member
			// has left.
			return null;
		}

		/// <summary>
		/// Whether the cluster has a status for each of its members and each names that master.
		/// </summary>
		private static bool allSeeMaster(nClusterNode cluster, string master, int members)
		{
			ArrayList statuses = new ArrayList(cluster.getClusterConnectionStatus());
			// The number of statuses must equal members, so a member whose status is not there yet
			// makes the check fail; 2 statuses for 3 members gives false.
			if (statuses.Count != members)
			{
				return false;
			}
			foreach (nClusterStatus status in statuses)
			{
				// A status with no elected master fails this check too, because
				// master.Equals(null) is false.
				if (!master.Equals(status.getElectedMaster()))
				{
					return false;
				}
			}
			return true;
		}

		private static com.lanritro.nirvana.client.nChannelAttributes store(string name)
		{
			com.lanritro.nirvana.client.nChannelAttributes attr = new com.lanritro.nirvana.client.nChannelAttributes();
			attr.setName(name);
			attr.setType(1);
			return attr;
		}

		[Fact]
		public void realmAddedAtRootIsAChildAndMountedOneALinkNode()
		{
			RealmServer[] servers = start("rclinka", "rclinkb", "rclinkc");
			nRealmNode node = connect(servers[0]);
			nRealmNode peer = null;
			nRealmNode linked = null;
			try
			{
				node.getSession().addRealm(new nRealm("rclinkb", new string[] { servers[1].getAddress() }), null);
				waitFor(() => listsRealm(node, "rclinkb"), "the added realm to be listed");
				nRealm mounted = new nRealm("rclinkc", new string[] { servers[2].getAddress() });
				mounted.setMountPoint("/mnt/c");
				node.getSession().addRealm(mounted, null);
				// The realm mounted at /mnt/c appears as a link node in the tree, whereas the
				// realm added before it is only listed.
				waitFor(() => node.findNode("mnt/c") is nLinkNode, "the mounted realm's link node");
				nLinkNode link = (nLinkNode) node.findNode("mnt/c");
				linked = link.getRealmNode();
				waitFor(() => linked.isConnected(), "the link's realm to connect");
				Assert.Equal("rclinkc", linked.getRealm().getName());

				link.remove(false);
				// Removing the link must also remove the mnt node above it.
				waitFor(() => node.findNode("mnt/c") == null && node.findNode("mnt") == null, "the link node to go");
				// With the link gone, the test expects rclinkb to be the first entry in the realm
				// list.
				peer = (nRealmNode) node.getRealmList()[0];
				peer.remove(false);
				waitFor(() => !listsRealm(node, "rclinkb"), "the removed realm to go");
			}
			finally
			{
				// the realm nodes of the removed realms are the caller's to close
				stop(servers, peer, linked, node);
			}
		}

		[Fact]
		public void realmAddedWithoutAnAddressLeavesTheNamespaceToBeWaitedFor()
		{
			RealmServer[] servers = start("rcnoaddra", "rcnoaddrb");
			nRealmNode node = connect(servers[0]);
			try
			{
				// This realm has an empty address array and is added before a reachable one.
				node.getSession().addRealm(new nRealm("rcnoaddrx", new string[0]), null);
				node.getSession().addRealm(new nRealm("rcnoaddrb", new string[] { servers[1].getAddress() }), null);
				// the realm list is read on each addition in turn, so the one without an address was met
				waitFor(() => listsRealm(node, "rcnoaddrb"), "the realm added after it to be listed");
				// The wait runs on a task with a 20000 ms bound, so a namespace wait that never
				// ends fails the test instead of hanging it.
				Assert.True(System.Threading.Tasks.Task.Run(() => node.waitForEntireNameSpace()).Wait(20000), "the namespace wait to end");
			}
			finally
			{
				stop(servers, node);
			}
		}

		[Fact]
		public void clusterOfTwoGetsAThirdMemberLosesItAndIsDestroyed()
		{
			RealmServer[] servers = start("rcclustera", "rcclusterd", "rcclusterc");
			nRealmNode na = connect(servers[0]);
			nRealmNode nb = connect(servers[1]);
			nRealmNode nc = connect(servers[2]);
			try
			{
				na.createChannel(store("rcclusterlocal"), 0);
				// Both members are configured with true, and the test expects the first of them,
				// rcclustera, to be master.
				nClusterNode cluster = nClusterNode.create("rcclusterone", new nClusterMemberConfiguration[] { new nClusterMemberConfiguration(na, true), new nClusterMemberConfiguration(nb, true) });
				// not asked to convert: the realm's store stays a local one
				Assert.False(na.getSession().getChannels()[0].isClusterWide());
				// The cluster node reached from nb must be the same object that create returned.
				Assert.Same(cluster, nb.getCluster());
				Assert.True(cluster.hasMember("rcclustera") && cluster.hasMember("rcclusterd"));
				Assert.Equal("rcclustera", cluster.getMaster(20000).Name);
				waitFor(() => allSeeMaster(cluster, "rcclustera", 2), "both members to see the master");
				// Using the cluster's name again, with na as a member, is refused.
				Assert.Throws<nIllegalArgumentException>(() => nClusterNode.create("rcclusterone", new nClusterMemberConfiguration[] { new nClusterMemberConfiguration(na, true), new nClusterMemberConfiguration(nc, true) }));
				// rcclusterc is not a member yet, so deleting it throws.
				Assert.Throws<nBaseClientException>(() => cluster.deleteMember(nc));

				// made from its node alone, a member may not be master
				cluster.addMember(new nClusterMemberConfiguration(nc));
				waitFor(() => cluster.hasMember("rcclusterc") && nc.isClustered() && allSeeMaster(cluster, "rcclustera", 3), "the third member to join");
				Assert.False(cluster.canBeMaster(nc));
				// Modifying the member to one that may be master makes it rejoin; the wait checks
				// both that it is clustered and canBeMaster.
				cluster.modifyMember(new nClusterMemberConfiguration(nc, true));
				waitFor(() => nc.isClustered() && cluster.canBeMaster(nc), "the third member to rejoin as one that may be master");
				cluster.deleteMember(nc);
				// the status of the member after it in name order forgets it too
				waitFor(() => !cluster.hasMember("rcclusterc") && !nc.isClustered() && statusOf(cluster, "rcclusterd").getStatus("rcclusterc") == null, "the third member to leave");

				cluster.destroy();
				waitFor(() => !na.isClustered() && !nb.isClustered(), "the members to leave the destroyed cluster");
				// After destroy, the cluster can no longer be found by its name.
				Assert.Null(nClusterNode.find("rcclusterone"));
			}
			finally
			{
				stop(servers, na, nb, nc);
			}
		}

		[Fact]
		public void clusterWithoutInterRealmInterfaceIsRefused()
		{
			RealmServer[] servers = start("rcnointera", "rcnointerb");
			nRealmNode na = connect(servers[0]);
			nRealmNode nb = connect(servers[1]);
			try
			{
				nInterface nsp = nb.getInterfaceManager().findInterface("nsp0").getInterface();
				// Inter-realm traffic is turned off on nb's nsp0 interface, and the test waits
				// until the node reads the change back before trying to create the cluster.
				nsp.setInterRealmAllow(false);
				nb.getInterfaceManager().modInterface(nsp);
				waitFor(() => !nb.getInterfaceManager().findInterface("nsp0").getInterface().isInterRealmAllow(), "the interface change");
				nIllegalArgumentException refused = Assert.Throws<nIllegalArgumentException>(() => nClusterNode.create("rcnointer", new nClusterMemberConfiguration[] { new nClusterMemberConfiguration(na, true), new nClusterMemberConfiguration(nb, true) }));
				Assert.Contains("rcnointerb", refused.Message);
				// The refused create leaves no cluster name on the first realm's server.
				Assert.Null(servers[0].getState().getClusterName());
			}
			finally
			{
				stop(servers, na, nb);
			}
		}

		[Fact]
		public void convertedClusterWithPrimeSiteFollowedToItsMasterAndOnToTheNext()
		{
			RealmServer[] servers = start("rcsitea", "rcsiteb", "rcsitec");
			RealmServer a = servers[0];
			RealmServer b = servers[1];
			nRealmNode na = connect(a);
			nRealmNode nb = connect(b);
			nRealmAdmin admin = null;
			try
			{
				nb.createChannel(store("rcsitestore"), 0);
				Progress progress = new Progress();
				// This create converts the stores and reports to progress. The single store gives
				// one report, "/rcsitestore:0", which is its name and the count of stores still
				// left.
				nClusterNode cluster = nClusterNode.create("rcsitecluster", new nClusterMemberConfiguration[] { new nClusterMemberConfiguration(na, true), new nClusterMemberConfiguration(nb, true) }, true, progress);
				Assert.Equal(new string[] { "/rcsitestore:0" }, progress.myReports.ToArray());
				Assert.True(nb.getSession().getChannels()[0].isClusterWide());
				// the realm with the stores made the cluster, so it comes first
				waitFor(() => allSeeMaster(cluster, "rcsiteb", 2), "both members to see the master");

				// The site named east contains rcsitea, and making it prime must show up in that
				// member's status.
				nClusterSite site = cluster.createSite("east", "rcsitea");
				site.setPrime(true);
				waitFor(() => statusOf(cluster, "rcsitea").hasSite() && statusOf(cluster, "rcsitea").getSite().isPrime(), "the member's site to become prime");
				Assert.Same(site, cluster.getSite("east"));
				cluster.deleteSite(site);
				waitFor(() => !statusOf(cluster, "rcsitea").hasSite(), "the member to leave the deleted site");
				// Once the only site is deleted, the site enumerator has nothing to move to.
				Assert.False(cluster.getSites().MoveNext());

				// a realm a knows that cannot be reached is left out
				servers[2].stop();
				// The unreachable realm is added to a's state directly, bypassing the admin API.
				a.getState().addRealm(new nRealm("rcsitec", new string[] { servers[2].getAddress() }));
				admin = new nRealmAdmin(new nSessionAttributes(a.getAddress()), true);
				// The admin opened on a's address reports being connected to the master, rcsiteb,
				// even though a knows an unreachable realm.
				Assert.True(admin.isConnectedToMaster());
				Assert.Equal("rcsiteb", admin.getConnectedRealmName());

				// Stopping the master must make the cluster's master rcsitea, the one member left
				// running.
				b.stop();
				waitFor(() => cluster.getMaster() != null && cluster.getMaster().Name.Equals("rcsitea"), "the next member to become master");
			}
			finally
			{
				if (admin != null)
				{
					admin.close();
				}
				stop(servers, na, nb);
			}
		}

		[Fact]
		public void clustersLinkedAndUnlinked()
		{
			RealmServer[] servers = start("rcremotea", "rcremoteb");
			nRealmNode na = connect(servers[0]);
			nRealmNode nb = connect(servers[1]);
			try
			{
				nClusterNode east = nClusterNode.create("rcremoteeast", new nClusterMemberConfiguration[] { new nClusterMemberConfiguration(na, true) });
				nClusterNode west = nClusterNode.create("rcremotewest", new nClusterMemberConfiguration[] { new nClusterMemberConfiguration(nb, true) });
				// Registering west with east must make each cluster's realm list the other's
				// realm, and deregistering must undo this in both directions.
				east.registerRemoteCluster(west);
				waitFor(() => listsRealm(na, "rcremoteb") && listsRealm(nb, "rcremotea"), "each cluster's realm to know the other's");
				east.deregisterRemoteCluster(west);
				waitFor(() => !listsRealm(na, "rcremoteb") && !listsRealm(nb, "rcremotea"), "the link to go");
				east.destroy();
				west.destroy();
			}
			finally
			{
				stop(servers, na, nb);
			}
		}

		/// <summary>
		/// Notes each store a conversion reports, with the stores it has left.
		/// </summary>
		private sealed class Progress : nClusterConversionStatus
		{
			internal readonly List<string> myReports = new List<string>();

			public void status(string storeName, long currentEvent, long totalEvents, int storesRemaining)
			{
				// Each report is stored as the store name and the number of stores left, separated
				// by a colon.
				myReports.Add(storeName + ":" + storesRemaining);
			}
		}
	}
}
