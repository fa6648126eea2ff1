using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Asks the server to delete a channel (or queue), named by its attributes (the unique id when it
	/// is set, else the name). The reply is the same event.
	/// </summary>
	public class nDeleteChannelRequest : nSynchronous
	{
		private nChannelAttributes myAttributes;
		private bool myQueue;

		public nDeleteChannelRequest() : base(nId.DELETE_CHANNEL_ID)
		{
		}

		public nDeleteChannelRequest(nChannelAttributes attr, bool queue) : base(nId.DELETE_CHANNEL_ID)
		{
			myAttributes = attr;
			myQueue = queue;
		}

		public virtual nChannelAttributes getChannelAttributes()
		{
			return myAttributes;
		}

		public virtual bool isQueue()
		{
			return myQueue;
		}

		/// <summary>
		/// Order: attributes, queue flag.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myAttributes = new nChannelAttributes();
			myAttributes.readExternal(eis);
			myQueue = eis.readBoolean();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			myAttributes.writeExternal(eos);
			eos.writeBoolean(myQueue);
		}
	}
}
