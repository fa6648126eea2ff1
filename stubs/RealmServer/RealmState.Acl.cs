// A stand-in for the realm server: the ACLs of its realm and of its channels and queues, and how requests change them.
using System;
using System.Collections.Generic;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.nAdmin.events;

namespace stubs.RealmServer
{
	/// <summary>
	/// The realm ACL (myRealmAcl) and each channel's or queue's ACL (its nSecureChannel's) change here.
	/// A change that cannot be made in whole is refused and nothing changes: the methods then return
	/// the reason, otherwise null. Subjects are matched without regard to case (as fAclList keys them).
	/// </summary>
	public partial class RealmState
	{
		/// <summary>
		/// Changes the realm ACL by nACLEntryRequests command: sAdd adds the entries (refused when a
		/// subject is there already), sMod replaces the privileges of entries that are there, sDel
		/// removes them (both refused when a subject is not there). Each entry of the array is then
		/// the entry as the realm holds (or held) it, in the spelling of its subject there.
		/// </summary>
		public virtual string changeRealmAcl(byte command, fAclEntry[] entries)
		{
			lock (this)
			{
				foreach (fAclEntry entry in entries)
				{
					bool present = myRealmAcl.find(entry.getSubject().getName()) != null;
					if (command == nACLEntryRequests.sAdd && present)
					{
						return "The realm ACL already has an entry for " + entry.getSubject().getName();
					}
					if (command != nACLEntryRequests.sAdd && !present)
					{
						return "The realm ACL has no entry for " + entry.getSubject().getName();
					}
				}
				for (int i = 0; i < entries.Length; i++)
				{
					entries[i] = setEntry(myRealmAcl, entries[i], command == nACLEntryRequests.sDel);
				}
				return null;
			}
		}

		/// <summary>
		/// Makes the realm ACL hold the entries of list, and only those.
		/// </summary>
		public virtual void setRealmAcl(fAclList list)
		{
			lock (this)
			{
				replace(myRealmAcl, list);
			}
		}

		/// <summary>
		/// Sets one realm ACL entry (added, or replacing the subject's entry), or removes the subject's
		/// entry. Returns the entry as the realm holds (or held) it, or null (refused) when there is none
		/// to remove.
		/// </summary>
		public virtual fAclEntry setRealmAclEntry(fAclEntry entry, bool remove)
		{
			lock (this)
			{
				return remove && myRealmAcl.find(entry.getSubject().getName()) == null ? null : setEntry(myRealmAcl, entry, remove);
			}
		}

		/// <summary>
		/// The channels and queues a node name stands for, among those the flags choose: "/" is the whole
		/// realm, a name ending in "/" or naming a folder is every store below that folder, any other name
		/// is the store of that name (a leading "/" is optional everywhere). Null when the name is neither
		/// a store nor a folder of one.
		/// </summary>
		public virtual List<ChannelRecord> findStores(string node, bool channels, bool queues)
		{
			string path = trimSlash(node);
			bool folderOnly = path.EndsWith("/", StringComparison.Ordinal) || path.Length == 0;
			string folder = folderOnly ? path : path + "/";
			List<ChannelRecord> found = new List<ChannelRecord>();
			bool named = false;
			foreach (ChannelRecord record in getChannels())
			{
				string name = trimSlash(record.getName());
				if ((!folderOnly && name.Equals(path)) || name.StartsWith(folder, StringComparison.Ordinal))
				{
					named = true;
					if (record.isQueue() ? queues : channels)
					{
						found.Add(record);
					}
				}
			}
			return named || path.Length == 0 ? found : null;
		}

		/// <summary>
		/// Changes the ACLs of the stores by nACLEntryRequests command: sAdd and sMod set each entry on
		/// each store (added, or replacing the subject's entry); sDel removes each entry from the stores
		/// that have it, and is refused when an entry is in none of them.
		/// </summary>
		public virtual string changeStoreAcls(byte command, fAclEntry[] entries, List<ChannelRecord> stores)
		{
			lock (this)
			{
				if (command == nACLEntryRequests.sDel)
				{
					foreach (fAclEntry entry in entries)
					{
						if (!stores.Exists(delegate (ChannelRecord store) { return getAcl(store).find(entry.getSubject().getName()) != null; }))
						{
							return "No ACL of " + describe(stores) + " has an entry for " + entry.getSubject().getName();
						}
					}
				}
				foreach (ChannelRecord store in stores)
				{
					foreach (fAclEntry entry in entries)
					{
						setEntry(getAcl(store), entry, command == nACLEntryRequests.sDel);
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Makes the store's ACL hold the entries of list, and only those.
		/// </summary>
		public virtual void setStoreAcl(ChannelRecord store, fAclList list)
		{
			lock (this)
			{
				replace(getAcl(store), list);
			}
		}

		/// <summary>
		/// Sets one entry on each store (added, or replacing the subject's entry), or removes the
		/// subject's entry from the stores that have it (refused when none has it).
		/// </summary>
		public virtual string setStoreAclEntry(List<ChannelRecord> stores, fAclEntry entry, bool remove)
		{
			return changeStoreAcls(remove ? nACLEntryRequests.sDel : nACLEntryRequests.sMod, new fAclEntry[] { entry }, stores);
		}

		/// <summary>
		/// A copy of the store's ACL as it is now (entries copied), to tell sessions of it.
		/// </summary>
		public virtual fAclList copyStoreAcl(ChannelRecord store)
		{
			lock (this)
			{
				fAclList list = new fAclList();
				replace(list, getAcl(store));
				return list;
			}
		}

		private static fAclList getAcl(ChannelRecord store)
		{
			return store.getSecureChannel().getACL();
		}

		/// <summary>
		/// Sets (adds, or replaces the privileges of) or removes the subject's entry; a held subject keeps
		/// its spelling. Returns the entry as the ACL now holds it, or as it held it when removed.
		/// </summary>
		private static fAclEntry setEntry(fAclList acl, fAclEntry entry, bool remove)
		{
			fAclEntry held = acl.remove(entry.getSubject().getName());
			fAclEntry set = new fAclEntry(held != null ? held.getSubject() : entry.getSubject(), entry.getPriv());
			if (remove)
			{
				return held;
			}
			acl.add(set);
			return set;
		}

		/// <summary>
		/// Makes acl hold copies of the entries of the other list, and only those.
		/// </summary>
		private static void replace(fAclList acl, fAclList entries)
		{
			acl.clear();
			IEnumerator<fAclEntry> list = entries.getIterator();
			while (list.MoveNext())
			{
				acl.add(copy(list.Current));
			}
		}

		/// <summary>
		/// An entry of its own for the held ACL, so that changing one ACL's entry leaves the others be.
		/// </summary>
		private static fAclEntry copy(fAclEntry entry)
		{
			return new fAclEntry(entry.getSubject(), entry.getPriv());
		}

		/// <summary>
		/// True if the named subject ("user@host") holds privilege bit number bit in acl: the union of
		/// the privileges of every entry that applies to it has the bit.
		/// </summary>
		private static bool hasPrivilege(fAclList acl, string subjectName, int bit)
		{
			long priv = 0;
			IEnumerator<fAclEntry> entries = acl.getIterator();
			while (entries.MoveNext())
			{
				if (appliesTo(entries.Current.getSubject(), subjectName, new HashSet<fAclGroup>()))
				{
					priv |= entries.Current.getPriv();
				}
			}
			return (priv & (1L << bit)) != 0;
		}

		/// <summary>
		/// True if the subject applies to the subject named subjectName: a user subject when its name
		/// matches it, a group when a member (direct or nested) does, wildcards included. visited holds
		/// the groups looked into already.
		/// </summary>
		private static bool appliesTo(fSubject subject, string subjectName, HashSet<fAclGroup> visited)
		{
			fAclGroup group = subject as fAclGroup;
			if (group == null)
			{
				return matches(subject.getName(), subjectName);
			}
			if (!visited.Add(group))
			{
				return false;
			}
			foreach (fSubject member in group.getMembers())
			{
				if (appliesTo(member, subjectName, visited))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True if pattern ("user@host", either part may be "*") names the subject subjectName.
		/// Case is ignored.
		/// </summary>
		private static bool matches(string pattern, string subjectName)
		{
			if (pattern == null || subjectName == null)
			{
				return false;
			}
			if (string.Equals(pattern, subjectName, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			int p = pattern.IndexOf('@');
			int s = subjectName.IndexOf('@');
			if (p < 0 || s < 0)
			{
				return false;
			}
			return partMatches(pattern.Substring(0, p), subjectName.Substring(0, s))
				&& partMatches(pattern.Substring(p + 1), subjectName.Substring(s + 1));
		}

		private static bool partMatches(string pattern, string value)
		{
			return pattern == "*" || string.Equals(pattern, value, StringComparison.OrdinalIgnoreCase);
		}

		private static string trimSlash(string name)
		{
			return name != null && name.StartsWith("/", StringComparison.Ordinal) ? name.Substring(1) : (name == null ? "" : name);
		}

		private static string describe(List<ChannelRecord> stores)
		{
			return stores.Count == 1 ? stores[0].getName() : stores.Count + " channels and queues";
		}
	}
}
