/*
 * Carries a list of adapter driver statuses. After the base part, writeExternal sends the count
 * and then each nDriverStatus. readExternal reads the count and then that many entries.
 */
using System.Collections;
using com.lanritro.nirvana.nAdmin;
using fBaseEvent = com.lanritro.foundation.io.fBaseEvent;
using fBaseEventFactory = com.lanritro.foundation.io.fBaseEventFactory;
using fDefaultSecureObject = com.lanritro.foundation.io.fDefaultSecureObject;
using fEventInputStream = com.lanritro.foundation.io.fEventInputStream;
using fEventOutputStream = com.lanritro.foundation.io.fEventOutputStream;
using nDriverStatus = com.lanritro.nirvana.nbase.nDriverStatus;
using nEvent = com.lanritro.nirvana.nbase.events.nEvent;
using nEventFactory = com.lanritro.nirvana.nbase.events.nEventFactory;
using nSynchronous = com.lanritro.nirvana.nbase.events.nSynchronous;
namespace com.lanritro.nirvana.nAdmin.events
{
	public class nGetAdapters:nSynchronous
	{
		public override nEvent createInstance()
		{ 
			return new nGetAdapters();
		}

		/// <summary>
		/// Starts as an empty list. setAdapters stores the caller's list itself, not a copy.
		/// </summary>
		private ArrayList myData = new ArrayList();

		public nGetAdapters() :base(82)
		{
		}
  
		public virtual ArrayList getAdapters()
		{
			return myData;
		}

		public virtual void setAdapters(ArrayList data)
		{
			myData = data;
		}
		
		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);
			int size = ois.readInt();
			// Entries are appended to the current list, which is empty on an instance from
			// createInstance.
			for (int i = 0; i < size; i++)
			{
				nDriverStatus j = new nDriverStatus();
				j.readExternal(ois);
				myData.Add(j);
			}
		}

		public override void writeExternal(fEventOutputStream oos)
		{
			base.writeExternal(oos);
			oos.writeInt(myData.Count);
			for (int i = 0; i < myData.Count; i++)
			{
				// Every entry must be an nDriverStatus, or the cast throws after the count has
				// already been written.
				nDriverStatus j = (nDriverStatus) myData[i];
				j.writeExternal(oos);
			}
		}
	}
} // com.lanritro.nirvana.nAdmin.events namespace
