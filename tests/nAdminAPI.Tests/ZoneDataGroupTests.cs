/*
 * Exercises zones, remote interest, data groups, schedulers and admin session calls against a
 * RealmServer from the stubs. Each test hands a job to run, which starts the server, gives the job
 * a list of closers, and in a finally block calls them newest first before stopping the server, so
 * nodes and sessions are closed even when an assertion fails. connect and adminSession register
 * each close in that list as soon as the object exists. State that reaches a node later is polled
 * with TestRealm.waitFor; a result already there when a call returns is asserted directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nAdminAPI;
using stubs.RealmServer;
using Xunit;
using static nAdminAPI.Tests.TestRealm;
using nbaseAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;
using nDataGroupEvent = com.lanritro.nirvana.nbase.events.nDataGroupEvent;
using nEvent = com.lanritro.nirvana.nbase.events.nEvent;
using nSchedulerRequest = com.lanritro.nirvana.nAdmin.events.nSchedulerRequest;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// Zones, remote interest, data groups, schedulers and the admin session's own calls (issue 12).
	/// </summary>
	public class ZoneDataGroupTests
	{
		/// <summary>
		/// The port comes from getPort because run creates the server with port 0, not a fixed
		/// port.
		/// </summary>
		private static nSessionAttributes address(RealmServer server)
		{
			return new nSessionAttributes("nsp://127.0.0.1:" + server.getPort());
		}

		/// <summary>
		/// Starts a stand-in realm, runs the job with it and closes what the job opened and the server.
		/// </summary>
		private static void run(string realm, Action<RealmServer, List<Action>> job)
		{
			RealmServer server = new RealmServer(realm, 0);
			server.start();
			List<Action> closers = new List<Action>();
			try
			{
				job(server, closers);
			}
			finally
			{
				// Reversing the list closes objects in the opposite order to the one they were
				// opened in; it is reversed in place, but the list is not used again after this
				// block.
				closers.Reverse();
				closers.ForEach(close => close());
				server.stop();
			}
		}

		private static nRealmNode connect(RealmServer server, List<Action> closers)
		{
			nRealmNode node = new nRealmNode(address(server));
			// The close is registered before the node is returned, so a test that throws right
			// after connecting still closes it.
			closers.Add(node.close);
			return node;
		}

		private static nAdminSession adminSession(RealmServer server, List<Action> closers)
		{
			nAdminSession session = nAdminSessionFactory.createAdmin(address(server));
			// The close is added before init, so run also closes a session whose init throws.
			closers.Add(session.close);
			session.init(false);
			return session;
		}

		private static string zoneName(nRealmNode node)
		{
			nZone zone = node.getZoneManager().getZone();
			// A node in no zone reports null; the zone test relies on this to see that leaving has
			// taken effect.
			return zone == null ? null : zone.getName();
		}

		[Fact]
		public void zoneJoinedIsSeenByEveryNodeAndLeavingItTwiceFails()
		{
			run("zdgZones", (server, closers) =>
			{
				nRealmNode joiner = connect(server, closers);
				nRealmNode other = connect(server, closers);
				nZone zone = nZoneManager.createZone("zdgZone");

				// joinZone returns true and the joiner reads the zone at once, but the other node
				// only learns of it later, hence the wait; a node that connects afterwards reads
				// the zone as soon as it connects.
				Assert.True(joiner.getZoneManager().joinZone(zone));
				Assert.Equal("zdgZone", zoneName(joiner));
				waitFor(() => "zdgZone".Equals(zoneName(other)), "the other node to be told of the zone");
				Assert.Equal("zdgZone", zoneName(connect(server, closers)));
				// a zone of the same name and another unique id is not the realm's to leave
				Assert.Throws<nAdminIllegalArgumentException>(() => joiner.getZoneManager().leaveZone(new nZone("zdgZone", "otherSystem")));
				Assert.Equal("zdgZone", zoneName(connect(server, closers)));

				// only the unique id matters: a zone of another name leaves it
				joiner.getZoneManager().leaveZone(nZoneManager.createZone("zdgOther"));
				// the session hands its listener the zone asked for, so the realm's push is what clears it
				waitFor(() => zoneName(joiner) == null && zoneName(other) == null, "both nodes to be told the realm left the zone");
				// Once the realm has left the zone, leaving the original zone again throws.
				Assert.Throws<nAdminIllegalArgumentException>(() => joiner.getZoneManager().leaveZone(zone));
			});
		}

		[Fact]
		public void remoteInterestAddedIsReadByEveryNodeAndGoesWhenRemoved()
		{
			run("zdgInterest", (server, closers) =>
			{
				// The channel is put straight into the server state before the node connects, so
				// findNode finds it right after connecting.
				server.getState().addChannel(new nbaseAttributes("/zdg/interest", 0, 0, 1), new fAclList(), 0);
				nRealmNode node = connect(server, closers);
				nLeafNode channel = (nLeafNode) node.findNode("zdg/interest");
				nRemoteInterestManager manager = node.getRemoteInterestManager();

				// With these flags, canSend becomes true for the channel while canReceive stays
				// false, as checked below.
				manager.add("/zdg/interest", true, false);
				waitFor(() => manager.canSend(channel), "the node to be told of the entry");
				Assert.False(manager.canReceive(channel));
				// A node that connects after the add reads the entry at once, with no wait.
				nRealmNode later = connect(server, closers);
				Assert.True(later.getRemoteInterestManager().canSend((nLeafNode) later.findNode("zdg/interest")));

				manager.remove("/zdg/interest");
				waitFor(() => !manager.canSend(channel), "the node to be told the entry went");
			});
		}

		/// <summary>
		/// Records the streams a data group node is told of.
		/// </summary>
		private sealed class StreamRecorder : nDataGroupListener
		{
			/// <summary>
			/// Both lists are written by the listener and read by the test, and each side locks on
			/// the recorder.
			/// </summary>
			internal readonly List<string> myAdded = new List<string>();
			internal readonly List<string> myDeleted = new List<string>();

			public void addedStream(nDataGroup group, nDataStream stream, int count)
			{
				lock (this) { myAdded.Add(stream.Name); }
			}

			public void deletedStream(nDataGroup group, nDataStream stream, int count, bool serverRemoved)
			{
				lock (this) { myDeleted.Add(stream.Name); }
			}

			public void createdGroup(nDataGroup group) { }
			public void addedGroup(nDataGroup to, nDataGroup group, int count) { }
			public void removedGroup(nDataGroup from, nDataGroup group, int count) { }
			public void deletedGroup(nDataGroup group) { }
		}

		private sealed class DataStream : nDataStreamListener
		{
			public void onMessage(nConsumeEvent evt) { }
		}

		[Fact]
		public void sessionWithADataStreamListenerIsAStreamOfTheDefaultGroupUntilItCloses()
		{
			run("zdgStreams", (server, closers) =>
			{
				nRealmNode node = connect(server, closers);
				nConfigGroup global = node.findConfigGroup("GlobalValues");
				global.find("StatusBroadcast").Value = "200";
				node.commitConfig(global);
				nDataGroupNode group = node.getDefaultDataGroup();
				StreamRecorder recorder = new StreamRecorder();
				group.addListener(recorder);
				Func<string[]> streams = () => node.getDataGroups().getAllStreams().Select(s => s.Name).ToArray();
				// The count before is kept so the checks below expect exactly one more stream,
				// however many the node starts with.
				int before = streams().Length;

				// The plain session, initialised without a stream listener, is opened first; the
				// Single check below fails if it had been reported as a stream too.
				nSession plain = new nSession(address(server), (NetworkCredential) null);
				closers.Add(plain.close);
				plain.init(false);
				nSession streaming = new nSession(address(server), (NetworkCredential) null);
				closers.Add(streaming.close);
				streaming.init(new DataStream());
				waitFor(() => { lock (recorder) { return recorder.myAdded.Count > 0; } }, "the node to be told of the new stream");
				string name = recorder.myAdded.Single();
				Assert.Contains(name, streams());
				Assert.Equal(before + 1, streams().Length);
				Assert.Equal(before + 1, node.getDataGroups().getStreamCount());
				Assert.NotNull(group.findNode(name));
				// the "DataGroupStatus" stream counts the streams that joined: the node's own and this one
				waitFor(() => group.getTotalStreamCount() == 2, "the data group status to count the streams");

				// Closing the streaming session is what removes its stream from the default group.
				streaming.close();
				waitFor(() => { lock (recorder) { return recorder.myDeleted.Contains(name); } }, "the node to be told the stream went");
				Assert.DoesNotContain(name, streams());
				Assert.Null(group.findNode(name));
			});
		}

		[Fact]
		public void subgroupsOfADeletedDataGroupMoveToTheTopOfTheTree()
		{
			run("zdgNested", (server, closers) =>
			{
				nRealmNode node = connect(server, closers);
				nDataGroupsContainer groups = node.getDataGroups();
				// Reads only the top level of the data groups container; a nested group is reached
				// through findNode on its parent, as the parent lookup below does.
				Func<string, nContainer> group = name => (nContainer) groups.findNode(name);
				// the stand-in makes no groups itself, so the test tells the node's session what a realm would
				Action<nDataGroupEvent> send = evt => server.getConnections().FindAll(con => con.getDataGroupListener()).ForEach(con => con.send(evt));
				// In push, id is the group acted on, other the group added to it, and stream the
				// name of a stream; unused slots are 0 or null.
				Action<int, long, long, string> push = (command, id, other, stream) => send(new nDataGroupEvent(command, id, other, stream, false));
				// A single CREATED event declares all four groups with ids 100 to 103, and every
				// later event refers to them by id.
				nDataGroupEvent created = new nDataGroupEvent(nDataGroupEvent.CREATED);
				created.setRecords(new List<nDataGroupEvent.GroupRecord> {
					new nDataGroupEvent.GroupRecord(100, "zdgOuter", false),
					new nDataGroupEvent.GroupRecord(101, "zdgParent", false),
					new nDataGroupEvent.GroupRecord(102, "zdgFirst", false),
					new nDataGroupEvent.GroupRecord(103, "zdgSecond", false) });
				send(created);
				// These steps build zdgOuter, then zdgParent, then zdgFirst and zdgSecond, with
				// zdgParentStream in zdgParent; zdgParent is added to zdgOuter only after it holds
				// its own children.
				push(nDataGroupEvent.GROUP_ADDED, 101, 102, null);
				push(nDataGroupEvent.GROUP_ADDED, 101, 103, null);
				push(nDataGroupEvent.STREAM_ADDED, 101, 0, "zdgParentStream");
				push(nDataGroupEvent.GROUP_ADDED, 100, 101, null);
				// a moved group keeps its streams, and one joining a group that moved with it shows there
				push(nDataGroupEvent.STREAM_ADDED, 102, 0, "zdgFirstStream");
				Func<nContainer> parent = () => group("zdgOuter") == null ? null : (nContainer) group("zdgOuter").findNode("zdgParent");
				waitFor(() => parent() != null && parent().findNode("zdgParentStream") != null && ((nContainer) parent().findNode("zdgFirst")).findNode("zdgFirstStream") != null, "the streams under the nested groups");
				// Because zdgFirst is now nested, it is not found at the top level.
				Assert.Null(group("zdgFirst"));

				// Deleting group 101, zdgParent, removes it from zdgOuter and puts zdgFirst and
				// zdgSecond at the top level.
				push(nDataGroupEvent.DELETED, 101, 0, null);
				waitFor(() => parent() == null, "the group to leave the group it was in");
				Assert.NotNull(group("zdgFirst"));
				Assert.NotNull(group("zdgSecond"));
				// groups left empty stay, and so do the data groups once the last group is gone
				Assert.NotNull(group("zdgOuter"));
				// The remaining three groups are deleted in turn, and the wait below is only on
				// zdgSecond, the group deleted last.
				push(nDataGroupEvent.DELETED, 100, 0, null);
				push(nDataGroupEvent.DELETED, 102, 0, null);
				push(nDataGroupEvent.DELETED, 103, 0, null);
				waitFor(() => group("zdgSecond") == null, "the last group to go");
				Assert.NotNull(node.findNode(groups));
			});
		}

		/// <summary>
		/// Records the admin events a session hands its listener.
		/// </summary>
		private sealed class AdminRecorder : nAdminEventListener
		{
			/// <summary>
			/// The test reads this list under lock on the recorder, matching the lock taken in
			/// adminEvent.
			/// </summary>
			internal readonly List<nEvent> myEvents = new List<nEvent>();

			public void adminEvent(nEvent evt)
			{
				lock (this) { myEvents.Add(evt); }
			}
		}

		[Fact]
		public void schedulerAddedIsListedUnderItsDeclaredNameUntilDeleted()
		{
			run("zdgScheduler", (server, closers) =>
			{
				nAdminSession session = adminSession(server, closers);
				AdminRecorder recorder = new AdminRecorder();
				session.addAdminEventListener(recorder);
				// The script declares the name zdgTicker, which is the key it is listed under
				// below.
				string source = "scheduler zdgTicker {\n\tevery 60000\n\t\tlog(\"tick\");\n}";

				session.addScheduler(source, "admin@127.0.0.1", false);
				lock (recorder)
				{
					// the reply, handed to the listener before addScheduler returns
					Assert.Contains(recorder.myEvents, e => e is nSchedulerRequest && ((nSchedulerRequest) e).getCommand() == nSchedulerRequest.sAdd);
				}
				// getCurrent maps the name to the script split into lines, so joining the lines
				// with a newline gives back the source exactly as sent.
				string[] listed = (string[]) session.getSchedulerConfig().getCurrent()["zdgTicker"];
				Assert.Equal(source, string.Join("\n", listed));
				// A script without the scheduler declaration and its name is refused with
				// nBaseClientException.
				Assert.Throws<nBaseClientException>(() => session.addScheduler("every 1000 { }", "admin@127.0.0.1", false));

				session.delScheduler("zdgTicker", false);
				Assert.False(session.getSchedulerConfig().getCurrent().ContainsKey("zdgTicker"));
				// Deleting a name that is no longer listed throws.
				Assert.Throws<nBaseClientException>(() => session.delScheduler("zdgTicker", false));
			});
		}

		[Fact]
		public void factoryMadeAdminSessionReadsTheServersHostAndRealm()
		{
			run("zdgFactory", (server, closers) =>
			{
				nAdminSession session = adminSession(server, closers);

				// The server stats text includes the realm name, and getRealm finds the realm
				// under that same name.
				Assert.Contains("zdgFactory", session.getServerStats());
				Assert.Equal("zdgFactory", session.getRealm("zdgFactory").getName());
			});
		}

		[Fact]
		public void clientTimeoutsSetByAnAdminSessionReachANodesConfiguration()
		{
			run("zdgTimeouts", (server, closers) =>
			{
				nRealmNode node = connect(server, closers);
				nAdminSession session = adminSession(server, closers);

				// Of the nine values, the checks read the first as EventTimeout, the sixth as
				// HighWaterMark and the ninth as PushWait. The node only sees them once the realm
				// pushes the change, so the test waits on the first before reading the others.
				session.setClientTimeouts(45000, 30000, 20000, 10000, 5, 500, 250, 1500, 2500);
				nConfigGroup timeouts = node.findConfigGroup("ClientTimeoutValues");
				waitFor(() => "45000".Equals(timeouts.find("EventTimeout").Value), "the node to be told of the timeouts");
				Assert.Equal("500", timeouts.find("HighWaterMark").Value);
				Assert.Equal("2500", timeouts.find("PushWait").Value);
			});
		}
	}
}
