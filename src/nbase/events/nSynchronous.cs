using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// An event the sender waits on: it carries a request id, which the session sets to a fresh value
	/// before sending and the server copies into its reply, so the reply finds the waiting request.
	/// Pushed events that answer no request carry request id 0.
	/// </summary>
	public class nSynchronous : nEvent
	{
		/// <summary>
		/// Whether the session waits for the reply; some subclasses clear it to send without waiting.
		/// </summary>
		protected internal bool isSync = true;

		private int myRequestId;

		public nSynchronous()
		{
		}

		public nSynchronous(int id) : base(id)
		{
		}

		/// <summary>
		/// An event answering the request with the given id.
		/// </summary>
		public nSynchronous(int id, int requestId) : base(id)
		{
			myRequestId = requestId;
		}

		public override bool isSynchronous()
		{
			return isSync;
		}

		public virtual int getRequestId()
		{
			return myRequestId;
		}

		public virtual void setRequestId(int requestId)
		{
			myRequestId = requestId;
		}

		/// <summary>
		/// Reads the request id.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myRequestId = eis.readInt();
		}

		/// <summary>
		/// Writes the request id.
		/// </summary>
		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeInt(myRequestId);
		}
	}
}
