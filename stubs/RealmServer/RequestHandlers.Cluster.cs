// A stand-in for the realm server: its answers to cluster requests and its talk with the other members.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using com.lanritro.foundation.fbase;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase.events;
using nChannelAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;

namespace stubs.RealmServer
{
	/// <summary>
	/// nClusterRequest (102) keeps the realm's cluster record (RealmState.Cluster.cs): create (with
	/// the conversion of its stores, polled by command 2), add member (passed on to the other members
	/// as an nClusterEvent), insert (the joining realm takes the record of the realm it joins
	/// through), delete member, destroy, site updates, and the status (20). Every admin session is
	/// told of each change (the request itself inside an nAdminContainer) and, as nClusterEvents, of
	/// the master and the realm's state when they change and of its lattice member at every check.
	/// The realm checks whether the other members are reachable (nClusterEvent sPing, answered with
	/// their lattice member) after each change and every sClusterCheckInterval ms, through a client
	/// session to each, opened at the address its realm map gives.
	/// </summary>
	public partial class RequestHandlers
	{
		/// <summary>How often (ms) the realm asks the other members whether they are reachable.</summary>
		public const int sClusterCheckInterval = 1000;
		/// <summary>The error text nClusterNode.destroy tolerates from a realm that left already.</summary>
		public const string sNotActive = "Is not active on this realm";

		private readonly Dictionary<string, nSession> myClusterPeers = new Dictionary<string, nSession>(StringComparer.OrdinalIgnoreCase);
		private readonly object myClusterCheckLock = new object();
		private Timer myClusterCheck;
		private bool isClusterClosed;
		private string myPushedCluster;
		private string myPushedMaster;
		private int myPushedState;

		/// <summary>
		/// A cluster request from an admin session. A request sent with no request id (a site update
		/// nobody waits for) gets no reply.
		/// </summary>
		private nEvent cluster(nClusterRequest request)
		{
			startClusterCheck();
			nEvent reply;
			switch (request.getCommand())
			{
				case nClusterRequest.sGetMembers:
					nClusterRequest status = new nClusterRequest(nClusterRequest.sGetMembers);
					myState.fillClusterStatus(status);
					return status;
				case nClusterRequest.sCreate:
					reply = createCluster(request);
					break;
				case nClusterRequest.sConverting:
					reply = convertStore(request);
					break;
				case nClusterRequest.sAddMember:
					reply = addClusterMember(request, true);
					break;
				case nClusterRequest.sInsertRequest:
					reply = joinCluster(request);
					break;
				case nClusterRequest.sDelMember:
					reply = deleteClusterMember(request);
					break;
				case nClusterRequest.sDestroy:
					reply = leaveCluster(request);
					break;
				case nClusterRequest.sUpdate:
					reply = updateSite(request);
					break;
				default:
					return unsupported(request);
			}
			checkCluster(true);
			return request.getRequestId() == 0 ? null : reply;
		}

		/// <summary>
		/// An nClusterEvent from another member: sPing is answered with this realm's lattice member
		/// (and its cluster's name); sConfigRequest carries a member added through that realm.
		/// </summary>
		private nEvent clusterEvent(nClusterEvent evt)
		{
			startClusterCheck();
			switch (evt.getCommand())
			{
				case nClusterEvent.sPing:
					nClusterEvent status = new nClusterEvent(nClusterEvent.sStatus, myState.getLatticeMember());
					status.Name = myState.getClusterName();
					status.setSource(myState.getName());
					return status;
				case nClusterEvent.sConfigRequest:
					nClusterRequest added = evt.getEvent() as nClusterRequest;
					if (added == null || added.getCommand() != nClusterRequest.sAddMember || !Equals(added.getClusterName(), myState.getClusterName()))
					{
						return new nSecurity("Cluster " + (added == null ? null : added.getClusterName()) + " " + sNotActive);
					}
					nEvent reply = addClusterMember(added, false);
					return reply is nSecurity ? reply : new nClusterEvent(nClusterEvent.sAck, evt);
				default:
					return unsupported(evt);
			}
		}

		/// <summary>
		/// Makes this realm a cluster of one. The flag asks for the realm's stores to be converted to
		/// cluster stores: the reply then says "converting" (command 2), and each poll converts one.
		/// </summary>
		private nEvent createCluster(nClusterRequest request)
		{
			string name = request.getClusterName();
			if (name == null)
			{
				return new nSecurity("A cluster needs a name");
			}
			if (!myState.createCluster(name, request.getDeleteStore()))
			{
				return new nSecurity("Realm " + myState.getName() + " is already part of cluster " + myState.getClusterName());
			}
			clusterChanged(new nClusterRequest(nClusterRequest.sCreate, name), "created cluster " + name);
			return new nClusterRequest(myState.isConverting() ? nClusterRequest.sConverting : nClusterRequest.sCreate, name);
		}

		/// <summary>
		/// One poll of a conversion (command 2): the next store becomes a cluster store (the admin
		/// sessions are told of its new attributes) and the reply, command 2 again, carries the
		/// progress; once none is left the reply is command 1.
		/// </summary>
		private nEvent convertStore(nClusterRequest request)
		{
			nChannelAttributes before;
			string progress;
			ChannelRecord store = myState.convertNextStore(out before, out progress);
			if (store == null)
			{
				return new nClusterRequest(nClusterRequest.sCreate, myState.getClusterName());
			}
			pushAdmin(new com.lanritro.nirvana.nAdmin.events.nChangeAttributes(before, ChannelRequests.copy(store.getAttributes())));
			log("Cluster> converted store " + store.getName() + " of " + myState.getName() + " to a cluster store");
			nClusterRequest reply = new nClusterRequest(nClusterRequest.sConverting, myState.getClusterName());
			reply.setRemoteRealmName(progress);
			return reply;
		}

		/// <summary>
		/// Adds a member (command 10, no cluster name: the realm's own cluster). Sent by an admin
		/// session (passOn) the addition is passed on to the other members.
		/// </summary>
		private nEvent addClusterMember(nClusterRequest request, bool passOn)
		{
			string name = myState.getClusterName();
			string realm = request.getRemoteRealmName();
			if (name == null || realm == null || !myState.addClusterMember(realm, request.canBeMaster()))
			{
				return new nSecurity("Realm " + myState.getName() + " is not part of a cluster");
			}
			clusterChanged(new nClusterRequest(nClusterRequest.sAddMember, name, secureRealm(realm)), "added " + realm + " to cluster " + name);
			if (passOn)
			{
				nClusterRequest added = new nClusterRequest(nClusterRequest.sAddMember, name, secureRealm(realm));
				added.setMasterOrDeleteStoreFlag(request.canBeMaster());
				foreach (string peer in myState.getClusterPeers())
				{
					if (!peer.Equals(realm, StringComparison.OrdinalIgnoreCase))
					{
						tellPeer(peer, added);
					}
				}
			}
			return new nClusterRequest(nClusterRequest.sAddMember, name, secureRealm(realm));
		}

		/// <summary>
		/// This realm joins the cluster through a member (command 15): it takes that member's record
		/// (asked for through a session to it), with itself in it.
		/// </summary>
		private nEvent joinCluster(nClusterRequest request)
		{
			string name = request.getClusterName();
			string through = request.getRemoteRealmName();
			nClusterRequest record = null;
			try
			{
				nSession session = peerSession(through);
				record = session == null ? null : session.writeEvent(new nClusterRequest(nClusterRequest.sGetMembers)) as nClusterRequest;
			}
			catch (nBaseClientException e)
			{
				fLogger.log.report(fLog.WARN, "RealmServer " + myState.getName() + ": no cluster record from " + through + ": " + e.Message);
			}
			if (record == null || name == null || !name.Equals(record.getClusterName()))
			{
				return new nSecurity("Realm " + through + " is not reachable or not part of cluster " + name);
			}
			if (!myState.joinCluster(name, record.getClusterMembers(), request.canBeMaster()))
			{
				return new nSecurity("Realm " + myState.getName() + " is already part of cluster " + myState.getClusterName());
			}
			clusterChanged(new nClusterRequest(nClusterRequest.sInsertRequest, name, secureRealm(myState.getName())), "joined cluster " + name + " through " + through);
			return new nClusterRequest(nClusterRequest.sInsertRequest, name, secureRealm(through));
		}

		/// <summary>
		/// Removes another realm from the cluster (command 30).
		/// </summary>
		private nEvent deleteClusterMember(nClusterRequest request)
		{
			string name = request.getClusterName();
			string realm = request.getRemoteRealmName();
			if (name == null || !name.Equals(myState.getClusterName()))
			{
				return new nSecurity("Cluster " + name + " " + sNotActive);
			}
			if (!myState.removeClusterMember(realm))
			{
				return new nSecurity("Realm " + realm + " is not a member of cluster " + name);
			}
			closePeer(realm);
			log("Cluster> removed " + realm + " from cluster " + name);
			return new nClusterRequest(nClusterRequest.sDelMember, name, secureRealm(realm));
		}

		/// <summary>
		/// This realm leaves the named cluster (command 40: the member deleted, or the cluster
		/// destroyed); with the flag its cluster stores are deleted.
		/// </summary>
		private nEvent leaveCluster(nClusterRequest request)
		{
			string name = request.getClusterName();
			if (!myState.leaveCluster(name))
			{
				return new nSecurity("Cluster " + name + " " + sNotActive);
			}
			closePeers();
			if (request.getDeleteStore())
			{
				foreach (ChannelRecord store in myState.getChannels())
				{
					if (store.getAttributes().isClusterWide() && myState.removeChannel(store))
					{
						pushAdmin(new nDeleteChannel(ChannelRequests.copy(store.getAttributes())));
					}
				}
			}
			clusterChanged(new nClusterRequest(nClusterRequest.sDestroy, name), "left cluster " + name);
			return new nClusterRequest(nClusterRequest.sDestroy, name);
		}

		/// <summary>
		/// A site update (command 50): a member into a site (or out of any, no site named), or the
		/// site's prime flag (realm "*").
		/// </summary>
		private nEvent updateSite(nClusterRequest request)
		{
			string name = request.getClusterName();
			if (name == null || !name.Equals(myState.getClusterName()))
			{
				return new nSecurity("Cluster " + name + " " + sNotActive);
			}
			if (!myState.setClusterSite(request.getRemoteRealmName(), request.getSiteName(), request.isPrimeSite()))
			{
				return new nSecurity("Realm " + request.getRemoteRealmName() + " is not a member of cluster " + name + ", or no site " + request.getSiteName());
			}
			nClusterRequest update = new nClusterRequest(nClusterRequest.sUpdate, name);
			update.setRemoteRealmName(request.getRemoteRealmName());
			update.setSiteName(request.getSiteName());
			update.setPrimeSite(request.isPrimeSite());
			clusterChanged(update, request.getSiteName() == null ? request.getRemoteRealmName() + " left its site in cluster " + name
				: "site " + request.getSiteName() + " of cluster " + name + ": " + request.getRemoteRealmName() + (request.isPrimeSite() ? ", prime" : ""));
			return update;
		}

		/// <summary>
		/// Tells the admin sessions and the realm log of a change to the record.
		/// </summary>
		private void clusterChanged(nClusterRequest change, string text)
		{
			pushAdmin(change);
			log("Cluster> " + myState.getName() + " " + text);
		}

		/// <summary>
		/// Asks the other members whether they are reachable, then tells the admin sessions of what
		/// changed: the master (nClusterEvent sMaster) and this realm's state (sStateChange); its
		/// lattice member (sStatus) goes out every time. Waits for a check under way unless wait is
		/// false, in which case it does nothing then.
		/// </summary>
		private void checkCluster(bool wait)
		{
			if (wait)
			{
				Monitor.Enter(myClusterCheckLock);
			}
			else if (!Monitor.TryEnter(myClusterCheckLock))
			{
				return;
			}
			try
			{
				if (isClusterClosed)
				{
					return;
				}
				foreach (string peer in myState.getClusterPeers())
				{
					ping(peer);
				}
				string signature = myState.getClusterSignature();
				nLatticeMember lattice = myState.getLatticeMember();
				if (signature == null)
				{
					myPushedCluster = null;
					myPushedMaster = null;
					myPushedState = 0;
					return;
				}
				if (signature.Equals(myPushedCluster))
				{
					if (lattice != null)
					{
						// the status goes out with every check, as a heartbeat
						pushAdmin(new nClusterEvent(nClusterEvent.sStatus, lattice));
					}
					return;
				}
				myPushedCluster = signature;
				string master = myState.getClusterMaster();
				if (!Equals(master, myPushedMaster))
				{
					myPushedMaster = master;
					pushAdmin(new nClusterEvent(nClusterEvent.sMaster, master));
					log("Cluster> " + myState.getName() + " sees " + (master == null ? "no master" : master + " as master"));
				}
				int state = myState.getClusterState();
				if (state != myPushedState)
				{
					myPushedState = state;
					nClusterEvent change = new nClusterEvent(nClusterEvent.sStateChange, stateName(state));
					change.setSource(myState.getName());
					pushAdmin(change);
				}
				lattice = myState.getLatticeMember();
				if (lattice != null)
				{
					pushAdmin(new nClusterEvent(nClusterEvent.sStatus, lattice));
				}
			}
			finally
			{
				Monitor.Exit(myClusterCheckLock);
			}
		}

		/// <summary>
		/// The state's name as nClusterStatus.getState gives it.
		/// </summary>
		private static string stateName(int state)
		{
			switch (state)
			{
				case RealmState.sClusterMasterState:
					return "Master";
				case RealmState.sClusterSlaveState:
					return "Slave";
				default:
					return "Online";
			}
		}

		/// <summary>
		/// Asks a member whether it is reachable and in this cluster, and records the answer.
		/// </summary>
		private void ping(string peer)
		{
			bool online = false;
			bool canBeMaster = false;
			try
			{
				nSession session = peerSession(peer);
				if (session != null && session.isConnected())
				{
					nClusterEvent ping = new nClusterEvent(nClusterEvent.sPing, myState.getClusterName());
					ping.setSource(myState.getName());
					nClusterEvent answer = session.writeEvent(ping) as nClusterEvent;
					if (answer != null && answer.getUpdate() != null && Equals(answer.Name, myState.getClusterName()))
					{
						online = true;
						canBeMaster = answer.getUpdate().canBeMaster();
					}
				}
			}
			catch (nBaseClientException e)
			{
				fLogger.log.report(fLog.DEBUG, "RealmServer " + myState.getName() + ": member " + peer + " did not answer: " + e.Message);
			}
			myState.setClusterMemberState(peer, online, canBeMaster);
		}

		/// <summary>
		/// Passes a change on to another member (inside an nClusterEvent); a member that cannot be
		/// reached misses it (logged).
		/// </summary>
		private void tellPeer(string peer, nClusterRequest change)
		{
			try
			{
				nSession session = peerSession(peer);
				if (session == null)
				{
					throw new nRealmUnreachableException("no address");
				}
				nClusterEvent evt = new nClusterEvent(nClusterEvent.sConfigRequest, change);
				evt.setSource(myState.getName());
				nEvent answer = session.writeEvent(evt);
				if (!(answer is nClusterEvent))
				{
					throw new nUnexpectedResponseException(answer is nSecurity ? ((nSecurity) answer).getMessage() : "no acknowledgement");
				}
			}
			catch (nBaseClientException e)
			{
				fLogger.log.report(fLog.WARN, "RealmServer " + myState.getName() + ": member " + peer + " was not told of the change: " + e.Message);
			}
		}

		/// <summary>
		/// The session to another member (opened at the first use, at the addresses the realm map
		/// gives for it), or null when it cannot be opened now.
		/// </summary>
		private nSession peerSession(string peer)
		{
			lock (myClusterPeers)
			{
				nSession session;
				if (isClusterClosed || peer == null)
				{
					return null;
				}
				if (myClusterPeers.TryGetValue(peer, out session))
				{
					return session;
				}
				string[] urls = myState.getRealmAddresses(peer);
				if (urls == null || urls.Length == 0)
				{
					return null;
				}
				session = new nSession(new nSessionAttributes(urls), (NetworkCredential) null);
				try
				{
					session.init(true);
				}
				catch (nBaseClientException e)
				{
					session.close();
					fLogger.log.report(fLog.DEBUG, "RealmServer " + myState.getName() + ": member " + peer + " is not reachable: " + e.Message);
					return null;
				}
				myClusterPeers[peer] = session;
				return session;
			}
		}

		private void closePeer(string peer)
		{
			nSession session;
			lock (myClusterPeers)
			{
				if (!myClusterPeers.TryGetValue(peer, out session))
				{
					return;
				}
				myClusterPeers.Remove(peer);
			}
			session.close();
		}

		private void closePeers()
		{
			List<nSession> sessions;
			lock (myClusterPeers)
			{
				sessions = new List<nSession>(myClusterPeers.Values);
				myClusterPeers.Clear();
			}
			foreach (nSession session in sessions)
			{
				session.close();
			}
		}

		/// <summary>
		/// Starts asking the members every sClusterCheckInterval ms (once).
		/// </summary>
		private void startClusterCheck()
		{
			lock (myClusterPeers)
			{
				if (myClusterCheck == null && !isClusterClosed)
				{
					myClusterCheck = new Timer(checkClusterNow, null, sClusterCheckInterval, sClusterCheckInterval);
				}
			}
		}

		/// <summary>
		/// A check of the timer's (skipped while one is under way); a failure is logged.
		/// </summary>
		private void checkClusterNow(object unused)
		{
			try
			{
				checkCluster(false);
			}
			catch (Exception e)
			{
				fLogger.log.report(fLog.WARN, "RealmServer " + myState.getName() + ": cluster check failed: " + e.Message);
			}
		}

		/// <summary>
		/// Stops the checks and closes the sessions to the other members.
		/// </summary>
		private void closeCluster()
		{
			Timer check;
			lock (myClusterPeers)
			{
				isClusterClosed = true;
				check = myClusterCheck;
				myClusterCheck = null;
			}
			if (check != null)
			{
				check.Dispose();
			}
			lock (myClusterCheckLock)
			{
				closePeers();
			}
		}

		private static com.lanritro.nirvana.nbase.nSecureRealm secureRealm(string name)
		{
			return new com.lanritro.nirvana.nbase.nSecureRealm(name, null);
		}
	}
}
