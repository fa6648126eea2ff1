using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Deletes the join from a channel (by unique id) to a destination (by its attributes, realm set
	/// when in another realm). The reply is the same event.
	/// </summary>
	public class nDeleteJoinRequest : nSynchronous
	{
		private long mySourceId;
		private nChannelAttributes myDestination;

		public nDeleteJoinRequest() : base(nId.DELETE_JOIN_REQUEST_ID)
		{
		}

		public nDeleteJoinRequest(long sourceId, nChannelAttributes destination) : base(nId.DELETE_JOIN_REQUEST_ID)
		{
			mySourceId = sourceId;
			myDestination = destination;
		}

		public virtual long getSourceId()
		{
			return mySourceId;
		}

		public virtual nChannelAttributes getDestination()
		{
			return myDestination;
		}

		/// <summary>
		/// Order: source id, destination attributes.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			mySourceId = eis.readLong();
			myDestination = new nChannelAttributes();
			myDestination.readExternal(eis);
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeLong(mySourceId);
			myDestination.writeExternal(eos);
		}
	}
}
