using System;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.client;
using System.Collections.Generic;

namespace com.lanritro.nirvana.nAdminAPI
{

	using fAclGroup = com.lanritro.foundation.security.fAclGroup;
	using nGroupEvent = com.lanritro.nirvana.nAdmin.events.nGroupEvent;
	using nAdminSession = com.lanritro.nirvana.nAdmin.nAdminSession;
	/// <summary>
	/// Manages allocation, deallocation and access to security group objects
	/// </summary>
	public class nSecurityGroupManager : Observable, IObserver
	{
		/// <summary>
		/// the session
		/// </summary>
		private nAdminSession mySession;
		/// <summary>
		/// the storage object
		/// </summary>
		private nSecurityGroupStore store;
		/// <summary>
		/// the realm node
		/// </summary>
		private nRealmNode myNode;

		/// <summary>
		/// Constructor.
		/// Creates the storage and connects to the server to get the servers version of
		/// the inital client groups.
		/// </summary>
		/// <param name="node"> the realm node
		/// @since 3.3 </param>
		public nSecurityGroupManager(nRealmNode node)
		{
			try
			{
				myNode = node;
				mySession = (nAdminSession) node.getSession();
				// Any failure is swallowed, leaving store or mySession null; later calls then
				// throw NullReferenceException.
				store = new nSecurityGroupStore(node.mySession.getSecurityGroups());
				store.addObserver(this);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Called to register a new group with this manager
		/// <p>
		/// Note : this groups '<tt>getPolicies().getACL().canViewMyGroups()</tt>' flag must be true
		///        to allow client side. 
		///        
		/// </summary>
		/// <param name="name"> the new security group </param>
		/// <exception cref="nBaseAdminException"> if the group cannot be registered with the server
		/// @since 3.3 </exception>
		/// <seealso cref="com.lanritro.nirvana.nAdmin.nAcl#canViewMyGroups()"/>
		/// <seealso cref="nIntACL#setViewMyGroups(boolean)"/>
		public virtual void registerSecurityGroup(string name)
		{
			// This goes through the node's manager, which may be a different instance from this
			// one.
			myNode.getSecurityGroupManager().registerSecurityGroup(new nSecurityGroup(name));
		}

		/// <summary>
		/// Removes a member of the given group on the realm,
		/// this method will have no effect if the group does not exists
		/// on the realm or such a On this realm. 
		/// </summary>
		/// <param name="group"> the name of the group to remove the member from </param>
		/// <param name="name">  the name of the member to remove </param>
		/// <exception cref="nAdminNotFoundException"> If the member could not be found in the group. </exception>
		public virtual void removeSecurityGroupMember(string group, string name)
		{
			mySession.removeAclGroupMember(group, name);
		}

		/// <summary>
		/// Removes a member of the given group on the realm,
		/// this method will have no effect if the group does not exists
		/// on the realm or such a On this realm. 
		/// </summary>
		/// <param name="group"> the group to remove a member from </param>
		/// <param name="sub">   the member to remove from the group </param>
		/// <exception cref="nAdminNotFoundException"> If the member could not be found in the group. </exception>
		public virtual void removeSecurityGroupMember(nSecurityGroup group, nSubject sub)
		{
			mySession.removeAclGroupMember(group.getName(), sub.getName());
		}

		/// <summary>
		/// Removes a collection of members  of the given group on the realm.
		/// this method will have no effect if the group does not exists
		/// on the realm or such a On this realm. 
		/// </summary>
		/// <param name="group"> the group to remove a member from </param>
		/// <param name="subsToRemove">   the members to remove from the group </param>
		/// <exception cref="nAdminNotFoundException"> If all the members could not be found in the group. </exception>
		public virtual void removeSecurityGroupMembers(nSecurityGroup group, IList<nSubject> subsToRemove)
		{
			// The array is sized from Count; a list whose Count is out of step with its
			// enumeration would break the index.
			string[] names = new string[subsToRemove.Count];
			int index = 0;
			foreach (nSubject sub in subsToRemove)
			{
				names[index] = sub.getName();
				index++;
			}
			removeSecurityGroupMembers(group, names);
		}

		/// <summary>
		/// Removes a collection of members  of the given group on the realm.
		/// this method will have no effect if the group does not exists
		/// on the realm or such a On this realm.
		/// </summary>
		/// <param name="group"> the group to remove a member from </param>
		/// <param name="subsToRemove">   the members to remove from the group </param>
		/// <exception cref="nAdminNotFoundException"> If all the members could not be found in the group. </exception>
		public virtual void removeSecurityGroupMembers(nSecurityGroup group, string[] subsToRemove)
		{
			mySession.removeAclGroupMembers(group.getName(), subsToRemove);
		}

		/// <summary>
		/// Removes a collection of members  of the given group on the realm.
		/// this method will have no effect if the group does not exists
		/// on the realm or such a On this realm.
		/// </summary>
		/// <param name="groups"> the groups to remove a members from </param>
		/// <param name="subsToRemove">   the members to remove from the group </param>
		/// <exception cref="nAdminNotFoundException"> If all the members could not be found in the group(s). </exception>
		public virtual void removeSecurityGroupMembers(nSecurityGroup[] groups, string[] subsToRemove)
		{
			string[] names = new string[groups.Length];
			for (int i = 0; i < groups.Length; i++)
			{
				names[i] = groups[i].getName();
			}
			mySession.removeAclGroupMembers(names, subsToRemove);
		}

		/// <summary>
		/// Called to deregister a existing group with this manager
		/// </summary>
		/// <param name="name"> the name of the group </param>
		/// <exception cref="nBaseAdminException"> if the group cannot be registered on the server
		/// @since 3.3 </exception>
		public virtual void deregisterSecurityGroup(string name)
		{
			mySession.removeSecurityGroup(name);
		}

		/// <summary>
		/// Called to deregister a existing group with this manager
		/// </summary>
		/// <param name="grp"> the existing group </param>
		/// <exception cref="nBaseAdminException"> if the group cannot be registered on the server
		/// @since 3.3</exception>
		public virtual void deregisterSecurityGroup(nSecurityGroup grp)
		{
			mySession.removeSecurityGroup(grp.getName());
		}

		/// <summary>
		/// Called to register members with the specified group
		/// </summary>
		/// <param name="group"> the group  </param>
		/// <param name="members"> the list of members to register with this group </param>
		/// <exception cref="nAdminIllegalSecurityAclException"> if the group does not exist on the server </exception>
		/// <exception cref="nAdminFatalException"> if the server encounters a fatal exception
		/// @since 3.3 </exception>
		public virtual void registerGroupMembers(nSecurityGroup group, List<nSubject> members)
		{
			List<fSubject> fmembers = new List<fSubject>();
            foreach (nSubject member in members)
			{
				fmembers.Add(member.getSubject());
			}
			registerGroupMembers(group.getName(), fmembers);
		}

		/// <summary>
		/// Called to register members with the specified group.
		/// </summary>
		/// <param name="name"> the name of the group </param>
		/// <param name="members"> the list of members to register with this group </param>
		/// <exception cref="nAdminIllegalSecurityAclException"> if the group does not exist on the server </exception>
		/// <exception cref="nAdminFatalException"> if the server encounters a fatal exception
		/// @since 3.3 </exception>
		protected internal virtual void registerGroupMembers(string name, List<fSubject> members)
		{
			// A single-name group list makes this the one-group case of the same ADD_GRP_MEMBER
			// event the multi-group overload sends.
			nGroupEvent ev = new nGroupEvent(nGroupEvent.ADD_GROUP_MEMBER);
			ev.setGroupNames(new string[]{name});
			ev.setMembers(members);
			mySession.AddAclGroupMember(ev);
		}

		/// <summary>
		/// Registers a new member with the specified group </summary>
		/// <param name="group">  the group </param>
		/// <param name="member"> the new member </param>
		/// <exception cref="nAdminIllegalSecurityAclException"> if the group does not exist on the server </exception>
		/// <exception cref="nAdminFatalException"> if the server encounters a fatal exception
		/// @since 3.3 </exception>
		public virtual void registerGroupMember(nSecurityGroup group, nSubject member)
		{
			registerGroupMember(group.getName(), member);
		}

		/// <summary>
		/// Registers a new member with the specified group </summary>
		/// <param name="group">  the name of the group </param>
		/// <param name="member"> the new member </param>
		/// <exception cref="nAdminIllegalSecurityAclException"> if the group does not exist on the server </exception>
		/// <exception cref="nAdminFatalException"> if the server encounters a fatal exception
		/// @since 3.3 </exception>
		public virtual void registerGroupMember(string group, nSubject member)
		{
			nGroupEvent ev = new nGroupEvent(nGroupEvent.ADD_GROUP_MEMBER);
			ev.setGroupNames(new string[] {group});
			List<fSubject> lst = new List<fSubject>();
			lst.Add(member.getSubject());
			ev.setMembers(lst);
			mySession.AddAclGroupMember(ev);
		}

		/// <summary>
		/// Adds the given <i>Members</i> to all of the given <i>Groups</i>
		/// </summary>
		/// <param name="groups">  the groups to add the members to </param>
		/// <param name="subs">    the members </param>
		/// <exception cref="nAdminIllegalSecurityAclException"> if any group does not exist
		/// @since 3.3 </exception>
		public virtual void registerGroupMembers(IList<nSecurityGroup> groups, IList<nSubject> subs)
		{
			nGroupEvent ev = new nGroupEvent(nGroupEvent.ADD_GROUP_MEMBER);
			string[] names = new string[groups.Count];
			int i = 0;
			foreach (nSecurityGroup grp in groups)
			{
				names[i] = grp.getName();
                i++;
			}
			ev.setGroupNames(names);
			List<fSubject> lst = new List<fSubject>();
			foreach (nSubject sub in subs)
			{
				lst.Add(sub.getSubject());
			}
			ev.setMembers(lst);
			mySession.AddAclGroupMember(ev);
		}

		/// <summary>
		/// Getter for member spagehtti
		/// </summary>
		/// <returns> the complete list of groups
		/// @since 3.3 </returns>
		public virtual IList<nSecurityGroup> getGroups()
		{
			return convertToAdminAPI(store.getGroups());
		}

		/// <summary>
		/// Converts a list of Nirvana API groups to admin API groups
		/// </summary>
		private List<nSecurityGroup> convertToAdminAPI(IList<fAclGroup> groups)
		{
			List<nSecurityGroup> nGroups = new List<nSecurityGroup>();
			IEnumerator<fAclGroup> i = groups.GetEnumerator();
			while (i.MoveNext())
			{
				fAclGroup grp = i.Current;
				nGroups.Add(new nSecurityGroup(grp));
			}
			return nGroups;
		}

		/// <summary>
		/// Returns the storage
		/// </summary>
		/// <returns> the storage
		/// @since 3.3 </returns>
		public virtual nSecurityGroupStore getStore()
		{
			return store;
		}

		/// <summary>
		/// Server events are applied to the local store; a type not listed still triggers a change
		/// notification.
		/// </summary>
		public virtual void process(nGroupEvent grpEvt)
		{
			switch (grpEvt.getType())
			{
				case nGroupEvent.ADD_GROUP:
					store.addGroups(grpEvt.getGroups());
					break;
				case nGroupEvent.ADD_GROUP_MEMBER:
					store.addGroupMembers(grpEvt.getGroupNames(), grpEvt.getMembers());
					break;
				case nGroupEvent.REMOVE_GROUP:
					store.deleteGroups(grpEvt.getGroupNames());
					// Local references are removed after the store deletes the groups, so both
					// views drop them together.
					myNode.removeLocalGroupReferences(grpEvt.getGroupNames());
					break;
				case nGroupEvent.REMOVE_GROUP_MEMBER:
					store.deleteGroupMembers(grpEvt.getGroupNames(), grpEvt.getMemberNames());
					break;
			}
			setChanged();
			notifyObservers();
		}

		/// <summary>
		/// Store notifications are forwarded to this manager's observers with the same argument.
		/// </summary>
		public virtual void update(Observable observable, Object o)
		{
			setChanged();
			notifyObservers(o);
		}

		/// <summary>
		/// Called  to register a new group with this manager
		/// </summary>
		/// <param name="grp"> the new security group </param>
		/// <exception cref="nBaseAdminException"> if the group cannot be registered with the server </exception>
		public virtual void registerSecurityGroup(nSecurityGroup grp)
		{
			// The server call comes first, so a rejected registration never reaches the local
			// store.
			mySession.addSecurityGroup(grp.getSubject());
			store.addGroup(grp.getSubject());
		}

	   /// <summary>
	   /// Called to register multiple new groups with this manager
	   /// <p>
	   ///  Note: this group's <tt>ACL.canViewMyGroups()</tt> flag
	   ///  must be true in order to allow the client side manager to see the group.
	   /// </summary>
		/// <param name="groups"> the list of groups to add to the manager </param>
		/// <exception cref="nBaseAdminException"> if any group cannot be registered with the server </exception>
	   /// <seealso cref="com.lanritro.nirvana.nAdmin.nAcl#canViewMyGroups()"/>
		/// <seealso cref="nIntACL#setViewMyGroups(boolean)"/>
		public virtual void registerSecurityGroups(IList<nSecurityGroup> groups)
		{
			List<fAclGroup> list = new List<fAclGroup>();
			foreach (nSecurityGroup grp in groups)
			{
				list.Add(grp.getSubject());
			}
			// Unlike the single-group overload, the local store is not updated here; it waits for
			// the server's NEW_GROUP event.
			mySession.addSecurityGroups(list);
		}

		/// <summary>
		/// Get the specified remote group
		/// </summary>
		/// <param name="groupName"> the name of the remote group </param>
		/// <returns> the group, null if it could not be found </returns>
		public nSecurityGroup getGroup(string groupName)
		{
			nSecurityGroup grp = null;
	       try
	       {
	          // A missing key throws from the indexer and is swallowed, so an absent group returns
	          // null.
	          grp = new nSecurityGroup(store.getGroup(groupName));
	       }
		   catch (Exception)
		   {
		   }
	       return grp;
		}
	}
}
