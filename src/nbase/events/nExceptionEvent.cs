using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// The reply to a request the server could not carry out: it carries the request's id, an exception
	/// id (which nExceptionFactory turns into the client exception) and the message.
	/// </summary>
	public class nExceptionEvent : nSynchronous
	{
		private int myExceptionId;
		private string myMessage;

		public nExceptionEvent() : base(nId.EXCEPTION_ID)
		{
		}

		/// <summary>
		/// A failure; the server sets the request id of the failed request.
		/// </summary>
		public nExceptionEvent(int exceptionId, string message) : base(nId.EXCEPTION_ID)
		{
			myExceptionId = exceptionId;
			myMessage = message;
		}

		public virtual int getExceptionId()
		{
			return myExceptionId;
		}

		public virtual string getMessage()
		{
			return myMessage;
		}

		/// <summary>
		/// Order: exception id, message.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myExceptionId = eis.readInt();
			myMessage = eis.readString();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeInt(myExceptionId);
			eos.writeString(myMessage);
		}
	}
}
