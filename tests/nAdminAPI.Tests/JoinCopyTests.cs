/*
 * Tests, through the admin API's realm and leaf nodes, copying a channel or a queue with its
 * events, joins between two channels, and the errors of joining a removed store or copying onto a
 * taken name. Each test starts its own RealmServer through start, which sets a 200 ms status
 * broadcast, and connects a node with the TestRealm connect helper. The helpers here then make
 * stores, publish or push events and drain join enumerators. Event counts and join counts reach
 * the node only after the calls return, so tests use waitFor on them before asserting. Nodes are
 * closed and servers stopped in finally blocks, so a failing assertion still shuts them down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using com.lanritro.foundation.configuration;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdminAPI;
using stubs.RealmServer;
using Xunit;
using static nAdminAPI.Tests.TestRealm;
using nChannelAttributes = com.lanritro.nirvana.client.nChannelAttributes;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// Events in channels and queues, joins between them and copies of them (issue 10), through the
	/// API against stand-in realm servers.
	/// </summary>
	public class JoinCopyTests
	{
		/// <summary>
		/// A stand-in whose status stream comes every 200 ms from the start.
		/// </summary>
		private static RealmServer start(string realm)
		{
			RealmServer server = new RealmServer(realm, 0);
			server.start();
			// StatusBroadcast is set to 200 with the range 100 to 3600000 passed alongside it, and
			// the group is handed to the server's state as the one changed configuration group.
			fConfigObject global = new fConfigObject("GlobalValues", null, false);
			global.addKey("StatusBroadcast", "200", fConfigObject.sLong, 100, 3600000, null);
			server.getState().changeConfiguration(new ArrayList { global });
			// a restart keeps the state and port and starts the status stream on the new interval
			server.stop();
			server.start();
			return server;
		}

		private static nLeafNode find(nRealmNode node, string name)
		{
			// A store that was just created or copied may not be in the node's tree yet, so this
			// waits for it. The cast assumes that the name found is a leaf.
			waitFor(() => node.findNode(name) != null, name + " in realm " + node.Name);
			return (nLeafNode) node.findNode(name);
		}

		private static nLeafNode channel(nRealmNode node, string name)
		{
			// Only the name is set, and the other channel attributes keep their defaults; queue
			// below does the same.
			nChannelAttributes attr = new nChannelAttributes();
			attr.setName(name);
			return node.createChannel(attr);
		}

		private static nLeafNode queue(nRealmNode node, string name)
		{
			nChannelAttributes attr = new nChannelAttributes();
			attr.setName(name);
			return node.createQueue(attr);
		}

		private static List<nConsumeEvent> events(int count)
		{
			List<nConsumeEvent> list = new List<nConsumeEvent>();
			for (int i = 0; i < count; i++)
			{
				// Each event's tag is "event" followed by its index, and its payload is one byte
				// holding that index, so a count of 3 gives event0 to event2 with payloads 0 to 2.
				list.Add(new nConsumeEvent("event" + i, new byte[] { (byte) i }));
			}
			return list;
		}

		private static void publish(nRealmNode node, nLeafNode leaf, int count)
		{
			// All the events go into a single transaction on the session's channel, which is found
			// from the leaf's attributes, so they are committed together by the one commit.
			nTransaction tx = nTransactionFactory.create(new nTransactionAttributes(node.getSession().findChannel(leaf.getAttributes())));
			tx.publish(events(count));
			tx.commit();
		}

		private static void push(nRealmNode node, nLeafNode leaf, int count)
		{
			// Unlike publish, each event is pushed in its own transaction, so the queue gets one
			// commit per event.
			nQueue target = node.getSession().findQueue(leaf.getAttributes());
			foreach (nConsumeEvent evt in events(count))
			{
				nTransaction tx = nTransactionFactory.create(new nTransactionAttributes(target));
				tx.push(evt);
				tx.commit();
			}
		}

		/// <summary>
		/// Drains a non-generic enumerator of join details into a list that can be counted and
		/// indexed. Callers fetch a new enumerator for each call, including inside waitFor
		/// conditions.
		/// </summary>
		private static List<nJoinDetails> joins(IEnumerator details)
		{
			List<nJoinDetails> list = new List<nJoinDetails>();
			while (details.MoveNext())
			{
				list.Add((nJoinDetails) details.Current);
			}
			return list;
		}

		/// <summary>
		/// Records what a copy tells of its progress.
		/// </summary>
		private class Progress : nCommandStatus
		{
			/// <summary>
			/// Percentages are added under a lock on the list itself. Tests read the last entry
			/// after the copy is seen and expect it to be 100.
			/// </summary>
			public readonly List<int> myPercents = new List<int>();

			public bool status(int percentComplete, long eid)
			{
				lock (myPercents)
				{
					myPercents.Add(percentComplete);
				}
				return true;
			}
		}

		[Fact]
		public void channelCopiedToANewNameHoldsItsEvents()
		{
			RealmServer server = start("joinCopyChannel");
			nRealmNode node = connect(server);
			try
			{
				nLeafNode source = channel(node, "/copy/source");
				publish(node, source, 4);
				// its last event purged, the copy ends at the last one stored
				node.getSession().findChannel(source.getAttributes()).purgeEvents(3, 3);
				waitFor(() => source.getCurrentNumberOfEvents() == 3, "the status to count the source's events");
				// The source's own ACL plus one extra entry is passed to copy. Finding that entry
				// on the target shows that the copy takes the ACL it is given.
				nACL acl = source.getACLs();
				acl.add(new nChannelACLEntry("copier@somehost"));
				Progress progress = new Progress();
				// The true argument is the waiting form, the same one used in the error test,
				// where the waiting caller receives the exception.
				source.copy("/copy/target", true, acl, progress);
				// The store was created as /copy/target, but it is looked up without the leading
				// slash, as every findNode call here does.
				nLeafNode target = find(node, "copy/target");
				waitFor(() => target.getCurrentNumberOfEvents() == 3, "the copy to hold three events");
				Assert.Equal(2, target.getLastEID());
				Assert.True(target.getACLs().contains("copier@somehost"));
				Assert.Equal(100, progress.myPercents[progress.myPercents.Count - 1]);
			}
			finally
			{
				node.close();
				server.stop();
			}
		}

		[Fact]
		public void queueCopiedToAnotherRealmHoldsItsEventsThere()
		{
			RealmServer server = start("joinCopyQueue");
			RealmServer other = start("joinCopyQueueOther");
			nRealmNode node = connect(server);
			nRealmNode otherNode = connect(other);
			try
			{
				nLeafNode source = queue(node, "/copy/queue");
				push(node, source, 3);
				waitFor(() => source.getCurrentNumberOfEvents() == 3, "the status to count the queue's events");
				Progress progress = new Progress();
				// This overload takes the other realm's node, so the copy is made in that realm
				// and not in the source realm; the next lines check both.
				source.copy(otherNode, "/copy/queued", true, null, progress);
				nLeafNode target = find(otherNode, "copy/queued");
				waitFor(() => target.getCurrentNumberOfEvents() == 3, "the copy to hold three events");
				Assert.Null(node.findNode("copy/queued"));
				Assert.Equal(100, progress.myPercents[progress.myPercents.Count - 1]);
			}
			finally
			{
				node.close();
				otherNode.close();
				server.stop();
				other.stop();
			}
		}

		[Fact]
		public void joinIsSeenFromBothEndsAndAnotherNodeCountsEventsAndGoes()
		{
			RealmServer server = start("joinCopyJoin");
			nRealmNode node = connect(server);
			nRealmNode second = null;
			try
			{
				nLeafNode source = channel(node, "/join/source");
				nLeafNode destination = channel(node, "/join/destination");
				// A selector is given so that the second node can be checked for reading it back
				// unchanged.
				source.join(destination, false, -1, "colour = 'red'");
				// Each end reports the join: the source counts it as outbound, and the destination
				// lists it as inbound.
				waitFor(() => source.getOutboundJoinCount() == 1 && joins(destination.getInboundJoins()).Count == 1, "the join at both ends");
				// Assert.Same checks that the remote node in the join details is the very leaf
				// object this node already holds, not a copy of it.
				Assert.Same(destination, joins(source.getOutboundJoins())[0].getRemoteNode());
				Assert.Same(source, joins(destination.getInboundJoins())[0].getRemoteNode());

				// The second connection is made after the join exists, so it must read the join
				// from the realm rather than see it being created.
				second = connect(server);
				nLeafNode secondSource = find(second, "join/source");
				nLeafNode secondDestination = find(second, "join/destination");
				waitFor(() => secondSource.getOutboundJoinCount() == 1, "the second node to read the join");
				nJoinDetails outbound = joins(secondSource.getOutboundJoins())[0];
				Assert.Same(secondDestination, outbound.getRemoteNode());
				Assert.Equal("colour = 'red'", outbound.getSelector());
				Assert.Single(joins(secondDestination.getInboundJoins()));

				publish(node, source, 2);
				waitFor(() => destination.getCurrentNumberOfEvents() == 2, "the destination to hold the joined events");
				// The join details are enumerated again on each check, because the counter is read
				// from a fresh enumeration every time.
				waitFor(() => joins(source.getOutboundJoins())[0].getLastEID() == 2, "the join's counter to count them");

				source.deleteJoin(destination);
				// Deleting the join must clear it at both ends and on both connections.
				waitFor(() => source.getOutboundJoinCount() == 0 && joins(destination.getInboundJoins()).Count == 0
					&& secondSource.getOutboundJoinCount() == 0 && joins(secondDestination.getInboundJoins()).Count == 0, "the join to go");
			}
			finally
			{
				node.close();
				// second stays null if the failure happened before it connected.
				if (second != null)
				{
					second.close();
				}
				server.stop();
			}
		}

		[Fact]
		public void joinToAStoreThatIsGoneFailsAndCopyToATakenNameLeavesThatStoreAlone()
		{
			RealmServer server = start("joinCopyErrors");
			nRealmNode node = connect(server);
			try
			{
				nLeafNode source = channel(node, "/errors/source");
				nLeafNode gone = channel(node, "/errors/gone");
				nLeafNode taken = channel(node, "/errors/taken");
				// The store is removed before the join, so the join names a store that is gone; it
				// must throw and leave no outbound join behind.
				gone.remove(false);
				Assert.Throws<nBaseAdminException>(() => source.join(gone, false, -1, ""));
				Assert.Equal(0, source.getOutboundJoinCount());

				// an empty store's copy makes its destination at once, in either constructor
				nLeafNode empty = channel(node, "/errors/empty");
				// The attributes name the taken channel so that the attribute-based copy overload
				// meets the same clash as the name-based one.
				nChannelAttributes attr = new nChannelAttributes();
				attr.setName("/errors/taken");
				Assert.Throws<nBaseAdminException>(() => empty.copy("/errors/taken", false, null, null));
				Assert.Throws<nBaseAdminException>(() => empty.copy(false, attr, null, null));
				// A queue copied onto a channel's name is refused in the same way.
				Assert.Throws<nBaseAdminException>(() => queue(node, "/errors/queue").copy("/errors/taken", false, null, null));

				publish(node, source, 3);
				waitFor(() => source.getCurrentNumberOfEvents() == 3, "the status to count the source's events");
				// with events the destination is made on the first one, and the caller who waits is told
				Assert.Throws<nBaseAdminException>(() => source.copy("/errors/taken", true, null, null));
				// The taken channel still reports a last EID of -1 after the failed copy, so none
				// of the source's events reached it.
				Assert.Equal(-1, node.getSession().findChannel(taken.getAttributes()).getLastEID());
			}
			finally
			{
				node.close();
				server.stop();
			}
		}
	}
}
