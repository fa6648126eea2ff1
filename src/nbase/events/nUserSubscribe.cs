using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Subscribes the session to a channel from an event id on, optionally with a selector; the server
	/// answers with the same event and then pushes the channel's events (nPublished).
	/// </summary>
	public class nUserSubscribe : nSynchronous
	{
		private nChannelAttributes myAttributes;
		private long myEID;
		private string mySelector;
		private int myWindowSize;
		private int myPriority;
		private bool myNoLocal;

		public nUserSubscribe() : base(nId.USER_SUBSCRIBE_ID)
		{
		}

		/// <param name="attr">the channel</param>
		/// <param name="eid">the first event id wanted</param>
		/// <param name="selector">the filter on event properties, or null</param>
		/// <param name="windowSize">events delivered per window (-1 = the server's default)</param>
		/// <param name="priority">the subscriber's priority (-1 = the server's default)</param>
		/// <param name="noLocal">true to skip events this session publishes</param>
		public nUserSubscribe(nChannelAttributes attr, long eid, string selector, int windowSize, int priority, bool noLocal) : base(nId.USER_SUBSCRIBE_ID)
		{
			myAttributes = attr;
			myEID = eid;
			mySelector = selector;
			myWindowSize = windowSize;
			myPriority = priority;
			myNoLocal = noLocal;
		}

		public virtual nChannelAttributes getChannelAttributes()
		{
			return myAttributes;
		}

		public virtual long getEID()
		{
			return myEID;
		}

		public virtual string getSelector()
		{
			return mySelector;
		}

		/// <summary>
		/// Order: attributes, event id, selector, window size, priority, no-local flag.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myAttributes = new nChannelAttributes();
			myAttributes.readExternal(eis);
			myEID = eis.readLong();
			mySelector = eis.readString();
			myWindowSize = eis.readInt();
			myPriority = eis.readInt();
			myNoLocal = eis.readBoolean();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			myAttributes.writeExternal(eos);
			eos.writeLong(myEID);
			eos.writeString(mySelector);
			eos.writeInt(myWindowSize);
			eos.writeInt(myPriority);
			eos.writeBoolean(myNoLocal);
		}
	}
}
