using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// The reply to a request the caller has no permission for; it carries the request's id and the
	/// server's message. The session turns it into an nSecurityException.
	/// </summary>
	public class nSecurity : nSynchronous
	{
		private string myMessage;

		public nSecurity() : base(nId.SECURITY_ID)
		{
		}

		/// <summary>
		/// A refusal; the server sets the request id of the refused request.
		/// </summary>
		public nSecurity(string message) : base(nId.SECURITY_ID)
		{
			myMessage = message;
		}

		public virtual string getMessage()
		{
			return myMessage;
		}

		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myMessage = eis.readString();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeString(myMessage);
		}
	}
}
