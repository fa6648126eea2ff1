using fEventInputStream = com.lanritro.foundation.io.fEventInputStream;
using fEventOutputStream = com.lanritro.foundation.io.fEventOutputStream;
using nCachedChannelAttributes = com.lanritro.nirvana.nbase.events.nCachedChannelAttributes;
using nChannelAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;
using nEvent = com.lanritro.nirvana.nbase.events.nEvent;
using nPublished = com.lanritro.nirvana.nbase.events.nPublished;
using nPublishedJoin = com.lanritro.nirvana.nbase.events.nPublishedJoin;

namespace com.lanritro.nirvana.nAdmin.events
{
	/// <summary>
	/// Title:         Nirvana <BR>
	/// Description: <BR>
	/// General Events used in Nirvana <BR>
	/// </summary>
	public class nServerJoin : nCachedChannelAttributes
	{ 
		private nPublishedJoin myEvent;
		private long myEID;
		private long myDestination;
		private string myKey;

		/// <summary>
		/// Create a new instance of the event
		/// </summary>
		public override nEvent createInstance()
		{
			return new nServerJoin();
		}

		/// <summary>
		/// Default constructor, required for the fEventSerialization
		/// </summary>
		public nServerJoin()
		{
		}
		
		/// <summary>
		/// Create an new event
		/// </summary>
		/// <param name="src"></param>
		/// <param name="dst"></param>
		/// <param name="key"></param>
		/// <param name="eid">fOffsets event that this is for</param>
		public nServerJoin(nChannelAttributes src, nChannelAttributes dst, string key, long eid) : base(60, src.getUniqueId())
		{
			// Only the destination's unique id is kept, not the attributes object itself.
			myDestination = dst.getUniqueId();
			myEID = eid;
			myKey = key;
			// With only an eid, no nested event is carried and performWrite writes the false flag.
			myEvent = null;
		}

		/// <summary>
		/// Create a new event
		/// </summary>
		/// <param name="src"></param>
		/// <param name="dst"></param>
		/// <param name="key"></param>
		/// <param name="evt"></param>
		public nServerJoin(nChannelAttributes src, nChannelAttributes dst, string key, nPublishedJoin evt) : base(60, src.getUniqueId())
		{
			myDestination = dst.getUniqueId();
			myEvent = evt;
			myKey = key;
			// The eid is taken from the supplied event so that getEID matches it without a
			// separate argument.
			myEID = ((nPublished)evt).getEID();
		}

		/// <summary>
		/// Return the published event
		/// </summary>
		/// <returns></returns>
		public virtual nPublishedJoin getEvent()
		{
			return myEvent;
		}

		/// <summary>
		/// Return the eid
		/// </summary>
		/// <returns></returns>
		public virtual long getEID()
		{
			return myEID;
		}

		public virtual long getDestinationId()
		{
			return myDestination;
		}

		/// <summary>
		/// Should this event be passed in an existing thread
		/// </summary>
		/// <returns></returns>
		public override bool isSynchronous()
		{
			return false;
		}

		/// <summary>
		/// Get the join key
		/// </summary>
		/// <returns>join key</returns>
		public virtual string getJoinKey()
		{
			return myKey;
		}

		/// <summary>
		/// Read the event
		/// </summary>
		public override void performRead(fEventInputStream ois)
		{
			// The base fields are read first, mirroring performWrite; the order here must match it
			// field for field.
			base.performRead(ois);
			myEID = ois.readLong();
			myDestination = ois.readLong();
			myKey = ois.readString();

			// A boolean flag marks whether a nested join event follows, so a null event
			// round-trips as null.
			if (ois.readBoolean())
			{
				myEvent = (nPublishedJoin)ois.readEvent();
			}
			else
			{
				myEvent = null;
			}
		}

		/// <summary>
		/// Write the event
		/// </summary>
		public override void performWrite(fEventOutputStream oos)
		{
			base.performWrite(oos);
			oos.writeLong(myEID);
			oos.writeLong(myDestination);
			oos.writeString(myKey);
			// The flag is written before the event so the reader knows whether to call readEvent.
			if (myEvent != null)
			{
				oos.writeBoolean(true);
				oos.writeEvent(myEvent);
			}
			else
			{
				oos.writeBoolean(false);
			}
		}
	}
}
