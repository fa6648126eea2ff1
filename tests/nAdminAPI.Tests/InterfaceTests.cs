/*
 * Checks that interface and multicast changes made through one nRealmNode reach other nodes, an
 * nRealmAdmin and freshly connected nodes of the same RealmServer. Each test starts its own
 * server, opens its sessions, and closes every session before stopping the server in a finally
 * block. Interfaces get ports that nothing listens on. Changes arrive asynchronously, so each one
 * is awaited with waitFor before it is asserted. The class joins the xUnit collection named by
 * RealmRegistryCollection.sName, so its tests do not run in parallel with the other tests in that
 * collection.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nAdminAPI;
using com.lanritro.nirvana.nbase;
using stubs.RealmServer;
using Xunit;
using static nAdminAPI.Tests.TestRealm;
using nInterfaceStatus = com.lanritro.nirvana.nAdminAPI.nInterfaceStatus;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// Interfaces, their via lists and multicast configurations, changed through one node and seen
	/// through another (issue 8).
	/// </summary>
	[Collection(RealmRegistryCollection.sName)]
	public class InterfaceTests
	{
		private static RealmServer start(string realm)
		{
			RealmServer server = new RealmServer(realm, 0);
			server.start();
			return server;
		}

		/// <summary>
		/// A port nothing listens on (the stand-in opens none for the interfaces it is given).
		/// </summary>
		private static int freePort()
		{
			// Binding port 0 lets the system pick an unused port, and stopping the listener frees
			// it again before the number is returned.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		private static nSocketInterface socketInterface(string name)
		{
			nSocketInterface nsp = new nSocketInterface("127.0.0.1", freePort());
			nsp.Name = name;
			return nsp;
		}

		[Fact]
		public void addedInterfacesReachASecondNodeWithTheirSettingsUntilDeleted()
		{
			RealmServer server = start("interfaceTestsAdd");
			nRealmNode node = connect(server);
			nRealmNode other = connect(server);
			try
			{
				nInterfaceManager manager = node.getInterfaceManager();
				nInterfaceManager seen = other.getInterfaceManager();
				nSocketInterface nsp = socketInterface("Issue8Nsp");
				nsp.setThreadCount(3);
				nsp.setAdvertise(false);
				nsp.setAdapterAlias("nsp.alias");
				manager.addInterface(nsp);
				nHTTPInterface nhp = new nHTTPInterface("127.0.0.1", freePort(), false);
				nhp.setAjaxLPIdleDelay(30000);
				// The plugin copies the manager's first plugin configuration with "/files" as its
				// mount point. The second node must later report the same entry description as
				// this copy.
				nPluginConfiguration plugin = new nPluginConfiguration((nInterfacePluginConfiguration) manager.getPluginConfiguration()[0], "/files");
				plugin.elementAt(0).Value = "/srv/files";
				nhp.getPlugin().Add(plugin);
				manager.addInterface(nhp);
				// The http interface was given no name, and the manager has named it "nhp0" by the
				// time addInterface returns.
				Assert.Equal("nhp0", nhp.Name);
				waitFor(() => manager.findInterface("Issue8Nsp") != null && seen.findInterface("Issue8Nsp") != null && seen.findInterface("nhp0") != null, "both nodes to see the new interfaces");
				// There are two nsp interfaces, the server's nsp0 and the one added here, and one
				// nhp interface.
				Assert.Equal(2, seen.getNumberOfNSP());
				Assert.Equal(1, seen.getNumberOfNHP());
				nInterface seenNsp = seen.findInterface("Issue8Nsp").getInterface();
				Assert.Equal(3, seenNsp.getThreadCount());
				Assert.False(seenNsp.canAdvertise());
				Assert.Equal("nsp.alias", seenNsp.getAdapaterAlias());
				Assert.Equal(nInterfaceStatus.s_stopped, seen.findInterface("nhp0").getStatus());
				nHTTPInterface seenNhp = (nHTTPInterface) seen.findInterface("nhp0").getInterface();
				Assert.Equal(30000, seenNhp.getAjaxLPIdleDelay());
				nPluginConfiguration seenPlugin = (nPluginConfiguration) seenNhp.getPlugin()[0];
				Assert.Equal("/files", seenPlugin.getMountPoint());
				Assert.Equal("/srv/files", seenPlugin.elementAt(0).Value);
				Assert.Equal(plugin.elementAt(0).Description, seenPlugin.elementAt(0).Description);

				nInterface changed = manager.findInterface("Issue8Nsp").getInterface();
				changed.setThreadCount(7);
				changed.setRecvBufferSize(32768);
				// Thread count and receive buffer change in one modInterface call. Once the thread
				// count is seen, the buffer size is checked without a further wait.
				manager.modInterface(changed);
				waitFor(() => seen.findInterface("Issue8Nsp").getInterface().getThreadCount() == 7, "the second node to see the change");
				Assert.Equal(32768, seen.findInterface("Issue8Nsp").getInterface().getRecvBufferSize());

				manager.delInterface(changed);
				waitFor(() => seen.findInterface("Issue8Nsp") == null && manager.findInterface("Issue8Nsp") == null, "both nodes to see the interface go");
				// Only nsp0 is left once the added interface is gone.
				Assert.Equal(1, seen.getNumberOfNSP());
			}
			finally
			{
				node.close();
				other.close();
				server.stop();
			}
		}

		[Fact]
		public void startingAndStoppingAnInterfaceChangesItsStatusOnEveryNode()
		{
			RealmServer server = start("interfaceTestsStatus");
			nRealmNode node = connect(server);
			nRealmNode other = connect(server);
			try
			{
				nInterfaceManager manager = node.getInterfaceManager();
				nSocketInterface nsp = new nSocketInterface("127.0.0.1", freePort(), false);
				manager.addInterface(nsp);
				waitFor(() => manager.findInterface(nsp.Name) != null && other.getInterfaceManager().findInterface(nsp.Name) != null, "both nodes to see the new interface");
				// The waits below poll this same status object, so the second node must update it
				// in place as the interface starts and stops.
				nInterfaceStatus seen = other.getInterfaceManager().findInterface(nsp.Name);
				Assert.Equal(nInterfaceStatus.s_stopped, seen.getStatus());
				manager.startInterface(nsp);
				waitFor(() => seen.getStatus() == nInterfaceStatus.s_started, "the interface to start");
				manager.stopInterface(nsp);
				waitFor(() => seen.getStatus() == nInterfaceStatus.s_stopped, "the interface to stop");
			}
			finally
			{
				node.close();
				other.close();
				server.stop();
			}
		}

		[Fact]
		public void aViaListSetThroughAnInterfaceOrTheRealmAdminIsReadBackElsewhere()
		{
			RealmServer server = start("interfaceTestsVia");
			nRealmNode node = connect(server);
			nRealmNode other = connect(server);
			// A separate nRealmAdmin session on the same port reads and writes the via list by
			// interface name.
			nRealmAdmin admin = new nRealmAdmin(new nSessionAttributes("nsp://127.0.0.1:" + server.getPort()));
			try
			{
				node.getInterfaceManager().addInterface(socketInterface("Issue8Via"));
				waitFor(() => node.getInterfaceManager().findInterface("Issue8Via") != null && other.getInterfaceManager().findInterface("Issue8Via") != null, "both nodes to see the new interface");
				nInterface iface = node.getInterfaceManager().findInterface("Issue8Via").getInterface();
				// The list is read, extended and set back whole through setViaList.
				nACL vias = iface.getViaList();
				vias.add(new nInterfaceViaEntry("first@127.0.0.1"));
				iface.setViaList(vias);
				waitFor(() => other.getInterfaceManager().findInterface("Issue8Via").getInterface().getViaList().contains("first@127.0.0.1"), "the second node to see the via list");

				nACL read = admin.getInterfaceACL("Issue8Via");
				Assert.True(read.contains("first@127.0.0.1"));
				read.add(new nInterfaceViaEntry("second@127.0.0.1"));
				admin.setInterfaceACL("Issue8Via", read);
				waitFor(() => other.getInterfaceManager().findInterface("Issue8Via").getInterface().getViaList().contains("second@127.0.0.1"), "the node to see the via list set through the realm admin");
				// Both entries are present: the one set through the interface and the one set
				// through the admin.
				Assert.Equal(2, other.getInterfaceManager().findInterface("Issue8Via").getInterface().getViaList().size());

				// no list clears it
				iface.setViaList(null);
				waitFor(() => other.getInterfaceManager().findInterface("Issue8Via").getInterface().getViaList().size() == 0, "the node to see the via list cleared");
				Assert.Equal(0, admin.getInterfaceACL("Issue8Via").size());
			}
			finally
			{
				admin.close();
				node.close();
				other.close();
				server.stop();
			}
		}

		[Fact]
		public void changesMadeWhileTheSessionIsDownAreSentOnceItReconnects()
		{
			RealmServer server = start("interfaceTestsReconnect");
			nRealmNode node = connect(server);
			nRealmNode fresh = null;
			try
			{
				nInterfaceManager manager = node.getInterfaceManager();
				nMulticastManager multicast = node.getMulticastManager();
				manager.addInterface(socketInterface("Issue8Down"));
				multicast.addMulticastConfiguration(new nMulticastConfiguration("239.1.8.10", "127.0.0.1"));
				waitFor(() => manager.findInterface("Issue8Down") != null && multicast.findInterface("multicast0") != null, "the node to see the interfaces");
				nInterface changed = manager.findInterface("Issue8Down").getInterface();
				changed.setThreadCount(6);
				nMulticastConfiguration changedMulticast = multicast.findInterface("multicast0");
				changedMulticast.setTTL(7);

				// both are made while the node is disconnected; the realm starts again a second later
				server.stop();
				waitFor(() => !node.isConnected(), "the node to see the realm stop");
				// The modify thread and the main thread each make a change while the server is
				// down, and the restart thread brings the server back a second later. Both calls
				// must complete without error once the session reconnects.
				Thread restart = new Thread(() => { Thread.Sleep(1000); server.start(); });
				Exception failed = null;
				// An exception on this thread would not fail the test by itself, so it is kept in
				// failed and asserted after the join.
				Thread modify = new Thread(() => { try { manager.modInterface(changed); } catch (Exception e) { failed = e; } });
				restart.Start();
				modify.Start();
				multicast.modifyMulticastConfiguration(changedMulticast);
				modify.Join();
				restart.Join();
				Assert.Null(failed);

				// A node connected afterwards reads the values the server now holds: thread count
				// 6 and TTL 7.
				fresh = connect(server);
				Assert.Equal(6, fresh.getInterfaceManager().findInterface("Issue8Down").getInterface().getThreadCount());
				Assert.Equal(7, fresh.getMulticastManager().findInterface("multicast0").getTTL());
			}
			finally
			{
				node.close();
				if (fresh != null)
				{
					fresh.close();
				}
				server.stop();
			}
		}

		[Fact]
		public void addingATakenNameOrStartingOrDeletingAMissingInterfaceFails()
		{
			RealmServer server = start("interfaceTestsErrors");
			nRealmNode node = connect(server);
			try
			{
				nInterfaceManager manager = node.getInterfaceManager();
				// "NSP0" clashes with the existing nsp0 despite the difference in case and is
				// refused, leaving one nsp interface.
				Assert.Throws<nUnexpectedResponseException>(() => manager.addInterface(socketInterface("NSP0")));
				Assert.Equal(1, manager.getNumberOfNSP());
				nSocketInterface missing = socketInterface("missing8");
				// Starting an interface the manager does not hold fails with
				// nAdminIllegalArgumentException, while deleting it fails with
				// nUnexpectedResponseException.
				Assert.Throws<nAdminIllegalArgumentException>(() => manager.startInterface(missing));
				Assert.Throws<nUnexpectedResponseException>(() => manager.delInterface(missing));
			}
			finally
			{
				node.close();
				server.stop();
			}
		}

		[Fact]
		public void aMulticastConfigurationKeepsItsSettingsFollowsTheStreamAndIsDisabledAndDeleted()
		{
			RealmServer server = start("interfaceTestsMulticast");
			nRealmNode node = connect(server);
			nRealmNode other = null;
			try
			{
				nConfigGroup global = node.findConfigGroup("GlobalValues");
				// StatusBroadcast is lowered to 200 before the status stream is observed;
				// GroupConfigTests shows getUpdateInterval following this value.
				global.find("StatusBroadcast").Value = "200";
				node.commitConfig(global);
				nMulticastManager manager = node.getMulticastManager();
				StreamRounds rounds = new StreamRounds();
				// The observer is added before any configuration, so it counts every status round
				// that follows.
				manager.addObserver(rounds);
				nMulticastConfiguration added = new nMulticastConfiguration("239.1.8.8", "127.0.0.1");
				added.setTTL(4);
				added.setPacketSize(1200);
				added.setUseForChannel(true);
				manager.addMulticastConfiguration(added);
				waitFor(() => manager.findInterface("multicast0") != null, "the node to see the configuration");
				nMulticastConfiguration held = manager.findInterface("multicast0");
				Assert.Equal("239.1.8.8", held.getMulticastAddress());
				Assert.Equal(4, held.getTTL());
				Assert.Equal(1200, held.getPacketSize());
				Assert.True(held.isUseForChannels());
				// The third argument, false, is read back later on the other node through
				// willAutostart.
				nMulticastConfiguration named = new nMulticastConfiguration("239.1.8.9", "127.0.0.1", false);
				named.Name = "J09Multi";
				named.setMode(com.lanritro.foundation.drivers.configuration.fMulticastConfig.sBroadcast);
				manager.addMulticastConfiguration(named);
				waitFor(() => manager.getNumberOfConfigurations() == 2, "the node to see the named configuration");

				// their status comes with each round of the stream, and the interfaces after them
				// still follow theirs: the nsp interface counts the connection made now
				waitFor(() => rounds.count >= 1, "the configuration's status");
				other = connect(server);
				// The node and the other node are both connected through nsp0. A total of 2
				// connections there shows that interface status still updates after the multicast
				// status in each round.
				waitFor(() => rounds.count >= 3 && node.getInterfaceManager().findInterface("nsp0").getTotalConnections() >= 2, "the status stream to go on");

				// a change of the named one's TTL alone keeps its autostart and mode, and reaches
				// a node that asks for its multicast manager only afterwards
				nMulticastConfiguration changed = manager.findInterface("J09Multi");
				changed.setTTL(9);
				manager.modifyMulticastConfiguration(changed);
				waitFor(() => manager.findInterface("J09Multi").getTTL() == 9, "the node to see the change");
				nMulticastManager otherManager = other.getMulticastManager();
				waitFor(() => otherManager.findInterface("J09Multi").getTTL() == 9, "the other node to see the change");
				Assert.False(otherManager.findInterface("J09Multi").willAutostart());
				Assert.Equal(com.lanritro.foundation.drivers.configuration.fMulticastConfig.sBroadcast, otherManager.findInterface("J09Multi").getMode());
				manager.delMulticastConfiguration(changed);
				// Deleting the named configuration leaves one configuration, multicast0, on both
				// managers.
				waitFor(() => manager.getNumberOfConfigurations() == 1 && otherManager.getNumberOfConfigurations() == 1, "the named configuration to go");

				manager.disableConfiguration(held);
				// The status is read straight from the session with no wait, so
				// disableConfiguration must have taken effect by the time it returns.
				Assert.Equal(nInterfaceStatus.s_stopped, statusOf(node, "multicast0"));
				manager.delMulticastConfiguration(held);
				waitFor(() => manager.getNumberOfConfigurations() == 0, "the configuration to go");
				Assert.Null(manager.findInterface("multicast0"));
			}
			finally
			{
				node.close();
				if (other != null)
				{
					other.close();
				}
				server.stop();
			}
		}

		/// <summary>
		/// The status the realm gives the named interface (nAdminSession.getInterfaces).
		/// </summary>
		private static int statusOf(nRealmNode node, string name)
		{
			// Asks the session for its interfaces and returns the status of the first one whose
			// configuration name equals name exactly, case included. With no match it throws
			// InvalidOperationException.
			foreach (nDriverStatus driver in ((nAdminSession) node.getSession()).getInterfaces())
			{
				if (driver.getConfig().Name.Equals(name))
				{
					return driver.getStatus();
				}
			}
			throw new InvalidOperationException("No interface " + name);
		}

		/// <summary>
		/// Counts the multicast manager's notifications of status (those without an argument).
		/// </summary>
		private class StreamRounds : IObserver
		{
			/// <summary>
			/// Declared volatile so that the test thread's waitFor sees increments made on the
			/// thread that calls update.
			/// </summary>
			internal volatile int count;

			public void update(Observable o, object arg)
			{
				// Only notifications with a null argument count as a status round; all others are
				// ignored.
				if (arg == null)
				{
					count++;
				}
			}
		}
	}
}
