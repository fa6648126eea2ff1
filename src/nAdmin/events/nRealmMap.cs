/*
 * Lists secure realms in a synchronous event with id 56. The list stays null until addRealm or
 * readExternal creates it. A leading flag in the stream records this, so a null list and an empty
 * one travel differently.
 */
using System;
using System.Collections;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase.events;
using com.lanritro.nirvana.nbase;

namespace com.lanritro.nirvana.nAdmin.events
{
	public class nRealmMap : nSynchronous
	{
		public override nEvent createInstance()
		{
			return new nRealmMap();
		}
		private ArrayList myRealmList;

		/// <summary>
		/// NonSerialized keeps it out of .NET serialization; writeExternal uses it only to hold the
		/// realm currently being written.
		/// </summary>
		[NonSerialized()]
		private nSecureRealm myRealm;
		public nRealmMap() : base(56)
		{
			myRealmList = null;
		}


		virtual public void addRealm(nSecureRealm aRealm)
		{
			if (myRealmList == null)
			{
				myRealmList = new ArrayList();
			}
			myRealmList.Add(aRealm);
		}

		virtual public ArrayList getRealms()
		{
			return myRealmList;
		}

		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);

			// A false flag leaves myRealmList as it was, which is null for a fresh instance.
			if (ois.readBoolean())
			{
				myRealmList = new ArrayList();
				int size = ois.readInt();
				for (int sz = 0; sz < size; sz++)
				{
					nSecureRealm myRealm = new nSecureRealm();
					myRealm.readExternal(ois);
					myRealmList.Add(myRealm);
				}
			}
		}

		public override void writeExternal(fEventOutputStream oos)
		{
			base.writeExternal(oos);
			if (myRealmList != null)
			{
				oos.writeBoolean(true);
				oos.writeInt(myRealmList.Count);
				for (int sz = 0; sz < myRealmList.Count; sz++)
				{
					myRealm = (nSecureRealm)myRealmList[sz];
					myRealm.writeExternal(oos);
				}
			}
			else
			{
				oos.writeBoolean(false);
			}

		}

	}
}
