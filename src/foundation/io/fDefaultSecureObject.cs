using System;
using com.lanritro.foundation.security;

namespace com.lanritro.foundation.io
{
	/// <summary>
	/// An object protected by an access control list (a realm, a channel).
	/// </summary>
	public class fDefaultSecureObject
	{
		/// <summary>
		/// The object's ACL; never null.
		/// </summary>
		protected internal fAclList myACL = new fAclList();

		public virtual fAclList getACL()
		{
			return myACL;
		}

		/// <summary>
		/// Replaces the ACL (null gives an empty one).
		/// </summary>
		public virtual void setACL(fAclList acl)
		{
			myACL = acl ?? new fAclList();
		}
	}
}
