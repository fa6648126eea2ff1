using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Pushed by the server when the join from the source channel (the attributes id) to the destination
	/// has been deleted.
	/// </summary>
	public class nDelJoin : nCachedChannelAttributes
	{
		private nChannelAttributes myDestination;

		public nDelJoin() : base(nId.DELETE_JOIN_ID, 0)
		{
		}

		public nDelJoin(nChannelAttributes source, nChannelAttributes destination) : base(nId.DELETE_JOIN_ID, source.getUniqueId())
		{
			myDestination = destination;
		}

		public virtual nChannelAttributes getDestinationAttributes()
		{
			return myDestination;
		}

		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myDestination = new nChannelAttributes();
			myDestination.readExternal(eis);
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			myDestination.writeExternal(eos);
		}
	}
}
