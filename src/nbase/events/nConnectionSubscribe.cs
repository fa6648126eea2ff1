using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Starts or stops the connection updates (nConnectionUpdate) of a channel, or of the whole realm
	/// when the attributes' unique id is -1.
	/// </summary>
	public class nConnectionSubscribe : nSynchronous
	{
		private nChannelAttributes myAttributes;
		private bool mySubscribe;

		public nConnectionSubscribe() : base(nId.CONNECTION_SUBSCRIBE_ID)
		{
		}

		public nConnectionSubscribe(nChannelAttributes nca, bool subscribe) : base(nId.CONNECTION_SUBSCRIBE_ID)
		{
			myAttributes = nca;
			mySubscribe = subscribe;
		}

		public virtual nChannelAttributes getChannelAttributes()
		{
			return myAttributes;
		}

		/// <summary>
		/// True to start the updates, false to stop them.
		/// </summary>
		public virtual bool isSubscribe()
		{
			return mySubscribe;
		}

		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myAttributes = new nChannelAttributes();
			myAttributes.readExternal(eis);
			mySubscribe = eis.readBoolean();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			myAttributes.writeExternal(eos);
			eos.writeBoolean(mySubscribe);
		}
	}
}
