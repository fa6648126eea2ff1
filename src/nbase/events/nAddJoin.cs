using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Pushed by the server when a join has been added: events of the source channel (the attributes id)
	/// are forwarded to the destination (whose realm is null when it is in the same realm).
	/// </summary>
	public class nAddJoin : nCachedChannelAttributes
	{
		private nChannelAttributes myDestination;
		private string mySelector;
		private int myHopCount;
		private bool myAllowPurge;
		private bool myArchival;

		public nAddJoin() : base(nId.NEW_JOIN_ID, 0)
		{
		}

		/// <param name="source">the channel whose events are joined</param>
		/// <param name="destination">the channel or queue that receives them</param>
		/// <param name="selector">the filter on the events, or null</param>
		/// <param name="hopCount">how many joins an event may pass</param>
		/// <param name="allowPurge">whether purges of the source are forwarded</param>
		/// <param name="archival">whether the join is an archive join into a queue</param>
		public nAddJoin(nChannelAttributes source, nChannelAttributes destination, string selector, int hopCount, bool allowPurge, bool archival) : base(nId.NEW_JOIN_ID, source.getUniqueId())
		{
			myDestination = destination;
			mySelector = selector;
			myHopCount = hopCount;
			myAllowPurge = allowPurge;
			myArchival = archival;
		}

		public virtual nChannelAttributes getDestination()
		{
			return myDestination;
		}

		public virtual string getSelector()
		{
			return mySelector;
		}

		public virtual int getHopCount()
		{
			return myHopCount;
		}

		public virtual bool allowPurge()
		{
			return myAllowPurge;
		}

		public virtual bool isArchival()
		{
			return myArchival;
		}

		/// <summary>
		/// Order after the source id: destination, selector, hop count, purge flag, archival flag.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myDestination = new nChannelAttributes();
			myDestination.readExternal(eis);
			mySelector = eis.readString();
			myHopCount = eis.readInt();
			myAllowPurge = eis.readBoolean();
			myArchival = eis.readBoolean();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			myDestination.writeExternal(eos);
			eos.writeString(mySelector);
			eos.writeInt(myHopCount);
			eos.writeBoolean(myAllowPurge);
			eos.writeBoolean(myArchival);
		}
	}
}
