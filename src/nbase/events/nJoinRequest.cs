using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Joins a channel (the source, by unique id) to a channel or queue (the destination, by its
	/// attributes; their realm is set when the destination lives in another realm): events published
	/// to the source that pass the selector are also published to the destination. The reply is the
	/// same event.
	/// </summary>
	public class nJoinRequest : nSynchronous
	{
		private long mySourceId;
		private nChannelAttributes myDestination;
		private bool myRouted;
		private int myHopCount;
		private string mySelector;
		private bool myAllowPurge;
		private bool myArchival;

		public nJoinRequest() : base(nId.JOIN_ID)
		{
		}

		/// <param name="sourceId">the source channel's unique id</param>
		/// <param name="destination">the destination's attributes</param>
		/// <param name="routed">whether events may travel on over the destination's own joins</param>
		/// <param name="hopCount">how many joins an event may cross (-1 = no limit)</param>
		/// <param name="selector">the filter on event properties, or null</param>
		/// <param name="allowPurge">whether purges of the source are passed on</param>
		/// <param name="archival">an archive join to a queue that keeps every event</param>
		public nJoinRequest(long sourceId, nChannelAttributes destination, bool routed, int hopCount, string selector, bool allowPurge, bool archival) : base(nId.JOIN_ID)
		{
			mySourceId = sourceId;
			myDestination = destination;
			myRouted = routed;
			myHopCount = hopCount;
			mySelector = selector;
			myAllowPurge = allowPurge;
			myArchival = archival;
		}

		public virtual long getSourceId()
		{
			return mySourceId;
		}

		public virtual nChannelAttributes getDestination()
		{
			return myDestination;
		}

		public virtual int getHopCount()
		{
			return myHopCount;
		}

		public virtual string getSelector()
		{
			return mySelector;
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
		/// Order: source id, destination attributes, routed, hop count, selector, allow purge, archival.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			mySourceId = eis.readLong();
			myDestination = new nChannelAttributes();
			myDestination.readExternal(eis);
			myRouted = eis.readBoolean();
			myHopCount = eis.readInt();
			mySelector = eis.readString();
			myAllowPurge = eis.readBoolean();
			myArchival = eis.readBoolean();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeLong(mySourceId);
			myDestination.writeExternal(eos);
			eos.writeBoolean(myRouted);
			eos.writeInt(myHopCount);
			eos.writeString(mySelector);
			eos.writeBoolean(myAllowPurge);
			eos.writeBoolean(myArchival);
		}
	}
}
