using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Asks the server to create a channel (or a queue) with the given attributes, its first event to
	/// get the given id. The reply is the same event whose attributes are the stored channel's (with
	/// the unique id the server gave it).
	/// </summary>
	public class nCreateChannelRequest : nSynchronous
	{
		private nChannelAttributes myAttributes;
		private long myInitialEID;
		private bool myQueue;

		public nCreateChannelRequest() : base(nId.CREATE_CHANNEL_ID)
		{
		}

		/// <param name="attr">the attributes of the new store (its name at least)</param>
		/// <param name="initialEID">the id of the first event published to it</param>
		/// <param name="queue">true for a queue, false for a channel</param>
		public nCreateChannelRequest(nChannelAttributes attr, long initialEID, bool queue) : base(nId.CREATE_CHANNEL_ID)
		{
			myAttributes = attr;
			myInitialEID = initialEID;
			myQueue = queue;
		}

		/// <summary>
		/// The reply: the request with the created store's attributes.
		/// </summary>
		public nCreateChannelRequest(nCreateChannelRequest request, nChannelAttributes created) : base(nId.CREATE_CHANNEL_ID, request.getRequestId())
		{
			myAttributes = created;
			myInitialEID = request.myInitialEID;
			myQueue = request.myQueue;
		}

		public virtual nChannelAttributes getChannelAttributes()
		{
			return myAttributes;
		}

		public virtual long getInitialEID()
		{
			return myInitialEID;
		}

		public virtual bool isQueue()
		{
			return myQueue;
		}

		/// <summary>
		/// Order: attributes, initial event id, queue flag.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myAttributes = new nChannelAttributes();
			myAttributes.readExternal(eis);
			myInitialEID = eis.readLong();
			myQueue = eis.readBoolean();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			myAttributes.writeExternal(eos);
			eos.writeLong(myInitialEID);
			eos.writeBoolean(myQueue);
		}
	}
}
