using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Looks a channel up by name: the request carries attributes with the name, the reply (the same
	/// event) the channel's full attributes, unique id included.
	/// </summary>
	public class nUserFind : nSynchronous
	{
		private nChannelAttributes myAttributes;

		public nUserFind() : base(nId.USER_FIND_ID)
		{
		}

		public nUserFind(nChannelAttributes nca) : base(nId.USER_FIND_ID)
		{
			myAttributes = nca;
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
