using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Ends the session's subscription to a channel (by unique id): the server stops pushing its
	/// events. The reply is the same event.
	/// </summary>
	public class nUnsubscribeRequest : nSynchronous
	{
		private long myChannelId;

		public nUnsubscribeRequest() : base(nId.UNSUBSCRIBE_ID)
		{
		}

		public nUnsubscribeRequest(long channelId) : base(nId.UNSUBSCRIBE_ID)
		{
			myChannelId = channelId;
		}

		public virtual long getChannelId()
		{
			return myChannelId;
		}

		/// <summary>
		/// Order: channel id.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myChannelId = eis.readLong();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeLong(myChannelId);
		}
	}
}
