using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// An event about one channel, which it names by the channel's unique id (its attributes id)
	/// instead of carrying the whole attributes.
	/// </summary>
	public class nCachedChannelAttributes : nEvent
	{
		private long myChannelAttributesId;

		public nCachedChannelAttributes()
		{
		}

		public nCachedChannelAttributes(int id, long channelAttributesId) : base(id)
		{
			myChannelAttributesId = channelAttributesId;
		}

		/// <summary>
		/// The unique id of the channel the event is about (0 for the data stream, -1 for the realm).
		/// </summary>
		public virtual long getChannelAttributesId()
		{
			return myChannelAttributesId;
		}

		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myChannelAttributesId = eis.readLong();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeLong(myChannelAttributesId);
		}
	}
}
