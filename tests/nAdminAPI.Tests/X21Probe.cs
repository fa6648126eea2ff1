using System;
using System.Collections;
using System.Reflection;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdminAPI;
using stubs.RealmServer;
using Xunit;
using Xunit.Abstractions;
using static nAdminAPI.Tests.TestRealm;

namespace nAdminAPI.Tests
{
	[Collection(RealmRegistryCollection.sName)]
	public class X21Probe
	{
		private readonly ITestOutputHelper o;
		public X21Probe(ITestOutputHelper output) { o = output; }

		private static com.lanritro.nirvana.client.nChannelAttributes store(string name)
		{
			com.lanritro.nirvana.client.nChannelAttributes attr = new com.lanritro.nirvana.client.nChannelAttributes();
			attr.setName(name);
			attr.setType(1);
			return attr;
		}

		private string keys()
		{
			object list = typeof(nRealmAdmin).GetField("mySessionList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			return string.Join(",", (System.Collections.Generic.IEnumerable<string>) list.GetType().GetProperty("Keys").GetValue(list));
		}

		[Theory]
		[InlineData("rcprobea", "rcprobeb", false)]
		[InlineData("RcProbeA", "RcProbeB", false)]
		[InlineData("rcprobec", "rcprobed", true)]
		[InlineData("RcProbeC", "RcProbeD", true)]
		public void probe(string an, string bn, bool toMaster)
		{
			RealmServer a = new RealmServer(an, 0); a.start();
			RealmServer b = new RealmServer(bn, 0); b.start();
			nRealmNode na = connect(a);
			nRealmNode nb = connect(b);
			nRealmAdmin admin = null;
			try
			{
				nb.createChannel(store("probestore"), 0);
				nClusterNode cluster = nClusterNode.create(an + "cl", new nClusterMemberConfiguration[] { new nClusterMemberConfiguration(na, true), new nClusterMemberConfiguration(nb, true) }, true, null);
				waitFor(() => cluster.getMaster() != null, "master");
				o.WriteLine("cluster master " + cluster.getMaster().Name);
				foreach (var r in a.getState().getRealms()) o.WriteLine("A knows " + r.Name);
				foreach (var r in b.getState().getRealms()) o.WriteLine("B knows " + r.Name);
				admin = new nRealmAdmin(new nSessionAttributes((toMaster ? b : a).getAddress()), true);
				o.WriteLine("sessions " + keys());
				o.WriteLine("connected " + admin.getConnectedRealmName() + " toMaster " + admin.isConnectedToMaster() + " sessMaster " + admin.getSession().getMasterRealm());
				admin.createChannel(store("viaadmin"));
				o.WriteLine("A has viaadmin " + (na.findNode("viaadmin") != null) + " B has " + (nb.findNode("viaadmin") != null));
				b.stop();
				waitFor(() => cluster.getMaster() != null && cluster.getMaster().Name.Equals(an), "next master");
				System.Threading.Thread.Sleep(7000);
				o.WriteLine("after stop: connected " + admin.getConnectedRealmName() + " toMaster " + admin.isConnectedToMaster() + " sessconn " + admin.getSession().isConnected() + " sessions " + keys());
				try { admin.createChannel(store("viaadmin2")); o.WriteLine("A has viaadmin2 " + (na.findNode("viaadmin2") != null)); }
				catch (Exception e) { o.WriteLine("create after stop: " + e.GetType().Name + " " + e.Message); }
			}
			finally
			{
				if (admin != null) admin.close();
				na.close(); nb.close();
				a.stop(); b.stop();
			}
		}
	}
}
