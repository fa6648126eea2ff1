using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Pushed by the server when a channel or queue has been created; carries its attributes.
	/// </summary>
	public class nMakeChannel : nEvent
	{
		private nChannelAttributes myAttributes;

		public nMakeChannel() : base(nId.CHANNEL_CREATED_ID)
		{
		}

		public nMakeChannel(nChannelAttributes attributes) : base(nId.CHANNEL_CREATED_ID)
		{
			myAttributes = attributes;
		}

		public virtual nChannelAttributes getChannelAttributes()
		{
			return myAttributes;
		}

		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myAttributes = new nChannelAttributes();
			myAttributes.readExternal(eis);
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			myAttributes.writeExternal(eos);
		}
	}
}
