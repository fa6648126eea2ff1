// A stand-in for the realm server: its answers to the requests that change the realm's, a channel's or queue's and a folder's ACL.
using System;
using System.Collections.Generic;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase.events;
using nAdminId = com.lanritro.nirvana.nAdmin.events.nId;

namespace stubs.RealmServer
{
	/// <summary>
	/// ACL requests: nACLEntryRequests (49) adds, modifies or removes entries of the realm ACL or of
	/// the channels and queues named (a store, a folder, "/"); nSecurityEvent sets a whole ACL or one
	/// entry of a channel or queue (50), of the realm (51) or of every store in a folder (63). A change
	/// is stored, every session is told of it inside nAdminContainer, then the request is answered; a
	/// change that cannot be made is refused with nExceptionEvent and nothing changes.
	/// </summary>
	public partial class RequestHandlers
	{
		/// <summary>
		/// An nACLEntryRequests (49). Realm entries: the change is told with the entries as the realm
		/// holds them. Store entries: each
		/// store changed is told of its new ACL (50), then the request is told with an add shown as a
		/// modify, because the admin listener takes the entries of an add as the store's whole ACL; that
		/// last push ends the caller's wait.
		/// </summary>
		private nEvent changeAclEntries(nACLEntryRequests request)
		{
			byte command = request.getCommand();
			fAclEntry[] entries = request.getEntries();
			if (command > nACLEntryRequests.sDel || entries.Length == 0)
			{
				return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "An ACL request needs a command (add, modify, remove) and entries");
			}
			if (request.setRealm())
			{
				string realmRefusal = myState.changeRealmAcl(command, entries);
				if (realmRefusal != null)
				{
					return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, realmRefusal);
				}
				pushAdmin(new nACLEntryRequests(command, entries, null, false, false, true));
				return request;
			}
			string[] nodes = request.getNodes();
			if (nodes == null)
			{
				return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "An ACL request names neither the realm nor a channel, queue or folder");
			}
			List<ChannelRecord> stores = new List<ChannelRecord>();
			foreach (string node in nodes)
			{
				List<ChannelRecord> found = myState.findStores(node, request.setChannels(), request.setQueues());
				if (found == null)
				{
					return channelNotFound(node);
				}
				stores.AddRange(found.FindAll(delegate (ChannelRecord store) { return !stores.Contains(store); }));
			}
			string refusal = myState.changeStoreAcls(command, entries, stores);
			if (refusal != null)
			{
				return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, refusal);
			}
			pushStoreAcls(stores);
			byte told = command == nACLEntryRequests.sDel ? nACLEntryRequests.sDel : nACLEntryRequests.sMod;
			pushAdmin(new nACLEntryRequests(told, entries, nodes, request.setChannels(), request.setQueues(), false));
			return request;
		}

		/// <summary>
		/// An nSecurityEvent that sets a whole ACL or one entry (remove flag: takes the subject's entry
		/// away) of a channel or queue (50, by unique id or name), of the realm (51) or of each store in a
		/// folder that the channel and queue flags choose (63, by the folder's path).
		/// </summary>
		private nEvent setAcl(nSecurityEvent request)
		{
			if (request.isAclEntry() ? request.getAclEntry() == null : request.getAcl() == null)
			{
				return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "An ACL request needs an ACL or an entry");
			}
			switch (request.getId())
			{
				case nAdminId.REALM_SET_ACL_ID:
					return setRealmAcl(request);
				case nAdminId.CHANNEL_SET_ACL_ID:
					return setStoreAcl(request);
				default:
					return setFolderAcl(request);
			}
		}

		/// <summary>
		/// 51: the realm's ACL or one entry of it; sessions are told of the change in the same form (an
		/// entry as the realm holds it).
		/// </summary>
		private nEvent setRealmAcl(nSecurityEvent request)
		{
			nSecurityEvent change;
			if (request.isAclEntry())
			{
				fAclEntry told = myState.setRealmAclEntry(request.getAclEntry(), request.removeAcl());
				if (told == null)
				{
					return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "The realm ACL has no entry for " + request.getAclEntry().getSubject().getName());
				}
				change = new nSecurityEvent(nAdminId.REALM_SET_ACL_ID, (string) null, told);
				change.setRemove(request.removeAcl());
			}
			else
			{
				myState.setRealmAcl(request.getAcl());
				change = new nSecurityEvent(nAdminId.REALM_SET_ACL_ID, (string) null, request.getAcl());
			}
			pushAdmin(change);
			return request;
		}

		/// <summary>
		/// 50: a channel's or queue's ACL or one entry of it; sessions are told of the change in the same
		/// form, by the store's unique id.
		/// </summary>
		private nEvent setStoreAcl(nSecurityEvent request)
		{
			ChannelRecord store = request.getChannelId() != -1 ? myState.findChannel(request.getChannelId()) : myState.findChannel(request.Name);
			if (store == null)
			{
				return channelNotFound(request.getChannelId() != -1 ? "with id " + request.getChannelId() : request.Name);
			}
			nSecurityEvent change;
			if (request.isAclEntry())
			{
				string refusal = myState.setStoreAclEntry(new List<ChannelRecord> { store }, request.getAclEntry(), request.removeAcl());
				if (refusal != null)
				{
					return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, refusal);
				}
				change = new nSecurityEvent(nAdminId.CHANNEL_SET_ACL_ID, store.getUniqueId(), request.getAclEntry());
				change.setRemove(request.removeAcl());
			}
			else
			{
				myState.setStoreAcl(store, request.getAcl());
				change = new nSecurityEvent(nAdminId.CHANNEL_SET_ACL_ID, store.getUniqueId(), myState.copyStoreAcl(store));
			}
			pushAdmin(change);
			return request;
		}

		/// <summary>
		/// 63: the ACL, or one entry, of every store in the folder that the flags choose. Each store
		/// changed is told of its new ACL (50); a whole ACL is then told as the request was (it ends the
		/// wait of nContainer.setACL). A single entry is not told as 63, since the admin listener would
		/// apply it to every store of the folder, whatever the flags.
		/// </summary>
		private nEvent setFolderAcl(nSecurityEvent request)
		{
			List<ChannelRecord> stores = myState.findStores(request.Name, request.isSetChannels(), request.isSetQueues());
			if (stores == null)
			{
				return channelNotFound("in folder " + request.Name);
			}
			if (request.isAclEntry())
			{
				string refusal = myState.setStoreAclEntry(stores, request.getAclEntry(), request.removeAcl());
				if (refusal != null)
				{
					return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, refusal);
				}
				pushStoreAcls(stores);
				return request;
			}
			foreach (ChannelRecord store in stores)
			{
				myState.setStoreAcl(store, request.getAcl());
			}
			pushStoreAcls(stores);
			nSecurityEvent change = new nSecurityEvent(nAdminId.CONTAINER_SET_ACL_ID, request.Name, request.getAcl(), true);
			change.setChannels(request.isSetChannels());
			change.setQueues(request.isSetQueues());
			change.setServices(request.isSetServices());
			pushAdmin(change);
			return request;
		}

		/// <summary>
		/// Tells every session of each store's ACL as it now is (50, by unique id).
		/// </summary>
		private void pushStoreAcls(List<ChannelRecord> stores)
		{
			foreach (ChannelRecord store in stores)
			{
				pushAdmin(new nSecurityEvent(nAdminId.CHANNEL_SET_ACL_ID, store.getUniqueId(), myState.copyStoreAcl(store)));
			}
		}
	}
}
