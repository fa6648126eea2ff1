using System;
using System.Diagnostics;
using System.Threading;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdminAPI;
using stubs.RealmServer;
using Xunit;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// What every test class does with a stand-in: connect a node to it and wait for a condition.
	/// </summary>
	internal static class TestRealm
	{
		/// <summary>
		/// A node connected to the stand-in, as a caller makes one.
		/// </summary>
		internal static nRealmNode connect(RealmServer server)
		{
			return new nRealmNode(new nSessionAttributes(server.getAddress()));
		}

		/// <summary>
		/// Waits, at most 20 s, until condition holds.
		/// </summary>
		internal static void waitFor(Func<bool> condition, string what)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				Assert.True(watch.ElapsedMilliseconds < 20000, "timed out waiting for " + what);
				Thread.Sleep(50);
			}
		}
	}

	/// <summary>
	/// The test classes that use nRealmAdmin or clusters run alone, one after another: nRealmAdmin
	/// and nClusterNode keep process-wide registries (sessions by realm, clusters by name) that any
	/// instance's close clears.
	/// </summary>
	[CollectionDefinition(sName, DisableParallelization = true)]
	public class RealmRegistryCollection
	{
		internal const string sName = "RealmRegistries";
	}
}
