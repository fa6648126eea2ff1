using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Sets the server's timeouts and limits for the session's durable objects; the reply is the same
	/// event.
	/// </summary>
	public class nTimeOutUpdate : nSynchronous
	{
		private long myEventWait;
		private long myDiscWait;
		private long myTxPubWait;
		private long myKaWait;
		private int myLow;
		private int myHigh;
		private int myBlock;
		private int myAccess;
		private int myPush;

		public nTimeOutUpdate() : base(nId.TIMEOUT_UPDATE_ID)
		{
		}

		/// <param name="eventWait">how long to wait for an event to be published</param>
		/// <param name="discWait">how long to wait before reporting a server disconnect</param>
		/// <param name="txPubWait">how long to wait for a transaction publish to complete</param>
		/// <param name="kaWait">the keep-alive interval</param>
		/// <param name="low">the low water mark at which publishing may resume</param>
		/// <param name="high">the high water mark at which a publisher is blocked</param>
		/// <param name="block">how long a publish may block</param>
		/// <param name="access">the access wait</param>
		/// <param name="push">the push wait</param>
		public nTimeOutUpdate(long eventWait, long discWait, long txPubWait, long kaWait, int low, int high, int block, int access, int push) : base(nId.TIMEOUT_UPDATE_ID)
		{
			myEventWait = eventWait;
			myDiscWait = discWait;
			myTxPubWait = txPubWait;
			myKaWait = kaWait;
			myLow = low;
			myHigh = high;
			myBlock = block;
			myAccess = access;
			myPush = push;
		}

		/// <summary>
		/// The values in the order of the constructor: the four waits, then low, high, block, access,
		/// push.
		/// </summary>
		public virtual long[] getValues()
		{
			return new long[] { myEventWait, myDiscWait, myTxPubWait, myKaWait, myLow, myHigh, myBlock, myAccess, myPush };
		}

		/// <summary>
		/// Order: the four waits (long), then low, high, block, access, push (int).
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myEventWait = eis.readLong();
			myDiscWait = eis.readLong();
			myTxPubWait = eis.readLong();
			myKaWait = eis.readLong();
			myLow = eis.readInt();
			myHigh = eis.readInt();
			myBlock = eis.readInt();
			myAccess = eis.readInt();
			myPush = eis.readInt();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeLong(myEventWait);
			eos.writeLong(myDiscWait);
			eos.writeLong(myTxPubWait);
			eos.writeLong(myKaWait);
			eos.writeInt(myLow);
			eos.writeInt(myHigh);
			eos.writeInt(myBlock);
			eos.writeInt(myAccess);
			eos.writeInt(myPush);
		}
	}
}
