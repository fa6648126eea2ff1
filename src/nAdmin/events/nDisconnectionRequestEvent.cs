/*
 * Carries a connection id with two flags, redirect and reset, packed into one byte. performWrite
 * sends the id and then the byte, and performRead reads them back, taking each flag from its own
 * bit. No base part is written, and isSynchronous is overridden to return false.
 */
using fBaseEvent = com.lanritro.foundation.io.fBaseEvent;
using fBaseEventFactory = com.lanritro.foundation.io.fBaseEventFactory;
using fEventInputStream = com.lanritro.foundation.io.fEventInputStream;
using fEventOutputStream = com.lanritro.foundation.io.fEventOutputStream;
using nEvent = com.lanritro.nirvana.nbase.events.nEvent;
using nEventFactory = com.lanritro.nirvana.nbase.events.nEventFactory;
namespace com.lanritro.nirvana.nAdmin.events
{
	public class nDisconnectionRequestEvent:nEvent
	{
		private string myConnectionID;
		private bool sendRedirect;
		private bool _sendReset;

		public override nEvent createInstance()
		{ 
			return new nDisconnectionRequestEvent();
		}

		/// <summary>
		/// Passes nothing to the base constructor, while the three-argument constructor passes 43.
		/// </summary>
		public nDisconnectionRequestEvent()
		{
		}

		public nDisconnectionRequestEvent(string aconnectionID, bool redirect, bool reset):base(43)
		{
			myConnectionID = aconnectionID;
			sendRedirect = redirect;
			_sendReset = reset;
		}
		
		public virtual string getConnectionID()
		{
			return myConnectionID;
		}

		public virtual bool sendRedirection()
		{
			return sendRedirect;
		}

		public virtual bool sendReset()
		{
			return _sendReset;
		}
		
		public override bool isSynchronous()
		{
			return false;
		}
		public override void performWrite(fEventOutputStream oos)
		{
			oos.writeString(myConnectionID);
			// Bit 1 is redirect and bit 2 is reset; both set gives 3, and reset alone gives 2.
			byte value = 0;
			if (sendRedirect)
			{
				value = 1;
			}
			if (_sendReset)
			{
				value = (byte)((int) value + 2);
			}
			oos.writeByte(value);
		}
		
		public override void performRead(fEventInputStream ois)
		{
			myConnectionID = ois.readString();
			byte value = ois.readByte();

			// Any other bits in the byte are ignored.
			sendRedirect = ((value & (byte) 1) != 0);
			_sendReset = ((value & (byte) 2) != 0);
		}
	}
} // com.lanritro.nirvana.nAdmin.events namespace
