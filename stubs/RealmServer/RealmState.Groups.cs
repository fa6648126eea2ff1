// A stand-in for the realm server: the realm's security groups and their members.
using System;
using System.Collections.Generic;
using com.lanritro.foundation.security;

namespace stubs.RealmServer
{
	/// <summary>
	/// The security groups: each has a unique name (case ignored) and members that are subjects
	/// ("user@host") or other groups of the realm. A request that names a group that is not there,
	/// or adds one that is, changes nothing and gets the reason back.
	/// </summary>
	public partial class RealmState
	{
		/// <summary>
		/// The group of that name (case ignored), or null.
		/// </summary>
		public virtual fAclGroup findSecurityGroup(string name)
		{
			lock (this)
			{
				return findGroup(mySecurityGroups, name);
			}
		}

		/// <summary>
		/// Adds new groups with the members they carry (a member group must be a group of the realm
		/// or one of the new ones, and is held as that group). Returns null, or why nothing was added:
		/// a name that is taken or given twice, an unknown member group.
		/// </summary>
		public virtual string addSecurityGroups(List<fAclGroup> groups)
		{
			lock (this)
			{
				if (groups.Count == 0)
				{
					return "No security group to add";
				}
				List<fAclGroup> known = new List<fAclGroup>(mySecurityGroups);
				foreach (fAclGroup group in groups)
				{
					if (group.getName() == null)
					{
						return "A security group needs a name";
					}
					if (findGroup(known, group.getName()) != null)
					{
						return "Security group " + group.getName() + " exists already";
					}
					known.Add(group);
				}
				foreach (fAclGroup group in groups)
				{
					string refusal = resolveMembers(group.getMembers(), known);
					if (refusal != null)
					{
						return refusal;
					}
				}
				foreach (fAclGroup group in groups)
				{
					// a member group is held as the realm's group of that name (add replaces by name)
					foreach (fSubject member in resolved(group.getMembers(), known))
					{
						group.add(member);
					}
				}
				mySecurityGroups.AddRange(groups);
				return null;
			}
		}

		/// <summary>
		/// Deletes groups: they leave the groups they were members of (added to parents) and the ACL
		/// entries that name them go from the realm's and every channel's and queue's ACL. Returns
		/// null, or why nothing was deleted (a name that is no group).
		/// </summary>
		public virtual string removeSecurityGroups(string[] names, List<fAclGroup> parents)
		{
			lock (this)
			{
				if (names == null || names.Length == 0)
				{
					return "No security group to delete";
				}
				List<fAclGroup> gone = new List<fAclGroup>();
				string refusal = findSecurityGroups(names, gone);
				if (refusal != null)
				{
					return refusal;
				}
				List<fAclList> acls = new List<fAclList>();
				acls.Add(myRealmAcl);
				foreach (ChannelRecord record in myChannels.Values)
				{
					acls.Add(getAcl(record));
				}
				foreach (fAclGroup group in gone)
				{
					mySecurityGroups.Remove(group);
					foreach (fAclGroup parent in mySecurityGroups)
					{
						if (isMember(parent, group.getName()))
						{
							parent.remove(group.getName());
							if (!parents.Contains(parent))
							{
								parents.Add(parent);
							}
						}
					}
					foreach (fAclList acl in acls)
					{
						fAclEntry entry = acl.find(group.getName());
						if (entry != null && entry.getSubject().isGroup())
						{
							acl.remove(group.getName());
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Adds members to groups (a member group is held as the realm's group of that name). Returns
		/// null, or why nothing was added: an unknown group or member group, or a membership that
		/// would make a group a member of itself.
		/// </summary>
		public virtual string addSecurityGroupMembers(string[] groupNames, List<fSubject> members)
		{
			lock (this)
			{
				List<fAclGroup> groups = new List<fAclGroup>();
				string refusal = findSecurityGroups(groupNames, groups);
				if (refusal == null && members.Count == 0)
				{
					refusal = "No member to add";
				}
				if (refusal == null)
				{
					refusal = resolveMembers(members, mySecurityGroups);
				}
				if (refusal != null)
				{
					return refusal;
				}
				List<fSubject> toAdd = resolved(members, mySecurityGroups);
				foreach (fAclGroup group in groups)
				{
					foreach (fSubject member in toAdd)
					{
						fAclGroup nested = member as fAclGroup;
						if (nested != null && (nested == group || nested.contains(group.getName())))
						{
							return "Security group " + member.getName() + " may not be a member of " + group.getName() + ": it would contain itself";
						}
					}
				}
				foreach (fAclGroup group in groups)
				{
					foreach (fSubject member in toAdd)
					{
						group.add(member);
					}
				}
				members.Clear();
				members.AddRange(toAdd);
				return null;
			}
		}

		/// <summary>
		/// Removes members (by name) from groups. Returns null, or why nothing was removed: an unknown
		/// group, or no named member in any of the groups.
		/// </summary>
		public virtual string removeSecurityGroupMembers(string[] groupNames, string[] memberNames)
		{
			lock (this)
			{
				List<fAclGroup> groups = new List<fAclGroup>();
				string refusal = findSecurityGroups(groupNames, groups);
				if (refusal != null)
				{
					return refusal;
				}
				bool found = false;
				foreach (fAclGroup group in groups)
				{
					foreach (string member in memberNames == null ? new string[0] : memberNames)
					{
						if (isMember(group, member))
						{
							group.remove(member);
							found = true;
						}
					}
				}
				return found ? null : "No such member in security group " + string.Join(", ", groupNames);
			}
		}

		private string findSecurityGroups(string[] names, List<fAclGroup> groups)
		{
			if (names == null || names.Length == 0)
			{
				return "No security group named";
			}
			foreach (string name in names)
			{
				fAclGroup group = findSecurityGroup(name);
				if (group == null)
				{
					return "No security group " + name;
				}
				groups.Add(group);
			}
			return null;
		}

		/// <summary>
		/// Null when every member group is one of the known groups, else the refusal.
		/// </summary>
		private static string resolveMembers(List<fSubject> members, List<fAclGroup> known)
		{
			foreach (fSubject member in members)
			{
				if (member.isGroup() && findGroup(known, member.getName()) == null)
				{
					return "No security group " + member.getName();
				}
			}
			return null;
		}

		/// <summary>
		/// The members, each member group replaced by the known group of its name.
		/// </summary>
		private static List<fSubject> resolved(List<fSubject> members, List<fAclGroup> known)
		{
			List<fSubject> list = new List<fSubject>();
			foreach (fSubject member in members)
			{
				list.Add(member.isGroup() ? findGroup(known, member.getName()) : member);
			}
			return list;
		}

		private static fAclGroup findGroup(List<fAclGroup> groups, string name)
		{
			return groups.Find(delegate (fAclGroup held) { return string.Equals(held.getName(), name, StringComparison.OrdinalIgnoreCase); });
		}

		/// <summary>
		/// Whether the group holds a direct member of that name (case ignored).
		/// </summary>
		private static bool isMember(fAclGroup group, string name)
		{
			return group.getMembers().Exists(delegate (fSubject member) { return string.Equals(member.getName(), name, StringComparison.OrdinalIgnoreCase); });
		}
	}
}
