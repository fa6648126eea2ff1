/*
 * Carries a queue event reference between cluster members: channel, subscriber and event ids, a
 * connection id and two flags. After the base part, the three ids go out as longs, then the two
 * flags packed into one byte, then the connection id. performRead reads them back in the same
 * order.
 */
using fBaseEventFactory = com.lanritro.foundation.io.fBaseEventFactory;
using fEventInputStream = com.lanritro.foundation.io.fEventInputStream;
using fEventOutputStream = com.lanritro.foundation.io.fEventOutputStream;
using fConfigObject = com.lanritro.foundation.configuration.fConfigObject;
using nEvent = com.lanritro.nirvana.nbase.events.nEvent;
using nEventFactory = com.lanritro.nirvana.nbase.events.nEventFactory;
using nSynchronous = com.lanritro.nirvana.nbase.events.nSynchronous;
namespace com.lanritro.nirvana.nAdmin.events
{
	public class nClusterQueueEvent:nSynchronous
	{
		private long myChannelId;
		private long mySubscriberId;
		private long myEID;
		private string myConId;
		private bool _waitForConfirm;
		/// <summary>
		/// Set through setRemoveFromList and sent as bit 2 of the flag byte.
		/// </summary>
		private bool remove = false;

		public override nEvent createInstance()
		{ 
			return new nClusterQueueEvent();
		}

		public nClusterQueueEvent():base(108)
		{
		}

		/// <summary>
		/// Chains to the parameterless constructor so the base value is set once. remove starts
		/// false and only setRemoveFromList changes it.
		/// </summary>
		public nClusterQueueEvent(long chanId, long subId, long eid, bool wait, string conId) : this()
		{
			myChannelId = chanId;
			myEID = eid;
			mySubscriberId = subId;
			_waitForConfirm = wait;
			myConId = conId;
		}

		public virtual bool removeFromList()
		{
			return remove;
		}

		public virtual void setRemoveFromList(bool flag)
		{
			remove = flag;
		}

		public virtual string getConnectionId()
		{
			return myConId;
		}

		public virtual bool waitForConfirm()
		{
			return _waitForConfirm;
		}

		public virtual long getChannelId()
		{
			return myChannelId;
		}

		public virtual void setChannelId(long myChannelId)
		{
			this.myChannelId = myChannelId;
		}

		public virtual long getEID()
		{
			return myEID;
		}

		public virtual long getSubscriberId()
		{
			return mySubscriberId;
		}

		public virtual void setEID(long myEID)
		{
			this.myEID = myEID;
		}

		public override void performWrite(fEventOutputStream oos)
		{
			base.performWrite(oos);
			oos.writeLong(myChannelId);
			oos.writeLong(mySubscriberId);
			oos.writeLong(myEID);
			// Bit 1 is wait-for-confirm and bit 2 is remove: both set gives 3, and remove alone
			// gives 2.
			byte value = (byte) 0;
			if (_waitForConfirm)
			{
				value = (byte) 1;
			}
			if (remove)
			{
				value = (byte)((int) value + 2);
			}
			oos.writeByte(value);
			oos.writeString(myConId);
		}
		
		public override void performRead(fEventInputStream ois)
		{
			base.performRead(ois);
			myChannelId = ois.readLong();
			mySubscriberId = ois.readLong();
			myEID = ois.readLong();
			// Each flag is taken from its own bit, so any other bits in the byte are ignored.
			byte value = ois.readByte();
			_waitForConfirm = ((value & (byte) 1) != 0);
			remove = ((value & (byte) 2) != 0);
			myConId = ois.readString();
		}
	}
}
