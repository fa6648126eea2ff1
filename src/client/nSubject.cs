using System;
using com.lanritro.foundation.security;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// A subject (user@host) or, in nSecurityGroup, a group, as named in ACLs: a handle on the
	/// foundation fSubject it maps to.
	/// </summary>
	public class nSubject
	{
		/// <summary>
		/// The foundation subject (an fAclGroup for a group).
		/// </summary>
		protected internal fSubject myMapper;

		/// <summary>
		/// For subclasses that set myMapper themselves.
		/// </summary>
		public nSubject()
		{
		}

		public nSubject(fSubject subject)
		{
			myMapper = subject;
		}

		/// <summary>
		/// The subject of that name, e.g. "user@host".
		/// </summary>
		public nSubject(string name) : this(new fSubject(name))
		{
		}

		public virtual fSubject getSubject()
		{
			return myMapper;
		}

		public virtual string getName()
		{
			return myMapper == null ? null : myMapper.getName();
		}

		public override string ToString()
		{
			return getName();
		}
	}
}
