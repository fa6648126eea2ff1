using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Removes a channel's stored events whose ids lie in a range (both ends included). The reply is
	/// the same event with the number of events removed.
	/// </summary>
	public class nPurgeRequest : nSynchronous
	{
		private long myChannelId;
		private long myStartEID;
		private long myEndEID;
		private long myPurged;

		public nPurgeRequest() : base(nId.PURGE_ID)
		{
		}

		public nPurgeRequest(long channelId, long startEID, long endEID) : base(nId.PURGE_ID)
		{
			myChannelId = channelId;
			myStartEID = startEID;
			myEndEID = endEID;
		}

		public virtual long getChannelId()
		{
			return myChannelId;
		}

		public virtual long getStartEID()
		{
			return myStartEID;
		}

		public virtual long getEndEID()
		{
			return myEndEID;
		}

		public virtual long getPurgedCount()
		{
			return myPurged;
		}

		public virtual void setPurgedCount(long purged)
		{
			myPurged = purged;
		}

		/// <summary>
		/// Order: channel id, start id, end id, number purged.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myChannelId = eis.readLong();
			myStartEID = eis.readLong();
			myEndEID = eis.readLong();
			myPurged = eis.readLong();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeLong(myChannelId);
			eos.writeLong(myStartEID);
			eos.writeLong(myEndEID);
			eos.writeLong(myPurged);
		}
	}
}
