using System;
using com.lanritro.foundation.io;

namespace com.lanritro.foundation.security
{
	/// <summary>
	/// One ACL entry: a subject (user or group) and its privileges as a bit mask (bit i = 1L &lt;&lt; i).
	/// Wire form: the subject (fSubject.writeExternal, so a group comes back as an fAclGroup), then
	/// long privileges.
	/// </summary>
	public class fAclEntry : fBaseTransportObject
	{
		private fSubject mySubject;
		private long myPriv;

		public fAclEntry()
		{
		}

		public fAclEntry(fSubject subject, long priv)
		{
			mySubject = subject;
			myPriv = priv;
		}

		public virtual fSubject getSubject()
		{
			return mySubject;
		}

		public virtual long getPriv()
		{
			return myPriv;
		}

		public virtual void writeExternal(fEventOutputStream eos)
		{
			mySubject.writeExternal(eos);
			eos.writeLong(myPriv);
		}

		public virtual void readExternal(fEventInputStream eis)
		{
			mySubject = fSubject.parseFromExternal(eis);
			myPriv = eis.readLong();
		}
	}
}
