/*
 * Tells cluster members about a store's interest and storage needs through a store id, two flags
 * and a store event id. performWrite sends the id, one flag byte and the event id, and performRead
 * reads them back in that order. Neither method touches a base part.
 */
using fBaseEvent = com.lanritro.foundation.io.fBaseEvent;
using fBaseEventFactory = com.lanritro.foundation.io.fBaseEventFactory;
using fEventInputStream = com.lanritro.foundation.io.fEventInputStream;
using fEventOutputStream = com.lanritro.foundation.io.fEventOutputStream;
using nEvent = com.lanritro.nirvana.nbase.events.nEvent;
using nEventFactory = com.lanritro.nirvana.nbase.events.nEventFactory;
namespace com.lanritro.nirvana.nAdmin.events
{
	public class nClusterTopicRegistration:nEvent
	{
		private long myStoreId;
		private bool _hasInterest;
		private bool _needToStore;
		private long myStoreEID;

		public nClusterTopicRegistration():base(109)
		{
		}

		/// <summary>
		/// Uses -1 as the event id when none is given; it is still written like any other value.
		/// </summary>
		public nClusterTopicRegistration(long id, bool interest, bool store):this(id, interest, store, -1)
		{
		}

		public nClusterTopicRegistration(long id, bool interest, bool store, long eid):base(109)
		{
			myStoreId = id;
			_hasInterest = interest;
			_needToStore = store;
			myStoreEID = eid;
		}
		
		public virtual long getStoreId()
		{
			return myStoreId;
		}
		
		public virtual bool hasInterest()
		{
			return _hasInterest;
		}
		
		public virtual bool needToStore()
		{
			return _needToStore;
		}
		
		public virtual long getStoreEID()
		{
			return myStoreEID;
		}

		public virtual void setStoreEID(long myStoreEID)
		{
			this.myStoreEID = myStoreEID;
		}

		public override void performWrite(fEventOutputStream oos)
		{
			oos.writeLong(myStoreId);
			// Bit 1 is interest and bit 2 is store; both set gives 3.
			byte value = 0;
			if (_hasInterest)
			{
				value++;
			}
			if (_needToStore)
			{
				value = (byte)((int) value + 2);
			}
			oos.writeByte(value);
			oos.writeLong(myStoreEID);
		}
		
		public override void performRead(fEventInputStream ois)
		{
			myStoreId = ois.readLong();
			byte value = ois.readByte();

			// Flags are only ever set to true here. They start false on an instance made by
			// createInstance, so clear bits leave them false.
			if ((value & (byte) 1) != 0)
			{
				_hasInterest = true;
			}
			if ((value & (byte) 2) != 0)
			{
				_needToStore = true;
			}
			myStoreEID = ois.readLong();
		}
		
		public override nEvent createInstance()
		{ 
			return new nClusterTopicRegistration();
		}
	}
} // com.lanritro.nirvana.nAdmin.events namespace
