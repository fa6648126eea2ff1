/*
 * Carries a channel name, a starting event id and a size. performWrite sends them as a string, a
 * long and an int in that order, with no base part, and performRead reads them back the same way.
 */
using fBaseEvent = com.lanritro.foundation.io.fBaseEvent;
using fBaseEventFactory = com.lanritro.foundation.io.fBaseEventFactory;
using fEventInputStream = com.lanritro.foundation.io.fEventInputStream;
using fEventOutputStream = com.lanritro.foundation.io.fEventOutputStream;
using nEvent = com.lanritro.nirvana.nbase.events.nEvent;
using nEventFactory = com.lanritro.nirvana.nbase.events.nEventFactory;
namespace com.lanritro.nirvana.nAdmin.events
{
	public class nDelayedPublishTrigger:nEvent
	{
		private string myChannelName;
		private long myStartEID;
		private int mySize;
		
		public override nEvent createInstance()
		{ 
			return new nDelayedPublishTrigger();
		}
		
		public nDelayedPublishTrigger():base(106)
		{
		}

		/// <summary>
		/// Chains to the parameterless constructor so the base value is set before the fields.
		/// </summary>
		public nDelayedPublishTrigger(string chanName, long startEID, int size):this()
		{
			myStartEID = startEID;
			mySize = size;
			myChannelName = chanName;
		}

		public virtual string getChannelName()
		{
			return myChannelName;
		}

		public virtual long getStartEID()
		{
			return myStartEID;
		}
		public int getSize()
		{
			return mySize;
		}

		/// <summary>
		/// Unlike nDiagEvent, this does not call the base performWrite; only these three fields
		/// make up the body.
		/// </summary>
		public override void performWrite(fEventOutputStream oos)
		{
			oos.writeString(myChannelName);
			oos.writeLong(myStartEID);
			oos.writeInt(mySize);
		}
		
		public override void performRead(fEventInputStream ois)
		{
			myChannelName = ois.readString();
			myStartEID = ois.readLong();
			mySize = ois.readInt();
		}
	}
} 
