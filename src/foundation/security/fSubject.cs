using System;
using System.Collections.Generic;
using com.lanritro.foundation.io;

namespace com.lanritro.foundation.security
{
	/// <summary>
	/// A user subject, named "user@host" and carried as its principals; fAclGroup derives from it
	/// for groups. Names compare without regard to case, and either side of the '@' may be the
	/// wildcard "*".
	/// Wire form: byte kind (0 subject, 1 group); string name; int principal count; string name per
	/// principal; a group then adds its members (see fAclGroup).
	/// </summary>
	public class fSubject
	{
		/// <summary>Kind byte of a plain subject.</summary>
		public const byte sSubjectKind = 0;
		/// <summary>Kind byte of a group.</summary>
		public const byte sGroupKind = 1;

		private string myName;
		private List<fPrincipal> myPrincipals = new List<fPrincipal>();

		public fSubject()
		{
		}

		/// <summary>
		/// A subject with a single principal of the given name, e.g. "user@host".
		/// </summary>
		public fSubject(string subject)
		{
			myName = subject;
			myPrincipals.Add(new fPrincipal(subject));
		}

		/// <summary>
		/// The subject "name@host".
		/// </summary>
		public fSubject(string name, string host) : this(name + "@" + host)
		{
		}

		/// <summary>
		/// A subject made of the given principals, named after the first. The two credential
		/// arguments are not carried by this library (callers pass null).
		/// </summary>
		public fSubject(List<fPrincipal> principals, string publicCredential, string privateCredential)
		{
			if (principals != null)
			{
				myPrincipals.AddRange(principals);
			}
			myName = myPrincipals.Count > 0 ? myPrincipals[0].getName() : null;
		}

		virtual public string Name
		{
			get
			{
				return myName;
			}
			set
			{
				myName = value;
			}
		}

		public virtual string getName()
		{
			return myName;
		}

		/// <summary>
		/// The key the subject is stored under in an ACL: its name in lower case.
		/// </summary>
		public virtual string getKey()
		{
			return myName == null ? null : myName.ToLowerInvariant();
		}

		public virtual List<fPrincipal> getPrincipals()
		{
			return myPrincipals;
		}

		public virtual bool isGroup()
		{
			return false;
		}

		/// <summary>
		/// Writes the kind byte, then the subject's fields.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream oos)
		{
			oos.writeByte(isGroup() ? sGroupKind : sSubjectKind);
			writeFields(oos);
		}

		/// <summary>
		/// Reads what writeExternal wrote into this instance (the kind byte is read and checked).
		/// </summary>
		public virtual void readExternal(fEventInputStream ois)
		{
			byte kind = ois.readByte();
			if (kind != (isGroup() ? sGroupKind : sSubjectKind))
			{
				throw new System.IO.IOException("Subject kind " + kind + " read into a " + GetType().Name);
			}
			readFields(ois);
		}

		/// <summary>
		/// Reads a subject written by writeExternal, building an fAclGroup or an fSubject as the kind
		/// byte says.
		/// </summary>
		public static fSubject parseFromExternal(fEventInputStream ois)
		{
			byte kind = ois.readByte();
			fSubject subject;
			if (kind == sGroupKind)
			{
				subject = new fAclGroup();
			}
			else if (kind == sSubjectKind)
			{
				subject = new fSubject();
			}
			else
			{
				throw new System.IO.IOException("Unknown subject kind " + kind);
			}
			subject.readFields(ois);
			return subject;
		}

		/// <summary>
		/// Writes the name and the principals.
		/// </summary>
		protected internal virtual void writeFields(fEventOutputStream oos)
		{
			oos.writeString(myName);
			oos.writeInt(myPrincipals.Count);
			foreach (fPrincipal p in myPrincipals)
			{
				oos.writeString(p.getName());
			}
		}

		/// <summary>
		/// Reads the name and the principals.
		/// </summary>
		protected internal virtual void readFields(fEventInputStream ois)
		{
			myName = ois.readString();
			int count = ois.readInt();
			List<fPrincipal> principals = new List<fPrincipal>(Math.Max(count, 0));
			for (int i = 0; i < count; i++)
			{
				principals.Add(new fPrincipal(ois.readString()));
			}
			myPrincipals = principals;
		}

		public override string ToString()
		{
			return myName;
		}
	}
}
