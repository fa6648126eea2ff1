// A stand-in for the realm server: its audit trail (a record of each change a caller makes) and the sessions that listen to it.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using com.lanritro.foundation.configuration;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase.events;
using nAdminId = com.lanritro.nirvana.nAdmin.events.nId;
using nAuditRecord = com.lanritro.nirvana.nAdminAPI.nAuditEvent;
using nChannelAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;
using nId = com.lanritro.nirvana.nbase.events.nId;

namespace stubs.RealmServer
{
	/// <summary>
	/// The audit trail: each change a caller makes is a record (nAuditEvent 78) whose dictionary holds
	/// the keys nAdminAPI.nAuditEvent reads: TS (the time as text) and TSB (ms since 1970), SUB (the
	/// caller's subject), OBJ (what changed), TYPE and OP (its indexes of the object and operation
	/// names), and for an ACL change OLD and NEW (the subject's permissions before and after, 0 where
	/// it had no entry). A change is told by what the handlers push to the admin sessions
	/// (pushAdmin), or, for ACLs, by comparing every ACL before and after the request (ACL requests
	/// run one at a time for that). OBJ names a store by its name, a join "source -> destination",
	/// an ACL entry "holder:subject" (the holder being the realm's name or the store's), other objects
	/// by their kind and name ("interface nsp0", "group admins", "configuration GlobalValues",
	/// "realm other"), and a change of another kind by its event's class. A session that sent
	/// nAuditEvent with the listener flag gets every later record, and first, when it asks for replay,
	/// the records of the current audit file.
	/// </summary>
	public partial class RequestHandlers
	{
		private readonly List<ServerConnection> myAuditListeners = new List<ServerConnection>();
		/// <summary>Held while an ACL request runs, so that its comparison sees only its own changes.</summary>
		private readonly object myAclChangeLock = new object();

		/// <summary>
		/// nAuditEvent with the listener flag set: the session gets the audit records from now on,
		/// after those of the current audit file when it asks for replay; without the flag, no more.
		/// Nothing is answered (the request is not synchronous).
		/// </summary>
		private nEvent auditListener(ServerConnection con, nAuditEvent request)
		{
			lock (myAuditListeners)
			{
				myAuditListeners.Remove(con);
				if (request.addListener())
				{
					if (request.replay())
					{
						foreach (nAuditEvent record in myState.getAudit().getEntries())
						{
							con.send(record);
						}
					}
					myAuditListeners.Add(con);
				}
			}
			noteForLog(!request.addListener() ? "audit listener removed" : request.replay() ? "audit listener added, audit file replayed" : "audit listener added");
			return null;
		}

		/// <summary>
		/// Forgets a session's audit listener (its connection closed).
		/// </summary>
		private void forgetAuditListener(ServerConnection con)
		{
			lock (myAuditListeners)
			{
				myAuditListeners.Remove(con);
			}
		}

		/// <summary>
		/// nChannelMaintenance with rollAudit: starts a new audit file, which the log tells of.
		/// </summary>
		private nEvent rollAudit()
		{
			string previous;
			string current;
			lock (myAuditListeners)
			{
				previous = myState.getAudit().getName();
				current = myState.getAudit().roll();
			}
			log("Audit file " + current + " started after " + previous);
			return null;
		}

		/// <summary>
		/// Before a request that changes ACLs: waits for any other such request to end, then notes
		/// every ACL as it is.
		/// </summary>
		private void beginAudit(RequestContext context, nEvent request)
		{
			if (isAclRequest(request.getId()))
			{
				Monitor.Enter(myAclChangeLock);
				context.myAclsBefore = myState.snapshotAcls();
			}
		}

		/// <summary>
		/// The requests (and pushed changes) that change ACLs of the realm or its stores; their records
		/// come from comparing the ACLs before and after the request.
		/// </summary>
		private static bool isAclRequest(int id)
		{
			switch (id)
			{
				case nAdminId.SECURITY_REQUEST_NODE_ID:
				case nAdminId.CHANNEL_SET_ACL_ID:
				case nAdminId.REALM_SET_ACL_ID:
				case nAdminId.CONTAINER_SET_ACL_ID:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// After the request: an ACL request has a record for each entry it added, changed or removed.
		/// </summary>
		private void endAudit(RequestContext context)
		{
			if (context.myAclsBefore == null)
			{
				return;
			}
			try
			{
				RealmState.AclSnapshot after = myState.snapshotAcls();
				compareAcls(context, myState.getName(), nAuditRecord.sRealmACL, context.myAclsBefore.myRealm, after.myRealm);
				foreach (KeyValuePair<ChannelRecord, Dictionary<string, long>> store in after.myStores)
				{
					Dictionary<string, long> before;
					context.myAclsBefore.myStores.TryGetValue(store.Key, out before);
					compareAcls(context, store.Key.getName(), store.Key.isQueue() ? nAuditRecord.sQueueACL : nAuditRecord.sChanACL, before, store.Value);
				}
			}
			finally
			{
				Monitor.Exit(myAclChangeLock);
			}
		}

		private void compareAcls(RequestContext context, string holder, int type, Dictionary<string, long> before, Dictionary<string, long> after)
		{
			if (before != null)
			{
				foreach (KeyValuePair<string, long> entry in before)
				{
					long now;
					if (!after.TryGetValue(entry.Key, out now))
					{
						record(context, type, nAuditRecord.sDelete, holder + ":" + entry.Key, entry.Value, 0);
					}
					else if (now != entry.Value)
					{
						record(context, type, nAuditRecord.sChange, holder + ":" + entry.Key, entry.Value, now);
					}
				}
			}
			foreach (KeyValuePair<string, long> entry in after)
			{
				if (before == null || !before.ContainsKey(entry.Key))
				{
					// nAuditEvent's sModify is the operation it names CREATE
					record(context, type, nAuditRecord.sModify, holder + ":" + entry.Key, 0, entry.Value);
				}
			}
		}

		/// <summary>
		/// The records of a change pushed to the admin sessions while a caller's request is handled
		/// (a push made for no request is no caller's change). ACL changes are recorded when their
		/// request ends.
		/// </summary>
		private void audit(nEvent change)
		{
			RequestContext context = sRequest;
			if (context == null || isAclRequest(change.getId()))
			{
				return;
			}
			switch (change.getId())
			{
				case nId.CHANNEL_CREATED_ID:
					recordStore(context, ((nMakeChannel) change).getChannelAttributes(), nAuditRecord.sModify);
					break;
				case nId.CHANNEL_DELETED_ID:
					recordStore(context, ((nDeleteChannel) change).getChannelAttributes(), nAuditRecord.sDelete);
					break;
				case nId.CHANNEL_CHANGE_ATTRIBUTES_ID:
					recordStore(context, ((nChangeAttributes) change).getNewAttributes(), nAuditRecord.sChange);
					break;
				case nId.NEW_JOIN_ID:
					record(context, nAuditRecord.sJoin, nAuditRecord.sModify, joinName(((nAddJoin) change).getChannelAttributesId(), ((nAddJoin) change).getDestination()));
					break;
				case nId.DELETE_JOIN_ID:
					record(context, nAuditRecord.sJoin, nAuditRecord.sDelete, joinName(((nDelJoin) change).getChannelAttributesId(), ((nDelJoin) change).getDestinationAttributes()));
					break;
				case nId.CREATE_REALM_SUBSCRIBER_ID:
				case nId.DELETE_REALM_SUBSCRIBER_ID:
					record(context, nAuditRecord.sRealm, change.getId() == nId.CREATE_REALM_SUBSCRIBER_ID ? nAuditRecord.sModify : nAuditRecord.sDelete,
						"realm " + ((nRealmSubscriber) change).getRealm().getName());
					break;
				case nAdminId.INTERFACE_VIAS_SET_ACL_ID:
					record(context, nAuditRecord.sInterface, nAuditRecord.sChange, "interface " + ((nSecurityEvent) change).Name + " via list");
					break;
				case nAdminId.ADAPTER_MANAGEMENT_ID:
					nManageAdapters managed = (nManageAdapters) change;
					record(context, nAuditRecord.sInterface, managed.getCommand() == nManageAdapters.ADD ? nAuditRecord.sModify
						: managed.getCommand() == nManageAdapters.DEL ? nAuditRecord.sDelete : nAuditRecord.sChange, "interface " + managed.getConfig().Name);
					break;
				case nAdminId.ADAPTER_CONTROL_ID:
					nControlAdapters controlled = (nControlAdapters) change;
					bool stops = controlled.getCommand() == nControlAdapters.STOP || controlled.getCommand() == nControlAdapters.PAUSE;
					record(context, nAuditRecord.sInterface, stops ? nAuditRecord.sStop : nAuditRecord.sStart, "interface " + controlled.Name);
					break;
				case nAdminId.GROUPS_EVENT_ID:
					recordGroups(context, (nGroupEvent) change);
					break;
				case 53:
					foreach (fConfigObject group in ((nConfiguration) change).getConfigObjects())
					{
						record(context, nAuditRecord.sRealm, nAuditRecord.sChange, "configuration " + group.getGroupName());
					}
					break;
				default:
					record(context, nAuditRecord.sRealm, nAuditRecord.sChange, change.GetType().Name);
					break;
			}
		}

		private void recordStore(RequestContext context, nChannelAttributes attributes, int operation)
		{
			record(context, attributes.getChannelMode() == nChannelAttributes.QUEUE_TYPE ? nAuditRecord.sQueue : nAuditRecord.sChannel, operation, attributes.getName());
		}

		/// <summary>
		/// A join as "source -> destination[@realm]".
		/// </summary>
		private string joinName(long sourceId, nChannelAttributes destination)
		{
			ChannelRecord source = myState.findChannel(sourceId);
			string to = destination.getName();
			if (destination.getRealm() != null && !destination.getRealm().getName().Equals(myState.getName(), StringComparison.OrdinalIgnoreCase))
			{
				to += "@" + destination.getRealm().getName();
			}
			return (source == null ? "channel " + sourceId : source.getName()) + " -> " + to;
		}

		/// <summary>
		/// A security group created or deleted, or a group whose members changed.
		/// </summary>
		private void recordGroups(RequestContext context, nGroupEvent change)
		{
			if (change.getType() == nGroupEvent.ADD_GROUP)
			{
				foreach (fAclGroup group in change.getGroups())
				{
					record(context, nAuditRecord.sRealm, nAuditRecord.sModify, "group " + group.getName());
				}
				return;
			}
			int operation = change.getType() == nGroupEvent.REMOVE_GROUP ? nAuditRecord.sDelete : nAuditRecord.sChange;
			foreach (string name in change.getGroupNames())
			{
				record(context, nAuditRecord.sRealm, operation, "group " + name);
			}
		}

		private void record(RequestContext context, int type, int operation, string name)
		{
			record(context, type, operation, name, null, null);
		}

		private void record(RequestContext context, int type, int operation, string name, long? oldPermissions, long? newPermissions)
		{
			DateTime time = DateTime.Now;
			fEventDictionary entries = new fEventDictionary();
			entries.putString(key("TS"), time.ToString("yyyy-MM-dd HH:mm:ss.fff"));
			entries.putLong(key("TSB"), new DateTimeOffset(time).ToUnixTimeMilliseconds());
			entries.putString(key("SUB"), context.myConnection.getSubject());
			entries.putString(key("OBJ"), name);
			entries.putInt(key("TYPE"), type);
			entries.putInt(key("OP"), operation);
			if (oldPermissions.HasValue)
			{
				entries.putLong(key("OLD"), oldPermissions.Value);
				entries.putLong(key("NEW"), newPermissions.Value);
			}
			nAuditEvent record = new nAuditEvent(entries);
			lock (myAuditListeners)
			{
				record.Key = myState.getAudit().add(record);
				foreach (ServerConnection listener in myAuditListeners)
				{
					listener.send(record);
				}
			}
			string text = sTypeNames[type] + " " + sOperationNames[operation] + " " + name;
			context.myNotes.Add(oldPermissions.HasValue ? text + " (" + oldPermissions.Value + " -> " + newPermissions.Value + ")" : text);
		}

		/// <summary>What nAdminAPI.nAuditEvent names the types and operations of its records.</summary>
		private static readonly string[] sTypeNames = { "REALM", "CHANNEL", "QUEUE", "SERVICE", "JOIN", "REALMACL", "QUEUEACL", "CHANACL", "SERVICEACL",
			"REALM-SUCCESS", "REALM-FAILURE", "CHANNEL-SUCCESS", "CHANNEL-FAILURE", "QUEUE-SUCCESS", "QUEUE-FAILURE", "SERVICE-SUCCESS",
			"SERVICE-FAILURE", "JOIN-SUCCESS", "JOIN-FAILURE", "INTERFACE" };
		private static readonly string[] sOperationNames = { "CREATE", "DELETE", "MODIFY", "ACCESS", "START", "STOP" };

		private static byte[] key(string name)
		{
			return Encoding.UTF8.GetBytes(name);
		}
	}
}
