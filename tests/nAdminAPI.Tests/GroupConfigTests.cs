/*
 * Each test runs inside run, which starts a RealmServer, connects the nodes, and always closes
 * them and stops the server afterwards. Changes are made through the first node and awaited on the
 * second with waitFor, because they arrive asynchronously. A node connected afterwards shows what
 * the server itself kept. The tests cover group membership, nested groups, a realm ACL entry tied
 * to a group, and committing or refusing configuration values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdminAPI;
using stubs.RealmServer;
using Xunit;
using static nAdminAPI.Tests.TestRealm;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// Security groups and the realm's configuration, through a realm node (issue 7).
	/// </summary>
	public class GroupConfigTests
	{
		/// <summary>
		/// Starts a stand-in realm, connects nodeCount nodes to it, runs the job and closes them all.
		/// </summary>
		private static void run(string realm, int nodeCount, Action<RealmServer, nRealmNode[]> job)
		{
			RealmServer server = new RealmServer(realm, 0);
			server.start();
			List<nRealmNode> nodes = new List<nRealmNode>();
			try
			{
				// Nodes connect one after another. If a connect throws, the finally block still
				// closes the nodes already in the list.
				while (nodes.Count < nodeCount)
				{
					nodes.Add(connect(server));
				}
				job(server, nodes.ToArray());
			}
			finally
			{
				nodes.ForEach(node => node.close());
				server.stop();
			}
		}

		private static List<string> memberNames(nRealmNode node, string group)
		{
			nSecurityGroup held = node.getSecurityGroupManager().getGroup(group);
			// Returns null for an absent group and otherwise the member names in sorted order, so
			// callers can compare them as one joined string.
			return held == null ? null : held.getMembers().Select(m => m.getName()).OrderBy(n => n).ToList();
		}

		[Fact]
		public void groupsAndMembersChangeOnEveryNode()
		{
			run("groupConfigTestsGroups", 2, (server, nodes) =>
			{
				nSecurityGroupManager manager = nodes[0].getSecurityGroupManager();
				manager.registerSecurityGroup("operators");
				manager.registerSecurityGroup("night");
				manager.registerGroupMember("operators", new nSubject("alice@desk"));
				manager.registerGroupMember(manager.getGroup("operators"), new nSecurityGroup("night"));
				// The group may not yet exist on the second node, so a null list is replaced with
				// an empty one before joining.
				waitFor(() => "alice@desk,night".Equals(string.Join(",", memberNames(nodes[1], "operators") ?? new List<string>())), "the second node to see both members");
				// The nested member must arrive as an nSecurityGroup, not as a plain subject.
				Assert.True(nodes[1].getSecurityGroupManager().getGroup("operators").getMembers().Single(m => m.getName() == "night") is nSecurityGroup);

				// "Operators" differs from an existing group only in case, and it is refused.
				Assert.Throws<nSecurityException>(() => manager.registerSecurityGroup("Operators"));
				Assert.Throws<nSecurityException>(() => manager.registerGroupMember("nobody", new nSubject("bob@desk")));

				manager.removeSecurityGroupMember("operators", "alice@desk");
				waitFor(() => "night".Equals(string.Join(",", memberNames(nodes[1], "operators"))), "the member to go on the second node");
				manager.deregisterSecurityGroup("night");
				// Deregistering the nested group must also drop it from the members of
				// "operators", leaving that list empty.
				waitFor(() => nodes[1].getSecurityGroupManager().getGroup("night") == null && memberNames(nodes[1], "operators").Count == 0, "the nested group to go on the second node");
				waitFor(() => manager.getGroup("night") == null, "the nested group to go on the first node");
				// A fresh node reads its groups from the server, so "operators" alone shows what
				// the server kept.
				nRealmNode later = connect(server);
				Assert.Equal(new[] { "operators" }, later.getSecurityGroupManager().getGroups().Select(g => g.getName()));
				later.close();
			});
		}

		[Fact]
		public void deletingAGroupDropsItsRealmAclEntry()
		{
			run("groupConfigTestsAcl", 1, (server, nodes) =>
			{
				nodes[0].getSecurityGroupManager().registerSecurityGroup("auditors");
				nRealmACLEntry entry = new nRealmACLEntry(new nSecurityGroup("auditors"));
				entry.setAccessTheRealm(true);
				nodes[0].addRealmACLEntry(entry);
				waitFor(() => nodes[0].getACLs().contains("auditors"), "the group's realm ACL entry");

				nodes[0].getSecurityGroupManager().deregisterSecurityGroup("auditors");
				waitFor(() => !nodes[0].getACLs().contains("auditors"), "the entry to go from the node");
				nRealmNode later = connect(server);
				Assert.False(later.getACLs().contains("auditors"));
				// The "*@*" entry remains, so only the group's own entry was removed.
				Assert.True(later.getACLs().contains("*@*"));
				later.close();
			});
		}

		[Fact]
		public void committedValueReachesEveryNode()
		{
			run("groupConfigTestsCommit", 2, (server, nodes) =>
			{
				nConfigGroup global = nodes[0].getConfigGroup("GlobalValues");
				global.find("StatusBroadcast").Value = "700";
				nodes[0].commitConfig(global);
				// getUpdateInterval follows the committed StatusBroadcast value, and both nodes
				// must show 700.
				waitFor(() => nodes[1].getConfigGroup("GlobalValues").find("StatusBroadcast").Value == "700" && nodes[1].getUpdateInterval() == 700, "the second node to follow the commit");
				Assert.Equal(700, nodes[0].getUpdateInterval());

				// a commit from the other node keeps the value it was told of
				nConfigGroup otherGlobal = nodes[1].getConfigGroup("GlobalValues");
				otherGlobal.find("MaxNoOfConnections").Value = "50";
				nodes[1].commitConfig(otherGlobal);
				waitFor(() => nodes[0].getConfigGroup("GlobalValues").find("MaxNoOfConnections").Value == "50", "the first node to follow the second commit");
				nRealmNode later = connect(server);
				// The second commit sent the whole group from the second node, which had already
				// received 700. StatusBroadcast therefore still reads 700 on a fresh node.
				Assert.Equal("700", later.getConfigGroup("GlobalValues").find("StatusBroadcast").Value);
				later.close();
			});
		}

		[Fact]
		public void outOfRangeValueAndReadOnlyGroupAreRefused()
		{
			run("groupConfigTestsRefused", 1, (server, nodes) =>
			{
				nConfigEntry interval = nodes[0].getConfigGroup("GlobalValues").find("StatusBroadcast");
				Assert.Equal(100, interval.getMin());
				// 99 is one below the minimum of 100 and is refused, so the entry keeps its
				// earlier "5000".
				Assert.Throws<nAdminIllegalArgumentException>(() => interval.Value = "99");
				Assert.Equal("5000", interval.Value);
				nConfigGroup environment = nodes[0].getConfigGroup("EnvironmentConfig");
				// EnvironmentConfig refuses both setting an entry and committing the group.
				Assert.Throws<nConfigurationException>(() => environment.find("OSName").Value = "other");
				Assert.Throws<nConfigurationException>(() => nodes[0].commitConfig(environment));
			});
		}
	}
}
