using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Asks for a channel's last event id (the id the last published event got, whether still stored
	/// or not) and the id of the last event it still stores. The reply is the same event with both
	/// (-1 when there is none).
	/// </summary>
	public class nLastEIDRequest : nSynchronous
	{
		private long myChannelId;
		private long myLastEID = -1;
		private long myLastStoredEID = -1;

		public nLastEIDRequest() : base(nId.LAST_EID_ID)
		{
		}

		public nLastEIDRequest(long channelId) : base(nId.LAST_EID_ID)
		{
			myChannelId = channelId;
		}

		public virtual long getChannelId()
		{
			return myChannelId;
		}

		public virtual long getLastEID()
		{
			return myLastEID;
		}

		public virtual long getLastStoredEID()
		{
			return myLastStoredEID;
		}

		/// <summary>
		/// Sets the result the server replies with.
		/// </summary>
		public virtual void setResult(long lastEID, long lastStoredEID)
		{
			myLastEID = lastEID;
			myLastStoredEID = lastStoredEID;
		}

		/// <summary>
		/// Order: channel id, last event id, last stored event id.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myChannelId = eis.readLong();
			myLastEID = eis.readLong();
			myLastStoredEID = eis.readLong();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeLong(myChannelId);
			eos.writeLong(myLastEID);
			eos.writeLong(myLastStoredEID);
		}
	}
}
