using System;
using com.lanritro.foundation.collections;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.client;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace com.lanritro.nirvana.nAdminAPI
{

	using fAclGroup = com.lanritro.foundation.security.fAclGroup;
	using fDeregisterGroupUpdate = com.lanritro.foundation.security.fDeregisterGroupUpdate;
	using fSubject = com.lanritro.foundation.security.fSubject;
	/// <summary>
	/// Storage object for managed entities
	/// </summary>
	public class nSecurityGroupStore : Observable, IObserver
	{
		/// <summary>
		/// Keys are lower-cased names, so lookups ignore case, e.g. "Admins" and "admins" share one
		/// entry.
		/// </summary>
		private fSortedList<string,fAclGroup> groups = new fSortedList<string,fAclGroup>();

		/// <summary>
		/// Constructor.
		/// A list of initial groups in the form of a list of fAclGroup objects.
		/// </summary>
		/// <param name="initialGroups"> the initial list of groups
		/// @since 3.3 </param>
		public nSecurityGroupStore(List<fAclGroup> initialGroups)
		{
			try
			{
                foreach (fAclGroup grp in initialGroups)
				{
					// A later group of the same name replaces the earlier one.
					addGroup(grp);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Adds a new group to the store
		/// </summary>
		/// <param name="group"> the new group
		/// @since 3.3 </param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void addGroup(fAclGroup group)
		{
			// The server's notice of the new group may have been applied already: one group a name.
			groups[group.Name.ToLower()] = group;
			group.addObserver(this);
		}

		/// <summary>
		/// Adds a list of members to the given groups.
		/// </summary>
		/// <param name="groupNames"> the groups to add the member to </param>
		/// <param name="members"> the new members to add
		/// @since 3.3 </param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void addGroupMembers(string[] groupNames, List<fSubject> members)
		{
			fAclGroup group;
			foreach (string groupName in groupNames)
			{
				// Unknown group names are skipped without error.
				groups.TryGetValue(groupName.ToLower(), out group);
				if (group != null)
				{
                    foreach (fSubject sub in members)
					{
                        fSubject toAdd = sub;
                        // A member group that is already stored is replaced by the stored instance
                        // so both refer to the same object.
                        if ((sub.isGroup()) && (this.groups.ContainsKey(sub.Name.ToLower())))
                        {
                            toAdd = this.groups[sub.Name.ToLower()];
                        }
						group.add(toAdd);
					}
				}
			}
		}

		/// <summary>
		/// Adds a new group to the store
		/// </summary>
		/// <param name="groups"> the new group </param>
		/// <exception cref="nAdminAuthenticationException">
		/// @since 3.3 </exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void addGroups(List<fAclGroup> groups)
		{
            foreach (fAclGroup grp in groups)
			{
                // A group already held under the name (added locally by registerSecurityGroup) is
                // replaced.
                this.groups[grp.Name.ToLower()] = grp;
                grp.addObserver(this);
			}
		}

		/// <summary>
		/// Deletes a given group
		/// </summary>
		/// <param name="group"> the group to remove </param>
		/// <exception cref="nAdminAuthenticationException">
		/// @since 3.3 </exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void deleteGroup(fAclGroup group)
		{
			// Throws if the group is absent.
			fAclGroup grp = groups[group.Name.ToLower()];
			grp.deregister();
			groups.Remove(grp.Name.ToLower());
		}

		/// <summary>
		/// Deletes a set of groups
		/// </summary>
		/// <param name="groups"> the list of groups to remove </param>
		/// <exception cref="nAdminAuthenticationException">
		/// @since 3.3 </exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void deleteGroups(string[] groups)
		{
			fAclGroup grp;
			foreach (string groupId in groups)
			{
				this.groups.TryGetValue(groupId.ToLower(), out grp);
				if (grp != null)
				{
                    // deregister may notify this store through update, which removes the same key;
                    // the later Remove is then a no-op.
                    grp.deregister();
					this.groups.Remove(groupId.ToLower());
				}
			}
		}

		/// <summary>
		/// Deletes the given members from the specified groups
		/// </summary>
		/// <param name="groups">  the list of goup names </param>
		/// <param name="members"> the list of member to remove </param>
		/// <exception cref="nAdminAuthenticationException">
		/// @since 3.3 </exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void deleteGroupMembers(string[] groups, string[] members)
		{
			fAclGroup grp;
			foreach (string groupName in groups)
			{
				this.groups.TryGetValue(groupName.ToLower(), out grp);
				if (grp != null)
				{
                    foreach (string member in members)
					{
						grp.remove(member);
					}
				}
			}
		}

		/// <summary>
		/// Searches for the group
		/// </summary>
		/// <param name="groupName"> the group to find </param>
		/// <returns> the group
		/// @since 3.3 </returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
		public virtual fAclGroup getGroup(string groupName)
		{
			return groups[groupName.ToLower()];
		}

		/// <summary>
		/// Getter for groups spagehtti
		/// </summary>
		/// <returns> the complete list of groups
		/// @since 3.3 </returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual IList<fAclGroup> getGroups()
		{
			// The caller gets the live values collection, not a copy.
			return groups.Values;
		}

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void update(Observable observable, Object o)
		{
			// A deregistration notice removes the group here too, so a group deregistered
			// elsewhere leaves the store.
			if (o is fDeregisterGroupUpdate)
			{
				fDeregisterGroupUpdate group = (fDeregisterGroupUpdate) o;
				groups.Remove(group.getfAclGroup().Name.ToLower());
			}
			setChanged();
			notifyObservers(null);
		}
	}
}
