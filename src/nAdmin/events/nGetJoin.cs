/*
 * Carries a list of nJoinInfo entries as a synchronous event with id 28. The list is written as a
 * count followed by each entry's own external form, and read back in the same order into the
 * instance that createInstance returns.
 */
using System;
using System.Collections;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase.events;
using com.lanritro.nirvana.nbase;

namespace com.lanritro.nirvana.nAdmin.events
{
	public class nGetJoin : nSynchronous
	{
		public override nEvent createInstance()
		{
			return new nGetJoin();
		}

		private ArrayList myJoinInfo = new ArrayList();

		public nGetJoin() : base(28)
		{
		}

		virtual public void setJoinInfo(ArrayList joinInfo)
		{
			myJoinInfo = joinInfo;
		}
		virtual public ArrayList getJoinInfo()
		{
			return myJoinInfo;
		}
		/// <summary>
		/// Entries are appended after any already in the list, so a fresh instance from
		/// createInstance ends up holding exactly the entries that were written.
		/// </summary>
		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);

			int size = ois.readInt();
			for (int i = 0; i < size; i++)
			{
				nJoinInfo myEntry = new nJoinInfo();
				myEntry.readExternal(ois);
				myJoinInfo.Add(myEntry);
			}
		}

		public override void writeExternal(fEventOutputStream oos)
		{
			base.writeExternal(oos);
			oos.writeInt(myJoinInfo.Count);
			for (int i = 0; i < myJoinInfo.Count; i++)
			{
				nJoinInfo aEntry = (nJoinInfo)myJoinInfo[i];
				aEntry.writeExternal(oos);
			}
		}
	}
}
