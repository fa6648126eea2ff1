// A stand-in for the realm server: its answers to the security group requests (nGroupEvent, 64).
using System;
using System.Collections.Generic;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase.events;

namespace stubs.RealmServer
{
	public partial class RequestHandlers
	{
		/// <summary>
		/// A change to the security groups (nGroupEvent ADD_GROUP, REMOVE_GROUP, ADD_GROUP_MEMBER,
		/// REMOVE_GROUP_MEMBER): the realm's groups change, every session is told of the change in
		/// the same form and the request is the reply. A change that names an unknown group, or adds
		/// one that exists, is refused with nSecurity (the error the session turns into an exception).
		/// Deleting a group that is a member of others is told first as the removal of that member.
		/// </summary>
		private nEvent changeGroups(nGroupEvent request)
		{
			string refusal;
			nGroupEvent change = new nGroupEvent(request.getType());
			switch (request.getType())
			{
				case nGroupEvent.ADD_GROUP:
					refusal = myState.addSecurityGroups(request.getGroups());
					change.setGroups(request.getGroups());
					break;
				case nGroupEvent.REMOVE_GROUP:
					List<fAclGroup> parents = new List<fAclGroup>();
					refusal = myState.removeSecurityGroups(request.getGroupNames(), parents);
					if (refusal == null && parents.Count > 0)
					{
						nGroupEvent left = new nGroupEvent(nGroupEvent.REMOVE_GROUP_MEMBER);
						left.setGroupNames(parents.ConvertAll(delegate (fAclGroup parent) { return parent.getName(); }).ToArray());
						left.setMemberNames(request.getGroupNames());
						pushAdmin(left);
					}
					change.setGroupNames(request.getGroupNames());
					break;
				case nGroupEvent.ADD_GROUP_MEMBER:
					// the members are replaced by those held (member groups as the realm's groups)
					List<fSubject> members = new List<fSubject>(request.getMembers());
					refusal = myState.addSecurityGroupMembers(request.getGroupNames(), members);
					change.setGroupNames(request.getGroupNames());
					change.setMembers(members);
					break;
				case nGroupEvent.REMOVE_GROUP_MEMBER:
					refusal = myState.removeSecurityGroupMembers(request.getGroupNames(), request.getMemberNames());
					change.setGroupNames(request.getGroupNames());
					change.setMemberNames(request.getMemberNames());
					break;
				default:
					return unsupported(request);
			}
			if (refusal != null)
			{
				return new nSecurity(refusal);
			}
			pushAdmin(change);
			return request;
		}
	}
}
