using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdminAPI;
using stubs.RealmServer;
using Xunit;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// Runs the cluster tests alone: nRealmAdmin and nClusterNode keep process-wide registries
	/// (sessions by realm, clusters by name) that other tests' closes clear.
	/// </summary>
	[CollectionDefinition("RealmClusterTests", DisableParallelization = true)]
	public class RealmClusterCollection
	{
	}

	/// <summary>
	/// Several realms: realm links and mount points, clusters, following the master (issue 11).
	/// </summary>
	[Collection("RealmClusterTests")]
	public class RealmClusterTests
	{
		private static nRealmNode connect(RealmServer server)
		{
			return new nRealmNode(new nSessionAttributes(server.getAddress()));
		}

		private static void waitFor(Func<bool> condition, string what, Func<string> detail)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				Assert.True(watch.ElapsedMilliseconds < 20000, "timed out waiting for " + what + detail());
				Thread.Sleep(50);
			}
		}

		private static void waitFor(Func<bool> condition, string what)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				Assert.True(watch.ElapsedMilliseconds < 20000, "timed out waiting for " + what);
				Thread.Sleep(50);
			}
		}

		private static bool listsRealm(nRealmNode node, string name)
		{
			foreach (nRealmNode realm in node.getRealmList())
			{
				if (realm.Name.Equals(name))
				{
					return true;
				}
			}
			return false;
		}

		[Fact]
		public void realmAddedAtRootIsAChildAndMountedOneALinkNode()
		{
			RealmServer a = new RealmServer("rclinka", 0);
			RealmServer b = new RealmServer("rclinkb", 0);
			RealmServer c = new RealmServer("rclinkc", 0);
			a.start();
			b.start();
			c.start();
			nRealmNode node = connect(a);
			nRealmNode peer = null;
			nRealmNode linked = null;
			try
			{
				node.getSession().addRealm(new nRealm("rclinkb", new string[] { b.getAddress() }), null);
				waitFor(() => listsRealm(node, "rclinkb"), "the added realm to be listed");
				nRealm mounted = new nRealm("rclinkc", new string[] { c.getAddress() });
				mounted.setMountPoint("/mnt/c");
				node.getSession().addRealm(mounted, null);
				waitFor(() => node.findNode("mnt/c") is nLinkNode, "the mounted realm's link node");
				nLinkNode link = (nLinkNode) node.findNode("mnt/c");
				linked = link.getRealmNode();
				waitFor(() => linked.isConnected(), "the link's realm to connect");
				Assert.Equal("rclinkc", linked.getRealm().getName());
				link.remove(false);
				waitFor(() => node.findNode("mnt/c") == null, "the link node to go");
				peer = (nRealmNode) node.getRealmList()[0];
				peer.remove(false);
				waitFor(() => !listsRealm(node, "rclinkb"), "the removed realm to go");
			}
			finally
			{
				// the realm nodes of the removed realms are the caller's to close
				if (peer != null)
				{
					peer.close();
				}
				if (linked != null)
				{
					linked.close();
				}
				node.close();
				a.stop();
				b.stop();
				c.stop();
			}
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
			return null;
		}

		private static string dump(nClusterNode cluster)
		{
			string text = "";
			foreach (nClusterStatus status in cluster.getClusterConnectionStatus())
			{
				text += " [" + status.Name + " master " + status.getElectedMaster() + " state " + status.getState() + " size " + status.size() + " site " + (status.hasSite() ? status.getSite().Name + status.getSite().isPrime() : "-") + "]";
			}
			return text;
		}

		private static bool allSeeMaster(nClusterNode cluster, string master, int members)
		{
			ArrayList statuses = new ArrayList(cluster.getClusterConnectionStatus());
			if (statuses.Count != members)
			{
				return false;
			}
			foreach (nClusterStatus status in statuses)
			{
				if (!master.Equals(status.getElectedMaster()))
				{
					return false;
				}
			}
			return true;
		}

		[Fact]
		public void clusterOfTwoGetsAThirdMemberLosesItAndIsDestroyed()
		{
			RealmServer a = new RealmServer("rcclustera", 0);
			RealmServer b = new RealmServer("rcclusterb", 0);
			RealmServer c = new RealmServer("rcclusterc", 0);
			a.start();
			b.start();
			c.start();
			nRealmNode na = connect(a);
			nRealmNode nb = connect(b);
			nRealmNode nc = connect(c);
			try
			{
				nClusterNode cluster = nClusterNode.create("rcclusterone", new nClusterMemberConfiguration[] { new nClusterMemberConfiguration(na, true), new nClusterMemberConfiguration(nb, true) });
				Assert.Same(cluster, nb.getCluster());
				Assert.True(cluster.hasMember("rcclustera") && cluster.hasMember("rcclusterb"));
				Assert.Equal("rcclustera", cluster.getMaster(20000).Name);
				waitFor(() => allSeeMaster(cluster, "rcclustera", 2), "both members to see the master", () => dump(cluster) + a.getState().getClusterSignature() + " / " + b.getState().getClusterSignature() + " nb " + nb.isConnected() + nb.getCluster());
				Assert.Throws<nIllegalArgumentException>(() => nClusterNode.create("rcclusterone", new nClusterMemberConfiguration[] { new nClusterMemberConfiguration(na, true), new nClusterMemberConfiguration(nc, true) }));
				Assert.Throws<nBaseClientException>(() => cluster.deleteMember(nc));

				cluster.addMember(new nClusterMemberConfiguration(nc, false));
				waitFor(() => cluster.hasMember("rcclusterc") && nc.isClustered() && allSeeMaster(cluster, "rcclustera", 3), "the third member to join");
				Assert.False(cluster.canBeMaster(nc));
				cluster.deleteMember(nc);
				waitFor(() => !cluster.hasMember("rcclusterc") && !nc.isClustered(), "the third member to leave");

				cluster.destroy();
				waitFor(() => !na.isClustered() && !nb.isClustered(), "the members to leave the destroyed cluster", () => dump(cluster) + a.getState().getClusterSignature() + " / " + b.getState().getClusterSignature() + " " + na.isClustered() + nb.isClustered());
				Assert.Null(nClusterNode.find("rcclusterone"));
			}
			finally
			{
				na.close();
				nb.close();
				nc.close();
				a.stop();
				b.stop();
				c.stop();
			}
		}

		[Fact]
		public void siteMadePrimeAndAdminFollowingTheMaster()
		{
			RealmServer a = new RealmServer("rcsitea", 0);
			RealmServer b = new RealmServer("rcsiteb", 0);
			a.start();
			b.start();
			nRealmNode na = connect(a);
			nRealmNode nb = connect(b);
			nRealmAdmin admin = null;
			try
			{
				nClusterNode cluster = nClusterNode.create("rcsitecluster", new nClusterMemberConfiguration[] { new nClusterMemberConfiguration(nb, true), new nClusterMemberConfiguration(na, true) });
				waitFor(() => allSeeMaster(cluster, "rcsiteb", 2), "both members to see the master", () => dump(cluster));
				nClusterSite site = cluster.createSite("east", "rcsitea");
				site.setPrime(true);
				waitFor(() => statusOf(cluster, "rcsitea") != null && statusOf(cluster, "rcsitea").hasSite() && statusOf(cluster, "rcsitea").getSite().isPrime(), "the member's site to become prime", () => dump(cluster) + a.getState().getClusterSignature() + " / " + b.getState().getClusterSignature());
				Assert.Same(site, cluster.getSite("east"));

				admin = new nRealmAdmin(new nSessionAttributes(a.getAddress()), true);
				Assert.True(admin.isConnectedToMaster());
				Assert.Equal("rcsiteb", admin.getConnectedRealmName());
				cluster.destroy();
			}
			finally
			{
				if (admin != null)
				{
					admin.close();
				}
				na.close();
				nb.close();
				a.stop();
				b.stop();
			}
		}
	}
}
