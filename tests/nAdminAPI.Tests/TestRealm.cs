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
}
