/*
 * Carries a list of configuration objects. Setting the list, through the constructor or
 * setConfigObjects, copies the entries into a new list, so later changes to the caller's list are
 * not seen. readExternal builds a new list of fConfigObject entries read in turn after the base
 * part. writeExternal sends the count and then each object.
 */
using System;
using System.Collections;
using fBaseEventFactory = com.lanritro.foundation.io.fBaseEventFactory;
using fBaseEvent = com.lanritro.foundation.io.fBaseEvent;
using fConfigObject = com.lanritro.foundation.configuration.fConfigObject;
using fEventInputStream = com.lanritro.foundation.io.fEventInputStream;
using fEventOutputStream = com.lanritro.foundation.io.fEventOutputStream;
using nEvent = com.lanritro.nirvana.nbase.events.nEvent;
using nEventFactory = com.lanritro.nirvana.nbase.events.nEventFactory;
using nSynchronous = com.lanritro.nirvana.nbase.events.nSynchronous;
namespace com.lanritro.nirvana.nAdmin.events
{
	public class nConfiguration:nSynchronous
	{
		private  ArrayList myConfigObjects = null;
		
		public override nEvent createInstance()
		{
			return new nConfiguration();
		}

		public nConfiguration()
		{
		}
		public nConfiguration(int request):base(request)
		{
		}
		public nConfiguration(int request, ArrayList configObjects):base(request)
		{
			copyVector(configObjects);
		}
		/// <summary>
		/// A shallow copy, so the entries themselves are shared. A null argument throws when Count
		/// is read.
		/// </summary>
		private void copyVector(ArrayList config)
		{
			myConfigObjects = new ArrayList();
			for (int i = 0; i < config.Count; i++)
			{
				myConfigObjects.Add(config[i]);
			}
		}
		
		public virtual ArrayList getConfigObjects()
		{
			return myConfigObjects;
		}
		public virtual void setConfigObjects(ArrayList vec)
		{
			copyVector(vec);
		}
		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);
			int num = ois.readInt();
			// Replaces any current list, so a read never merges with older entries.
			myConfigObjects = new ArrayList();
			for (int i = 0; i < num; i++)
			{
				fConfigObject obj = new fConfigObject();
				obj.readExternal(ois);
				myConfigObjects.Add(obj);
			}
		}
		/// <summary>
		/// A null list is sent as a count of zero. An entry that is not an fConfigObject, or that
		/// fails to write, throws, so no event with a wrong count is sent.
		/// </summary>
		public override void writeExternal(fEventOutputStream oos)
		{
			base.writeExternal(oos);
			if (myConfigObjects == null)
			{
				// The field itself is replaced, so afterwards getConfigObjects returns an empty
				// list instead of null.
				myConfigObjects = new ArrayList();
			}
			oos.writeInt(myConfigObjects.Count);
			for (int i = 0; i < myConfigObjects.Count; i++)
			{
				try
				{
					fConfigObject obj = (fConfigObject) myConfigObjects[i];
					obj.writeExternal(oos);
				}
				catch (Exception)
				{
					// Rethrows with the original stack trace, leaving the stream partly written.
					throw;
				}
			}
		}
	}
} // com.lanritro.nirvana.nAdmin.events namespace
