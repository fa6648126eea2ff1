/*
 * Drives nRealmNode against RealmServer stubs started in-process, using the connect and waitFor
 * helpers imported from TestRealm. Each test that starts a server closes the node before stopping
 * the server in a finally block, so a failed assertion still frees the session and the port. The
 * restart test depends on its order of steps: the node must have seen the server go down before
 * the channel is added and the server started again.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdminAPI;
using stubs.RealmServer;
using Xunit;
using static nAdminAPI.Tests.TestRealm;
using nbaseAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// Connecting an nRealmNode to a stand-in realm server (issue 4).
	/// </summary>
	public class ConnectTests
	{
		[Fact]
		public void connectReadsNameConfigurationAndInterface()
		{
			// No port number is assumed anywhere: the interface check below compares nsp0 with
			// whatever getPort reports.
			RealmServer server = new RealmServer("connectTestsRead", 0);
			server.start();
			nRealmNode node = connect(server);
			try
			{
				Assert.Equal("connectTestsRead", node.Name);
				Assert.Equal(server.getState().getConfigValue("ClientTimeoutValues", "EventTimeout"), node.findConfigGroup("ClientTimeoutValues").find("EventTimeout").Value);
				nInterfaceStatus nsp = node.getInterfaceManager().findInterface("nsp0");
				Assert.Equal(server.getPort(), nsp.getInterface().getPort());
				Assert.Equal(nInterfaceStatus.s_started, nsp.getStatus());
			}
			finally
			{
				node.close();
				server.stop();
			}
		}

		[Fact]
		public void connectWhereNothingListensFailsWithTheApiError()
		{
			// Binding port 0 lets the system choose an unused port, and stopping the listener
			// releases it. The session below therefore meets a closed port, and the failure must
			// surface as nBaseAdminException.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			Assert.Throws<nBaseAdminException>(() => new nRealmNode(new nSessionAttributes("nsp://127.0.0.1:" + port)));
		}

		[Fact]
		public void nodeReconnectsAfterTheServerRestarts()
		{
			RealmServer server = new RealmServer("connectTestsRestart", 0);
			server.start();
			nRealmNode node = connect(server);
			try
			{
				server.stop();
				waitFor(() => !node.isConnected(), "the node to see the server stop");
				// made while the server is down: only the reconnect handler's namespace check finds it
				server.getState().addChannel(new nbaseAttributes("/restart/made", 0, 0, 1), new fAclList(), 0);
				server.start();
				waitFor(() => node.isConnected() && node.findNode("restart/made") != null, "the node to reconnect and reload its namespace");
			}
			finally
			{
				node.close();
				server.stop();
			}
		}
	}
}
