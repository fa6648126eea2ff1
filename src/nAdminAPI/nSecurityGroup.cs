/*
 * Wraps a foundation ACL group as an admin-API subject. Each constructor stores the fAclGroup in
 * the inherited myMapper, and every other member casts it back to hand off adding, membership
 * tests and lookups. Members coming back from the group are rewrapped: nested groups become
 * nSecurityGroup and all others become plain nSubject.
 */
using com.lanritro.foundation.security;
using com.lanritro.nirvana.client;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace com.lanritro.nirvana.nAdminAPI
{

	using fAclGroup = com.lanritro.foundation.security.fAclGroup;
	using fSubject = com.lanritro.foundation.security.fSubject;
	using nSubject = com.lanritro.nirvana.client.nSubject;
    public class nSecurityGroup : nSubject
	{
		public nSecurityGroup(string name) : base()
		{
			myMapper = new fAclGroup(name);
		}

		public nSecurityGroup(string name, nSubject[] members) : base()
		{
			myMapper = new fAclGroup(name);
			// Each member is added by its underlying subject, without the cycle check that add
			// performs.
			for (int i = 0; i < members.Length; i++)
			{
				((fAclGroup)myMapper).add(members[i].getSubject());
			}
		}

		public nSecurityGroup(fAclGroup group) : base()
		{
            myMapper = group;
		}

		public virtual void add(nSubject member)
		{
			if (member is nSecurityGroup)
			{
				// Refuses to add the group to itself, or to add a group that already contains this
				// group, which would make A contain B and B contain A.
				if (Equals(member) || ((nSecurityGroup)member).contains(this))
				{
					throw new nBaseAdminException("Cyclic Group Membership not allowed");
				}
			}
			((fAclGroup)myMapper).add(member.getSubject());
		}

		public virtual bool contains(nSubject member)
		{
			// Matches by the subject's string form, so this overload and contains(string) agree
			// for the same name.
			return ((fAclGroup)myMapper).contains(member.getSubject().ToString());
		}

		public virtual bool contains(string member)
		{
			return ((fAclGroup)myMapper).contains(member);
		}

		public virtual nSubject lookup(nSubject member)
		{
			fSubject mbr = ((fAclGroup)myMapper).lookup(member.getSubject());
            if (mbr != null)
            {
                // A found group is wrapped as nSecurityGroup and any other member as nSubject; a
                // member that is not found returns null.
                if (mbr is fAclGroup)
					return new nSecurityGroup((fAclGroup)mbr);
				return new nSubject(mbr.ToString());
            }
            return null;
		}

		public virtual fAclGroup getSubject()
		{
            return (fAclGroup)myMapper;
		}

		public virtual Collection<nSubject> getMembers()
		{
			return convertToAdminAPI(((fAclGroup)myMapper).getMembers());
		}

		private Collection<nSubject> convertToAdminAPI(List<fSubject> members)
		{
			Collection<nSubject> nMembers = new Collection<nSubject>();
            IEnumerator<fSubject> i = members.GetEnumerator();
            while (i.MoveNext())
			{
				fSubject mbr = i.Current;
				if (mbr.isGroup())
				{
					nMembers.Add(new nSecurityGroup((fAclGroup) mbr));
				}
				else
				{
					nMembers.Add(new nSubject(mbr));
				}
			}
			return nMembers;
		}
	}
}
