/*
 * Tests realm, channel, queue and folder ACLs against a RealmServer that each test starts for
 * itself under its own realm name. Each test changes an ACL through one path (a node, nRealmAdmin
 * or a local nACL) and reads it back through another, waiting where the change reaches another
 * node asynchronously. The finally blocks close every node and admin and stop the server even when
 * an assertion fails. The xUnit collection attribute keeps these tests from running in parallel
 * with the others in RealmRegistryCollection.
 */
using System;
using System.Diagnostics;
using System.Threading;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdminAPI;
using stubs.RealmServer;
using Xunit;
using static nAdminAPI.Tests.TestRealm;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// The realm's, a channel's or queue's and a folder's ACL, changed through one node and read back
	/// through another and through nRealmAdmin (issue 6).
	/// </summary>
	[Collection(RealmRegistryCollection.sName)]
	public class AclTests
	{
		/// <summary>
		/// Channel attributes with the given name, a capacity of 10 events and type 1, shared by
		/// the channel and the queue in the store test.
		/// </summary>
		private static nChannelAttributes attributes(string name)
		{
			nChannelAttributes attr = new nChannelAttributes();
			attr.setName(name);
			attr.setMaxEvents(10);
			attr.setType(1);
			return attr;
		}

		/// <summary>
		/// An entry whose only right set here is read; the other rights keep whatever the
		/// constructor gives them.
		/// </summary>
		private static nChannelACLEntry reader(string subject)
		{
			nChannelACLEntry entry = new nChannelACLEntry(subject);
			entry.setRead(true);
			return entry;
		}

		/// <summary>
		/// True only for an ACL of exactly one entry naming the subject: an ACL holding "*@*" and
		/// "x@y" gives false because its size is 2.
		/// </summary>
		private static bool holdsOnly(nACL acl, string subject)
		{
			return acl.size() == 1 && acl.contains(subject);
		}

		[Fact]
		public void realmAndGroupEntriesAddedModifiedAndRemovedReachASecondNode()
		{
			// The server is given port 0, and the nsp URL for nRealmAdmin is built from getPort,
			// so the test needs no fixed port.
			RealmServer server = new RealmServer("aclTestsRealmEntries", 0);
			server.start();
			nRealmNode first = connect(server);
			nRealmNode second = null;
			nRealmAdmin admin = new nRealmAdmin(new nSessionAttributes("nsp://127.0.0.1:" + server.getPort()));
			try
			{
				nRealmACLEntry user = new nRealmACLEntry("Tester@box");
				user.setManageChannels(true);
				nRealmACLEntry group = new nRealmACLEntry(new nSecurityGroup("operators"));
				group.setConfigureRealm(true);
				// an entry made from another for a new subject has rights of its own
				nRealmACLEntry copied = new nRealmACLEntry("copied@box", user);
				// Clearing the right on the copy must leave user's manage-channels right set; the
				// check on "Tester@box" after the second node connects relies on this.
				copied.setManageChannels(false);
				first.addRealmACLEntry(user);
				first.addRealmACLEntry(group);
				first.addRealmACLEntry(copied);
				// a node that connects now reads them from the realm's ACL
				second = connect(server);
				// The three entries were added before the second node connected, so it must find
				// them when it reads the ACL.
				Assert.True(second.getACLs().contains("Tester@box") && second.getACLs().contains("operators"));
				Assert.True(((nRealmACLEntry) second.getACLs().find("Tester@box")).canManageChannels());
				Assert.False(((nRealmACLEntry) second.getACLs().find("copied@box")).canManageChannels());
				Assert.True(second.getACLs().find("operators").isGroup());

				// The user entry is changed through the node and the group entry through
				// nRealmAdmin, so both paths must reach the second node.
				user.setManageChannels(false);
				user.setConfigureRealm(true);
				first.modRealmACLEntry(user);
				group.setManageJoins(true);
				admin.modRealmACLEntry(group);
				// The second node is already connected, so the changes arrive later and the test
				// waits for them instead of asserting at once.
				waitFor(() => ((nRealmACLEntry) second.getACLs().find("Tester@box")).canConfigureRealm()
					&& ((nRealmACLEntry) second.getACLs().find("operators")).canManageJoins(), "the modified entries");
				// A right that was cleared must also reach the second node, not only the rights
				// that were added.
				Assert.False(((nRealmACLEntry) second.getACLs().find("Tester@box")).canManageChannels());

				// the subject named in another case is the realm's entry
				first.removeRealmACLEntry(new nRealmACLEntry("tester@BOX"));
				first.removeRealmACLEntry(group);
				waitFor(() => !second.getACLs().contains("Tester@box") && !second.getACLs().contains("operators"), "the removed entries");
				// "*@*" was never added in this test, so it is the entry a fresh realm holds, and
				// removing the other entries leaves it.
				Assert.True(second.getACLs().contains("*@*"));
			}
			finally
			{
				admin.close();
				first.close();
				if (second != null)
				{
					second.close();
				}
				server.stop();
			}
		}

		[Fact]
		public void realmAclSetFromAFreshNodeAndASubjectRemovedFromItReachTheOtherNode()
		{
			RealmServer server = new RealmServer("aclTestsRealmSet", 0);
			server.start();
			nRealmNode first = connect(server);
			nRealmNode second = connect(server);
			try
			{
				nRealmACLEntry everyone = new nRealmACLEntry("*@*");
				everyone.setAccessTheRealm(true);
				nACL acl = nRealmNode.createACL();
				acl.add(everyone);
				acl.add(new nRealmACLEntry("Mixed@Case"));
				// first has not read its ACL before
				first.setACLs(acl);
				// setACLs replaces the whole realm ACL, so the second node sees exactly two
				// entries, and "*@*" keeps only the rights of the entry sent, in which manage
				// channels was never set.
				waitFor(() => second.getACLs().size() == 2 && second.getACLs().contains("Mixed@Case")
					&& !((nRealmACLEntry) second.getACLs().find("*@*")).canManageChannels(), "the realm ACL set");

				// The ACL is edited locally and written back whole; after the removal the first
				// node must see only "*@*".
				nACL held = second.getACLs();
				held.remove("Mixed@Case");
				second.setACLs(held);
				waitFor(() => holdsOnly(first.getACLs(), "*@*"), "the entry removed");
			}
			finally
			{
				first.close();
				second.close();
				server.stop();
			}
		}

		[Fact]
		public void removingAnAbsentEntryOrAddingAPresentOneIsRefusedAndGivesTheApiErrors()
		{
			RealmServer server = new RealmServer("aclTestsAbsent", 0);
			server.start();
			nRealmNode node = connect(server);
			try
			{
				// Through the server, any nBaseAdminException subtype passes (ThrowsAny); on a
				// local nACL the exact nACLEntryNotFoundException type is required (Throws).
				Assert.ThrowsAny<nBaseAdminException>(() => node.removeRealmACLEntry(new nRealmACLEntry("nobody@nowhere")));
				Assert.Throws<nACLEntryNotFoundException>(() => node.getACLs().remove("nobody@nowhere"));
				// A fresh realm already holds "*@*", so adding it again is a duplicate in both
				// paths.
				Assert.ThrowsAny<nBaseAdminException>(() => node.addRealmACLEntry(new nRealmACLEntry("*@*")));
				Assert.Throws<nDuplicateACLEntryException>(() => node.getACLs().add(new nRealmACLEntry("*@*")));
				// The refused calls leave the realm's ACL as a fresh realm holds it.
				Assert.True(holdsOnly(node.getACLs(), "*@*"));
			}
			finally
			{
				node.close();
				server.stop();
			}
		}

		[Fact]
		public void channelQueueAndFolderAclsReadBackThroughNodesAndRealmAdmin()
		{
			RealmServer server = new RealmServer("aclTestsStores", 0);
			server.start();
			nRealmNode node = connect(server);
			nRealmAdmin admin = new nRealmAdmin(new nSessionAttributes("nsp://127.0.0.1:" + server.getPort()));
			try
			{
				// The stores are created through nRealmAdmin, so the node learns of them
				// asynchronously and has to wait before findNode returns them.
				nChannel channel = admin.createChannel(attributes("acl/prices/channel"));
				nQueue queue = admin.createQueue(attributes("acl/prices/queue"));
				waitFor(() => node.findNode("acl/prices/channel") != null && node.findNode("acl/prices/queue") != null, "the stores");
				nLeafNode channelNode = (nLeafNode) node.findNode("acl/prices/channel");
				nLeafNode queueNode = (nLeafNode) node.findNode("acl/prices/queue");

				nACL acl = nLeafNode.createACL();
				nChannelACLEntry held = reader("reader@box");
				acl.add(held);
				// an entry made from another for a new subject has rights of its own
				nChannelACLEntry purger = new nChannelACLEntry("purger@box", held);
				purger.setRead(false);
				purger.setPurge(true);
				acl.add(purger);
				// The ACL is set through nRealmAdmin and read back through the node's leaf.
				admin.setACL(acl, channel);
				waitFor(() => channelNode.getACLs().size() == 2 && channelNode.getACLs().contains("purger@box"), "the channel's ACL");
				Assert.True(((nChannelACLEntry) channelNode.getACLs().find("reader@box")).canRead());
				Assert.False(((nChannelACLEntry) channelNode.getACLs().find("reader@box")).canPurge());
				Assert.False(((nChannelACLEntry) channelNode.getACLs().find("purger@box")).canRead());

				acl = nLeafNode.createACL();
				acl.add(reader("popper@box"));
				// Set through the queue's node and read through nRealmAdmin with no wait, so the
				// set must be complete when setACLs returns.
				queueNode.setACLs(acl);
				Assert.True(holdsOnly(admin.getACL(queue), "popper@box"));

				acl = nLeafNode.createACL();
				acl.add(reader("writer@box"));
				((nContainer) node.findNode("acl/prices")).setACL(acl);
				Assert.True(holdsOnly(channelNode.getACLs(), "writer@box") && holdsOnly(queueNode.getACLs(), "writer@box"));
				Assert.True(holdsOnly(admin.getACL(channel), "writer@box") && holdsOnly(admin.getACL(queue), "writer@box"));

				// an entry for the folder's channels only
				((nContainer) node.findNode("acl")).addACLEntry(reader("extra@box"), true, false, false);
				Assert.True(channelNode.getACLs().contains("extra@box") && admin.getACL(channel).contains("extra@box"));
				// The flags given to addACLEntry leave the queue out, so neither the node nor
				// nRealmAdmin may show the entry on it.
				Assert.False(queueNode.getACLs().contains("extra@box") || admin.getACL(queue).contains("extra@box"));
			}
			finally
			{
				admin.close();
				node.close();
				server.stop();
			}
		}
	}
}
