/*
 * Announces a realm's new parent as an event with id 70. It holds the realm and, optionally, the
 * old parent's name; the realm is written in its own external form, followed by the old parent
 * string.
 */
using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase.events;
using com.lanritro.nirvana.nbase;
using nRealm = com.lanritro.nirvana.client.nRealm;

namespace com.lanritro.nirvana.nAdmin.events
{
	public class nParentRealm : nEvent
	{
		public override nEvent createInstance()
		{
			return new nParentRealm();
		}
		public nParentRealm()
		{
		}

		private nRealm myRealm;
		private string myOldParent;

		public nParentRealm(nRealm newRealm) : base(70)
		{
			myRealm = newRealm;
			// Null marks that no old parent was given.
			myOldParent = null;
		}

		public nParentRealm(string oldParent, nRealm newRealm) : base(70)
		{
			myRealm = newRealm;
			myOldParent = oldParent;
		}

		virtual public nRealm getRealm()
		{
			return myRealm;
		}

		/// <summary>
		/// Hidden with new, so it applies only when called through an nParentRealm reference.
		/// </summary>
		public new virtual bool isSynchronous()
		{
			return false;
		}

		virtual public string getOldParent()
		{
			return myOldParent;
		}

		public override void performRead(fEventInputStream ois)
		{
			myRealm = new nRealm();
			myRealm.readExternal(ois);
			myOldParent = ois.readString();
		}
		public override void performWrite(fEventOutputStream oos)
		{
			myRealm.writeExternal(oos);
			oos.writeString(myOldParent);
		}
	}
}
