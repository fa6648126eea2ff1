/*
 * Carries either a log message or a listener request as an event with id 77. Whichever constructor
 * built it, both fields are streamed, the message first and then the flag.
 */
using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase.events;

namespace com.lanritro.nirvana.nAdmin.events
{
	public class nLogEvent : nEvent
	{
		public override nEvent createInstance()
		{
			return new nLogEvent();
		}

		private string myMessage;
		private bool request;

		public nLogEvent() : base(77)
		{
		}

		public nLogEvent(bool req) : base(77)
		{
			request = req;
		}

		public nLogEvent(string msg) : base(77)
		{
			myMessage = msg;
		}

		virtual public string getMessage()
		{
			return myMessage;
		}

		/// <summary>
		/// Returns the flag set by the bool constructor; the other constructors leave it false.
		/// </summary>
		virtual public bool addListener()
		{
			return request;
		}

		public override void performRead(fEventInputStream ois)
		{
			myMessage = ois.readString();
			request = ois.readBoolean();
		}
		public override void performWrite(fEventOutputStream oos)
		{
			oos.writeString(myMessage);
			oos.writeBoolean(request);
		}
	}
}
