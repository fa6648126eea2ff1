/*
 * Tests channel and queue creation, lookup and deletion, counters carried by the status stream,
 * and realm diagnostics against a RealmServer that each test starts for itself. Stores created
 * through one node are checked on a second node, on nRealmAdmin or through the status stream,
 * waiting where the change arrives asynchronously. Tests that read the status stream first call
 * broadcastOften, which shortens the broadcast interval, so the waits end within a few status
 * rounds. The nested classes count observer notices and read the record count out of
 * "ChannelStatus" events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nAdminAPI;
using stubs.RealmServer;
using Xunit;
using static nAdminAPI.Tests.TestRealm;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// Channels and queues, the status stream's statistics and diagnostics, against a stand-in
	/// realm server (issue 5).
	/// </summary>
	[Collection(RealmRegistryCollection.sName)]
	public class ChannelTests
	{
		/// <summary>
		/// Channel attributes with the given name, capacity (max events) and TTL, and type 1.
		/// </summary>
		private static nChannelAttributes attributes(string name, int capacity, long ttl)
		{
			nChannelAttributes attr = new nChannelAttributes();
			attr.setName(name);
			attr.setMaxEvents(capacity);
			attr.setTTL(ttl);
			attr.setType(1);
			return attr;
		}

		/// <summary>
		/// Makes the stand-in send its status stream every 200 ms, as a caller changes it.
		/// </summary>
		private static void broadcastOften(nRealmNode node)
		{
			// The interval is changed in the realm's "GlobalValues" group and committed, and the
			// status thread reads it again at least every 250 ms, so the 200 ms rounds begin
			// within that time.
			nConfigGroup global = node.findConfigGroup("GlobalValues");
			global.find("StatusBroadcast").Value = "200";
			node.commitConfig(global);
		}

		[Fact]
		public void channelAndQueueUnderAFolderAreSeenFromASecondNodeAndDeletesGo()
		{
			RealmServer server = new RealmServer("channelTestsCreate", 0);
			server.start();
			nRealmNode first = connect(server);
			nRealmNode second = connect(server);
			try
			{
				Stopwatch watch = Stopwatch.StartNew();
				nLeafNode channel = first.createChannel(attributes("folder/sub/channel", 10, 5000), 0);
				// the wait for the server's notice ended when it came, not at its timeout
				Assert.True(watch.ElapsedMilliseconds < nConstants.getEVENTWAIT(), "create waited " + watch.ElapsedMilliseconds + " ms");
				nLeafNode queue = first.createQueue(attributes("folder/queue", 20, 0));
				// createChannel returns the same node object that the node's tree holds, not a
				// separate copy.
				Assert.Same(channel, first.findNode("folder/sub/channel"));
				Assert.True(queue.isQueue());
				waitFor(() => second.findNode("folder/sub/channel") != null && second.findNode("folder/queue") != null, "the second node to see both");
				// Creating "folder/sub/channel" also creates the folder "folder/sub", which the
				// second node sees as a container.
				Assert.IsType<nContainer>(second.findNode("folder/sub"));
				nLeafNode seen = (nLeafNode) second.findNode("folder/sub/channel");
				Assert.True(seen.isChannel());
				// The capacity and TTL given at creation reach the second node unchanged.
				Assert.Equal(10, seen.getAttributes().getMaxEvents());
				Assert.Equal(5000, seen.getAttributes().getTTL());
				first.delLeafNode(channel);
				// The first node deleted the channel itself, so it drops the channel at once, with
				// no wait.
				Assert.Null(first.findNode("folder/sub/channel"));
				((nLeafNode) second.findNode("folder/queue")).remove(false);
				waitFor(() => second.findNode("folder/sub/channel") == null && first.findNode("folder/queue") == null && second.findNode("folder/queue") == null,
					"both nodes to see the deletes");
			}
			finally
			{
				first.close();
				second.close();
				server.stop();
			}
		}

		[Fact]
		public void creatingAnExistingNameGivesTheErrorAndLeavesTheNodes()
		{
			RealmServer server = new RealmServer("channelTestsExisting", 0);
			server.start();
			nRealmNode node = connect(server);
			nRealmAdmin admin = new nRealmAdmin(new nSessionAttributes(server.getAddress()));
			try
			{
				node.createChannel(attributes("dup/channel", 0, 0));
				// with or without the leading "/", it is the same name
				Assert.Throws<nNameSpaceConflictException>(() => admin.createQueue(attributes("/dup/channel", 0, 0)));
				Assert.Throws<nNameSpaceConflictException>(() => node.createChannel(attributes("dup/channel", 5, 0)));
				// The refused creates leave one channel, no queue, and the first channel's
				// capacity of 0 rather than the 5 of the second attempt.
				Assert.Equal(1, node.getNoOfChannels());
				Assert.Equal(0, node.getNoOfQueues());
				Assert.Equal(0, ((nLeafNode) node.findNode("dup/channel")).getAttributes().getMaxEvents());
				// an ACL that names one subject twice, in two cases, gives the error too
				nACL acl = nLeafNode.createACL();
				acl.add(new nChannelACLEntry("Reader@box"));
				acl.add(new nChannelACLEntry("reader@box"));
				nChannel channel = node.getSession().findChannel(((nLeafNode) node.findNode("dup/channel")).getAttributes());
				Assert.Throws<nBaseAdminException>(() => admin.setACL(acl, channel));
			}
			finally
			{
				admin.close();
				node.close();
				server.stop();
			}
		}

		[Fact]
		public void findingANodeGoesOnPastAFolderToTheStoresAfterIt()
		{
			RealmServer server = new RealmServer("channelTestsFind", 0);
			server.start();
			nRealmNode node = connect(server);
			try
			{
				// in "find", the folder "folder" comes after the store "first" and before the store
				// "leaf" and the folder "more"
				node.createChannel(attributes("find/first", 0, 0));
				node.createChannel(attributes("find/folder/inner", 0, 0));
				node.createChannel(attributes("find/leaf", 0, 0));
				nLeafNode last = node.createChannel(attributes("find/more/last", 0, 0));
				// findNode is given the leaf itself and must return that same instance after
				// passing the folders before it.
				Assert.Same(last, node.findNode(last, true));
			}
			finally
			{
				node.close();
				server.stop();
			}
		}

		[Fact]
		public void nodeMadeWithoutAsynchronousUpdatesLetsItsStoresGoWhenClosed()
		{
			RealmServer server = new RealmServer("channelTestsNoUpdates", 0);
			server.start();
			nRealmNode node;
			// The flag is static, so it is set back in a finally block; otherwise nodes connected
			// later in the same process would be made without asynchronous updates.
			nRealmNode.setAsyncUpdateFlag(false);
			try
			{
				node = connect(server);
			}
			finally
			{
				nRealmNode.setAsyncUpdateFlag(true);
			}
			try
			{
				node.createChannel(attributes("quiet/channel", 0, 0));
				Assert.Equal(1, node.getNoOfChannels());
				node.close();
				// Closing the node drops the stores it held, so its channel count falls from 1 to
				// 0.
				Assert.Equal(0, node.getNoOfChannels());
			}
			finally
			{
				node.close();
				server.stop();
			}
		}

		[Fact]
		public void afterACreateTheStatusStreamCountsTheChannelAndTheRealmGettersShowIt()
		{
			RealmServer server = new RealmServer("channelTestsStream", 0);
			server.start();
			nRealmNode node = connect(server);
			ChannelStatusCounter stream = new ChannelStatusCounter();
			nSession session = new nSession(new nSessionAttributes(server.getAddress()), (NetworkCredential) null);
			try
			{
				broadcastOften(node);
				// Initialising the session with a data-stream listener makes it a data stream, so
				// it receives the status rounds.
				session.init(stream);
				// The counter starts at -1, so a count of 0 means a round without channels has
				// arrived, not merely that no round has come yet.
				waitFor(() => stream.getCount() == 0, "a status round without channels");
				node.createChannel(attributes("counted/channel", 0, 0));
				waitFor(() => stream.getCount() == 1, "a status round with the new channel");
				Notified realm = new Notified();
				node.addObserver(realm);
				waitFor(() => realm.getCount() > 0, "the realm node's observer");
				Assert.Equal(200, node.getUpdateInterval());
				// Two connections are open: the node's session and the data-stream session.
				Assert.Equal(2, node.getCurrentConnections());
				Assert.Equal(nConstants.milliToDateTime(server.getStartTime()), node.getStartTime());
				Assert.True(node.getServerTime() >= node.getStartTime());
				// Free memory is the working set minus the managed heap, floored at 0, so it
				// cannot exceed the total: with 100 MB total and a 30 MB heap, free is 70 MB.
				Assert.True(node.getNoOfThreads() > 0 && node.getTotalMemory() >= node.getFreeMemory());
			}
			finally
			{
				session.close();
				node.close();
				server.stop();
			}
		}

		[Fact]
		public void leafCountersFollowPublishPurgeAndFreeUnusedSpace()
		{
			RealmServer server = new RealmServer("channelTestsCounters", 0);
			server.start();
			nRealmNode node = connect(server);
			try
			{
				broadcastOften(node);
				// The channel is created with 5 as its second argument, and the test expects three
				// published events to take the ids 5, 6 and 7.
				nLeafNode leaf = node.createChannel(attributes("stats/channel", 0, 0), 5);
				Notified observer = new Notified();
				leaf.addObserver(observer);
				nChannel channel = node.getSession().findChannel(leaf.getAttributes());
				nTransaction tx = nTransactionFactory.create(new nTransactionAttributes(channel));
				List<nConsumeEvent> events = new List<nConsumeEvent>();
				for (int i = 0; i < 3; i++)
				{
					events.Add(new nConsumeEvent(null, new byte[10]));
				}
				tx.publish(events);
				// The events reach the channel only when the transaction commits.
				tx.commit();
				waitFor(() => leaf.getLastEID() == 7 && leaf.getCurrentNumberOfEvents() == 3 && leaf.getTotalPublished() == 3, "the published events");
				Assert.True(observer.getCount() > 0);
				// The used space before the purge is kept as the baseline that freeUnusedSpace
				// must shrink.
				long used = leaf.getUsedSpace();
				// Purging ids 5 and 6 leaves only event 7, so the current count falls to 1.
				channel.purgeEvents(5, 6);
				waitFor(() => leaf.getCurrentNumberOfEvents() == 1, "the purge");
				leaf.freeUnusedSpace();
				waitFor(() => leaf.getUsedSpace() < used, "the unused space to be released");
			}
			finally
			{
				node.close();
				server.stop();
			}
		}

		[Fact]
		public void statusAndTransactionChannelChangesReachTheChannelsTheyName()
		{
			RealmServer server = new RealmServer("channelTestsRealmStores", 0);
			server.start();
			nRealmNode first = connect(server);
			nRealmNode second = null;
			try
			{
				// The assertions below read 50 and 70 back as the capacities and 120000 as the
				// transaction channel's TTL.
				first.changeStatusChannel(1, 60000, 50);
				first.changeTransactionChannel(1, 120000, 70);
				// the session's requests are answered in order: this reply comes after both changes
				first.getSession().getChannels();
				// The second node connects only after the reply to getChannels, so it reads the
				// changed channels.
				second = connect(server);
				nAdminSession session = (nAdminSession) second.getSession();
				Assert.Equal(50, session.findStatusChannel().getChannelAttributes().getMaxEvents());
				Assert.Equal(70, session.findTXChannel().getChannelAttributes().getMaxEvents());
				Assert.Equal(120000, session.findTXChannel().getChannelAttributes().getTTL());
			}
			finally
			{
				first.close();
				if (second != null)
				{
					second.close();
				}
				server.stop();
			}
		}

		[Fact]
		public void scheduledThreadListNamesTheRealmServersThreads()
		{
			RealmServer server = new RealmServer("channelTestsThreads", 0);
			server.start();
			nRealmNode node = connect(server);
			try
			{
				nThreadEntry[] threads = node.getRealmScheduledThreadList();
				// The server names its session reader threads and its status thread with the
				// "RealmServer" prefix, so at least one entry must carry it.
				Assert.Contains(threads, delegate (nThreadEntry entry) { return entry != null && entry.Name.StartsWith("RealmServer"); });
			}
			finally
			{
				node.close();
				server.stop();
			}
		}

		/// <summary>
		/// Counts the observer's notices.
		/// </summary>
		private sealed class Notified : IObserver
		{
			/// <summary>
			/// update and getCount may run on different threads, so the count is increased with
			/// Interlocked and read with Volatile.
			/// </summary>
			private int myCount;

			public void update(Observable o, object arg)
			{
				Interlocked.Increment(ref myCount);
			}

			internal int getCount()
			{
				return Volatile.Read(ref myCount);
			}
		}

		/// <summary>
		/// A data-stream listener that keeps the record count of the last "ChannelStatus" event
		/// (-1 before the first).
		/// </summary>
		private sealed class ChannelStatusCounter : nDataStreamListener
		{
			private int myCount = -1;

			public void onMessage(nConsumeEvent evt)
			{
				// Only "ChannelStatus" events count; the other status events are ignored.
				if ("ChannelStatus".Equals(evt.getProperties().getString("Name")))
				{
					// The "Data" bytes start with the int record count written before the records,
					// so reading that int alone gives the count without decoding any record.
					fEventInputStream eis = new fEventInputStream(new MemoryStream(evt.getProperties().getByteArray("Data")));
					Volatile.Write(ref myCount, eis.readInt());
				}
			}

			internal int getCount()
			{
				return Volatile.Read(ref myCount);
			}
		}
	}
}
