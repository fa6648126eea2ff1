/*
 * Tests the admin API's listeners against RealmServer instances started in each test. They cover
 * the realm log, plugin access, error and log lines, audit records including replay to a late
 * listener, and connection listeners at realm and channel level. They also cover removing a
 * connection, and check that listeners taken off an nAdminSession are not renewed when it
 * reconnects. Each session connects under its own user name, so records can be matched on the user
 * part of the subject. The recording classes here store what they are told under locks or in
 * volatile fields, and the tests' waitFor conditions read them. Sessions are closed and servers
 * stopped in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Threading;
using com.lanritro.foundation.fbase;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nAdminAPI;
using stubs.RealmServer;
using Xunit;
using static nAdminAPI.Tests.TestRealm;
using nConnectionListener = com.lanritro.nirvana.nAdminAPI.nConnectionListener;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// Listeners for the realm's log, plugin logs, audit trail and connections, and removing a
	/// connection, against a stand-in realm server (issue 9).
	/// </summary>
	public class ListenerTests
	{
		private static string address(RealmServer server)
		{
			return "nsp://127.0.0.1:" + server.getPort();
		}

		private static nRealmNode connect(RealmServer server, string user)
		{
			// Each user connects with an empty password, and the user name alone tells the
			// sessions apart in listener records.
			return new nRealmNode(new nSessionAttributes(address(server)), new NetworkCredential(user, ""));
		}

		private static nChannelAttributes attributes(string name)
		{
			nChannelAttributes attr = new nChannelAttributes();
			attr.setName(name);
			attr.setType(1);
			return attr;
		}

		/// <summary>
		/// The lines a log listener heard.
		/// </summary>
		private sealed class Lines : nLogListener, fLoggerListener
		{
			/// <summary>
			/// Lines serves as both a log listener and a logger listener, so this one list collects
			/// whatever report receives from either.
			/// </summary>
			private readonly List<string> myLines = new List<string>();

			public void report(string message)
			{
				lock (myLines)
				{
					myLines.Add(message);
				}
			}

			internal bool heard(string text)
			{
				lock (myLines)
				{
					// The match is by substring, so "/logged/mine" matches any line that contains
					// that path anywhere.
					return myLines.Exists(delegate (string line) { return line.Contains(text); });
				}
			}
		}

		private sealed class Audits : nAuditListener
		{
			private readonly List<nAuditEvent> myEvents = new List<nAuditEvent>();

			public void audit(nAuditEvent evt)
			{
				lock (myEvents)
				{
					myEvents.Add(evt);
				}
			}

			internal nAuditEvent find(string objectName, int operation)
			{
				lock (myEvents)
				{
					// Returns the first record whose object name and operation code both match, or
					// null when there is none yet; waitFor conditions depend on that null.
					return myEvents.Find(delegate (nAuditEvent evt) { return evt.getObjectName() == objectName && evt.getOperation() == operation; });
				}
			}
		}

		/// <summary>
		/// The connections a connection listener was told of, by subject, and those it was told left.
		/// </summary>
		private sealed class Connections : nConnectionListener
		{
			/// <summary>
			/// Both lists are guarded by the lock on myAdded, so add, del and both lookups are
			/// serialized on one object.
			/// </summary>
			private readonly List<nConnectionDetails> myAdded = new List<nConnectionDetails>();
			private readonly List<nConnectionDetails> myGone = new List<nConnectionDetails>();

			public void add(nConnectionDetails details)
			{
				lock (myAdded)
				{
					myAdded.Add(details);
				}
			}

			public void del(nConnectionDetails details)
			{
				lock (myAdded)
				{
					myGone.Add(details);
				}
			}

			internal nConnectionDetails added(string user)
			{
				lock (myAdded)
				{
					return myAdded.Find(delegate (nConnectionDetails details) { return details.getSubject()[0].StartsWith(user + "@"); });
				}
			}

			internal nConnectionDetails gone(string user)
			{
				lock (myAdded)
				{
					// Null entries in the departed list are skipped before their subject is read.
					return myGone.Find(delegate (nConnectionDetails details) { return details != null && details.getSubject()[0].StartsWith(user + "@"); });
				}
			}
		}

		private sealed class Drops : nReconnectHandler
		{
			/// <summary>
			/// The flag is volatile because the reconnect handler sets it, while a waitFor
			/// condition on the test's side reads it.
			/// </summary>
			internal volatile bool wasDropped;

			public void disconnected(nSession session)
			{
				wasDropped = true;
			}

			public void reconnected(nSession session)
			{
			}
		}

		[Fact]
		public void logListenerHearsAChannelAnotherSessionMadeAndNothingOnceRemoved()
		{
			RealmServer server = new RealmServer("listenerTestsLog", 0);
			server.start();
			nRealmNode node = connect(server, "watcher");
			nRealmNode other = connect(server, "maker");
			try
			{
				Lines lines = new Lines();
				node.addLogListener(lines);
				// the session's requests are carried out in order: its channel's line tells that the
				// listener is there
				node.createChannel(attributes("logged/mine"));
				waitFor(() => lines.heard("/logged/mine"), "the line of the node's own channel");
				other.createChannel(attributes("logged/first"));
				waitFor(() => lines.heard("/logged/first"), "the line of the channel made");

				// Once removed, the first listener must not hear the channel that the other
				// session makes next; this is asserted at the end.
				node.delLogListener(lines);
				other.createChannel(attributes("logged/second"));
				// rolling the log and the audit file leaves a new listener hearing the log
				node.rollLogFile();
				node.rollAuditFile();
				Lines later = new Lines();
				node.addLogListener(later);
				node.createChannel(attributes("logged/again"));
				waitFor(() => later.heard("/logged/again"), "the new listener's line");
				// This is asserted only after the new listener has heard its own line, which gives
				// any line about the second channel time to reach the removed listener.
				Assert.False(lines.heard("/logged/second"));
			}
			finally
			{
				node.close();
				other.close();
				server.stop();
			}
		}

		[Fact]
		public void pluginListenersHearTheirTaggedLinesAndRemovingThePluginLogListenerLeavesTheAccessListener()
		{
			RealmServer server = new RealmServer("listenerTestsPlugin", 0);
			server.start();
			nRealmNode node = connect(server, "watcher");
			nRealmNode other = connect(server, "visitor");
			try
			{
				Lines log = new Lines();
				Lines access = new Lines();
				Lines errors = new Lines();
				Lines plugins = new Lines();
				node.addLogListener(log);
				node.addPluginAccessListener(access);
				node.addPluginErrorListener(errors);
				node.addPluginLogListener(plugins);
				// Stopping the nsp0 interface should give a plugin log line that names it.
				node.getInterfaceManager().stopInterface(node.getInterfaceManager().findInterface("nsp0").getInterface());
				waitFor(() => plugins.heard("nsp0"), "the plugin line of the interface stopped");
				node.delPluginLogListener(plugins);

				// Removing an entry that the realm lacks throws, and the plugin error listener
				// should get a line naming that entry.
				Assert.ThrowsAny<nBaseAdminException>(() => other.removeRealmACLEntry(new nRealmACLEntry("nobody@nowhere")));
				waitFor(() => errors.heard("nobody@nowhere"), "the error line");
				// Closing the visitor's session should give an access line with its subject, and
				// the realm log listener should hear it too.
				other.close();
				waitFor(() => access.heard("visitor@127.0.0.1"), "the access line of the visitor leaving");
				Assert.True(log.heard("visitor@127.0.0.1"));
				// Each plugin listener hears only its own kind of line: the error stays out of the
				// access lines, and the plugin log listener, already removed, hears nothing of the
				// visitor.
				Assert.False(access.heard("nobody@nowhere"));
				Assert.False(plugins.heard("visitor@127.0.0.1"));
			}
			finally
			{
				node.close();
				other.close();
				server.stop();
			}
		}

		[Fact]
		public void auditListenerGetsAnAclChangeWithItsSubjectAndPermissionsAndAReplayingListenerGetsItLater()
		{
			RealmServer server = new RealmServer("listenerTestsAudit", 0);
			server.start();
			nRealmNode node = connect(server, "auditor");
			nRealmNode changer = connect(server, "changer");
			nRealmNode late = connect(server, "late");
			try
			{
				Audits audits = new Audits();
				node.addAuditListener(audits);
				// the request has no reply: the session's next request is carried out after it
				node.getSession().getChannels();
				nRealmACLEntry entry = new nRealmACLEntry("tester@box");
				// The entry is added with channel management, then modified to add realm
				// configuration. The change record must therefore carry an old value with channel
				// management only, and a new value with both rights.
				entry.setManageChannels(true);
				changer.addRealmACLEntry(entry);
				entry.setConfigureRealm(true);
				changer.modRealmACLEntry(entry);
				// The object name is the realm name and the entry's subject, joined by a colon.
				string name = "listenerTestsAudit:tester@box";
				waitFor(() => audits.find(name, nAuditEvent.sChange) != null, "the record of the modified entry");
				nAuditEvent modified = audits.find(name, nAuditEvent.sChange);
				Assert.Equal("changer@127.0.0.1", modified.getSubject());
				Assert.Equal("REALMACL", modified.getObjectString());
				Assert.True(((nRealmACLEntry) modified.getOldValue()).canManageChannels() && !((nRealmACLEntry) modified.getOldValue()).canConfigureRealm());
				Assert.True(((nRealmACLEntry) modified.getNewValue()).canManageChannels() && ((nRealmACLEntry) modified.getNewValue()).canConfigureRealm());
				// The addition is looked up under sModify and must report CREATE as its operation
				// string.
				Assert.Equal("CREATE", audits.find(name, nAuditEvent.sModify).getOperationString());

				Audits replayed = new Audits();
				// The true argument asks for earlier records. The late session was connected from
				// the start but adds its listener only now, so the record it gets can come only
				// from that replay.
				late.addAuditListener(replayed, true);
				waitFor(() => replayed.find(name, nAuditEvent.sChange) != null, "the replayed record");
				Assert.Equal("changer@127.0.0.1", replayed.find(name, nAuditEvent.sChange).getSubject());
			}
			finally
			{
				node.close();
				changer.close();
				late.close();
				server.stop();
			}
		}

		[Fact]
		public void connectionListenersHearASessionConnectSubscribeToAChannelAndLeave()
		{
			RealmServer server = new RealmServer("listenerTestsConnections", 0);
			server.start();
			nRealmNode node = connect(server, "watcher");
			nSession visitor = null;
			try
			{
				nConfigGroup global = node.findConfigGroup("GlobalValues");
				// A 200 ms status broadcast makes the counters of the connection details arrive
				// quickly enough for the wait below.
				global.find("StatusBroadcast").Value = "200";
				node.commitConfig(global);
				nLeafNode leaf = node.createChannel(attributes("watched/channel"));
				Connections realm = new Connections();
				Connections channel = new Connections();
				node.addConnectionListener(realm);
				// The channel exists before this call, so the listener added to all leaf nodes
				// covers it.
				node.addConnectionListenerToAllLeafNodes(channel);
				Assert.True(node.hasConnectionListener());

				visitor = new nSession(new nSessionAttributes(address(server)), new NetworkCredential("visitor", ""));
				visitor.init(false);
				waitFor(() => realm.added("visitor") != null, "the visitor's connection");
				nConnectionDetails details = realm.added("visitor");
				Assert.Equal("nsp", details.getProtocol());
				// The same details object is read again; its counters change as status updates
				// arrive.
				waitFor(() => details.getEventsReceived() > 0, "the connection's counters from the status stream");

				nChannel subscribed = visitor.findChannel(leaf.getAttributes());
				subscribed.addSubscriber(new Ignored(), 0);
				waitFor(() => channel.added("visitor") != null, "the visitor on the channel");
				// A subscriber's connection details at channel level name the channel with its
				// leading slash.
				Assert.Equal("/watched/channel", ((nChannelConnectionDetails) channel.added("visitor")).getChannel());

				visitor.close();
				waitFor(() => realm.gone("visitor") != null && channel.gone("visitor") != null, "the visitor leaving");
				// The visitor closed its own session, so the departure is marked as closed by the
				// client. The removed connection in a later test is marked the opposite way.
				Assert.True(realm.gone("visitor").wasClosedByClient());
			}
			finally
			{
				if (visitor != null)
				{
					// The visitor is closed a second time here, when the test reached its close.
					visitor.close();
				}
				node.close();
				server.stop();
			}
		}

		private sealed class Ignored : nEventListener
		{
			public void go(nConsumeEvent evt)
			{
			}
		}

		[Fact]
		public void aChannelsConnectionListenerHearsEverySubscriberGoWhenTheRealmDisconnects()
		{
			RealmServer server = new RealmServer("listenerTestsDisconnect", 0);
			server.start();
			nRealmNode node = connect(server, "watcher");
			List<nSession> visitors = new List<nSession>();
			try
			{
				nLeafNode leaf = node.createChannel(attributes("watched/channel"));
				Connections realm = new Connections();
				Connections channel = new Connections();
				node.addConnectionListener(realm);
				// This listener is on the leaf alone, not on every leaf node, so only this
				// channel's subscribers are reported to it.
				leaf.addListener(channel);
				foreach (string user in new string[] { "first", "second" })
				{
					nSession visitor = new nSession(new nSessionAttributes(address(server)), new NetworkCredential(user, ""));
					visitors.Add(visitor);
					visitor.init(false);
					visitor.findChannel(leaf.getAttributes()).addSubscriber(new Ignored(), 0);
				}
				waitFor(() => channel.added("first") != null && channel.added("second") != null, "both subscribers on the channel");
				// only the channel's listener is left to be told who went
				node.delConnectionListener(realm);
				// Stopping the server ends every session, and each subscriber's departure must
				// reach the channel listener. The finally block stops the server again.
				server.stop();
				waitFor(() => channel.gone("first") != null && channel.gone("second") != null, "the channel's listener to hear both go");
			}
			finally
			{
				foreach (nSession visitor in visitors)
				{
					visitor.close();
				}
				node.close();
				server.stop();
			}
		}

		[Fact]
		public void removeConnectionDropsThatSessionAndAListenerAddedAgainHearsOnlyTheSessionsThere()
		{
			RealmServer server = new RealmServer("listenerTestsRemove", 0);
			server.start();
			nRealmNode node = connect(server, "watcher");
			nRealmNode other = connect(server, "other");
			Drops drops = new Drops();
			// Drops is passed as the reconnect handler, so the session reports to it when its
			// connection is dropped from the server side.
			nSession visitor = new nSession(new nSessionAttributes(address(server)), drops, new NetworkCredential("visitor", ""));
			try
			{
				Connections removed = new Connections();
				Connections before = new Connections();
				other.addConnectionListener(removed);
				node.addConnectionListener(before);
				visitor.init(false);
				waitFor(() => removed.added("visitor") != null && before.added("visitor") != null, "the visitor's connection");
				// This listener is removed before the removal, so it must not hear the visitor go;
				// that is asserted at the end.
				node.delConnectionListener(before);

				// The connection id comes from the details that the other session's listener
				// received.
				node.removeConnection(removed.added("visitor").getId());
				waitFor(() => drops.wasDropped && !visitor.isConnected(), "the visitor's session to see its connection dropped");
				waitFor(() => removed.gone("visitor") != null, "the listener to hear the visitor gone");
				// The connection was removed by the realm, not by the visitor, so it is not marked
				// as closed by the client.
				Assert.False(removed.gone("visitor").wasClosedByClient());

				Connections again = new Connections();
				node.addConnectionListener(again);
				// A listener added now is told of the connections that already exist, which means
				// watcher and other but not the removed visitor.
				waitFor(() => again.added("watcher") != null && again.added("other") != null, "the sessions there are");
				Assert.Null(again.added("visitor"));
				Assert.Null(before.gone("visitor"));
			}
			finally
			{
				visitor.close();
				node.close();
				other.close();
				server.stop();
			}
		}

		/// <summary>
		/// What a session-level connection listener and audit listener were told.
		/// </summary>
		private sealed class SessionListener : com.lanritro.nirvana.nAdmin.nConnectionListener, fAuditListener
		{
			/// <summary>
			/// One counter is shared by the connection callbacks and the audit callback, so any
			/// call to either listener role raises it. It is volatile because waitFor conditions
			/// read it.
			/// </summary>
			internal volatile int myCount;

			public void newConnection(string connectionId, com.lanritro.foundation.security.fSubject subject, string filter, string protocol)
			{
				myCount++;
			}

			public void delConnection(string connectionId, bool clientClose)
			{
				myCount++;
			}

			public void report(com.lanritro.foundation.io.fBaseEvent evt)
			{
				myCount++;
			}
		}

		private static int configurationRequests(RealmServer server, string subject)
		{
			// Each log entry that contains the subject followed by " nConfiguration: done" is
			// counted as one configuration fetch by that subject.
			return server.getState().getLog().getEntries().FindAll(delegate (string line) { return line.Contains(subject + " nConfiguration: done"); }).Count;
		}

		[Fact]
		public void listenersRemovedFromTheAdminSessionAreNotRenewedWhenItReconnects()
		{
			RealmServer server = new RealmServer("listenerTestsRenew", 0);
			server.start();
			nRealmNode node = connect(server, "watcher");
			nRealmNode other = connect(server, "maker");
			try
			{
				// The cast gives access to the session-level listener methods, which take the
				// SessionListener and Lines types.
				nAdminSession session = (nAdminSession) node.getSession();
				Lines lines = new Lines();
				SessionListener connections = new SessionListener();
				SessionListener audits = new SessionListener();
				session.addConnectionListener(connections);
				// The test waits for at least one connection callback before removing the
				// listener, so told below is a settled baseline.
				waitFor(() => connections.myCount > 0, "the connections there are");
				session.delConnectionListener(connections);
				session.addLogListener(lines);
				session.delLogListener(lines);
				// The false argument is used here, unlike the replaying true in the audit test.
				session.addAuditListener(audits, false);
				session.delAuditListener(audits);
				Connections realm = new Connections();
				other.addConnectionListener(realm);
				waitFor(() => realm.added("watcher") != null, "the watcher's connection");
				int told = connections.myCount;
				int fetched = configurationRequests(server, "watcher@127.0.0.1");
				// the node fetched the configuration once, when it connected
				Assert.Equal(1, fetched);

				// the session is dropped and reconnects, then renews the listeners it holds, after
				// fetching the configuration again
				other.removeConnection(realm.added("watcher").getId());
				// The reconnect counts as done once the configuration has been fetched again and
				// the node reports itself connected.
				waitFor(() => configurationRequests(server, "watcher@127.0.0.1") > fetched && node.isConnected(), "the reconnect");
				// A new channel gives a log line and an audit record, and the configuration change
				// that follows gives a later event to wait for.
				other.createChannel(attributes("renewed/first"));
				nConfigGroup global = other.findConfigGroup("GlobalValues");
				global.find("StatusBroadcast").Value = "4000";
				other.commitConfig(global);
				// the watcher's events come through one queue in order: the configuration change comes
				// after the channel's log line and audit record
				waitFor(() => node.findConfigGroup("GlobalValues").find("StatusBroadcast").Value == "4000", "the configuration change at the watcher");
				// None of the three listeners may have been renewed: there is no log line, the
				// connection count is unchanged and there are no audit calls.
				Assert.False(lines.heard("/renewed/first"));
				Assert.Equal(told, connections.myCount);
				Assert.Equal(0, audits.myCount);
			}
			finally
			{
				node.close();
				other.close();
				server.stop();
			}
		}
	}
}
