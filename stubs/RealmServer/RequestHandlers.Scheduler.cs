// A stand-in for the realm server: its answers to the admin session's own requests (schedulers,
// client timeouts, join information).
using System;
using System.Collections;
using com.lanritro.foundation.configuration;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase;
using com.lanritro.nirvana.nbase.events;

namespace stubs.RealmServer
{
	/// <summary>
	/// Requests only nAdminSession sends: schedulers (nSchedulerRequest), the client timeouts
	/// (nTimeOutUpdate, kept in the ClientTimeoutValues configuration group) and the realm's joins
	/// (nGetJoin).
	/// </summary>
	public partial class RequestHandlers
	{
		/// <summary>The configuration group the client timeouts are kept in.</summary>
		public const string sClientTimeoutGroup = "ClientTimeoutValues";
		/// <summary>The group's keys, in the order nTimeOutUpdate carries the values.</summary>
		private static readonly string[] sClientTimeoutKeys = { "EventTimeout", "DisconnectWait", "TransactionPublishTimeout", "KeepAliveInterval",
			"LowWaterMark", "HighWaterMark", "PublishBlockTime", "AccessWait", "PushWait" };

		/// <summary>
		/// Schedulers: add keeps the script under the name it declares (a script that declares none,
		/// or a name already kept, fails), delete forgets the named one (an unknown name fails), get
		/// lists them (name and source lines, the current configuration). Sessions are told of an add
		/// or a delete. The realm is in no cluster, so the cluster-wide flag changes nothing.
		/// </summary>
		private nEvent scheduler(nSchedulerRequest request)
		{
			switch (request.getCommand())
			{
				case nSchedulerRequest.sAdd:
					string name = RealmState.getSchedulerName(request.getScheduler());
					if (name == null)
					{
						return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "The scheduler script declares no name (scheduler name { ... })");
					}
					if (!myState.addScheduler(name, request.getScheduler()))
					{
						return new nExceptionEvent(nExceptionFactory.NAME_SPACE_CONFLICT, "Realm " + myState.getName() + " has a scheduler " + name + " already");
					}
					pushAdmin(new nSchedulerRequest(request.getScheduler(), request.getSubject(), request.isClusterWide()));
					return request;
				case nSchedulerRequest.sDel:
					if (request.getScheduler() == null || !myState.removeScheduler(request.getScheduler()))
					{
						return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "Realm " + myState.getName() + " has no scheduler " + request.getScheduler());
					}
					pushAdmin(new nSchedulerRequest(request.getScheduler()));
					return request;
				case nSchedulerRequest.sGet:
					nSchedulerRequest reply = new nSchedulerRequest();
					reply.setCurrentConfig(myState.getSchedulers());
					return reply;
				default:
					return unsupported(request);
			}
		}

		/// <summary>
		/// The client timeouts: each value goes to its ClientTimeoutValues key, as a configuration
		/// change (values out of a key's bounds are ignored), so every session is told of the group.
		/// </summary>
		private nEvent clientTimeouts(nTimeOutUpdate request)
		{
			long[] values = request.getValues();
			fConfigObject change = new fConfigObject(sClientTimeoutGroup, null, false);
			for (int i = 0; i < sClientTimeoutKeys.Length; i++)
			{
				change.changeKeyValuePair(sClientTimeoutKeys[i], values[i].ToString(), true);
			}
			ArrayList changes = new ArrayList();
			changes.Add(change);
			changeConfiguration(new nConfiguration(53, changes));
			return request;
		}

		/// <summary>
		/// The joins of the realm's channels: source, destination (and its realm when it is another
		/// one), selector, hop count, purge and archival flags.
		/// </summary>
		private nEvent joinInformation()
		{
			ArrayList joins = new ArrayList();
			foreach (ChannelRecord record in myState.getChannels())
			{
				foreach (JoinRecord join in record.getJoins())
				{
					string destination = join.getLocal() != null ? join.getLocal().getName() : join.getRemote().getName();
					string realm = join.getLocal() != null ? null : join.getRemote().getRealm().getName();
					joins.Add(new nJoinInfo(record.getName(), destination, realm, join.getSelector(), join.getHopCount(), join.allowPurge(), join.getArchival()));
				}
			}
			nGetJoin reply = new nGetJoin();
			reply.setJoinInfo(joins);
			return reply;
		}
	}
}
