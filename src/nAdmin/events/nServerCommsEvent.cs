using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase.events;


namespace com.lanritro.nirvana.nAdmin.events
{
	/// <summary>
	/// Title: Nirvana <BR>
	/// Description: <BR>
	/// General Events used in Nirvana <BR>
	/// </summary>
	public class nServerCommsEvent : nEvent
	{
		public const byte connectReq = 0xA;
		public const byte connectAck = 0xC;
		public const byte connectNak = 0xE;
		public const byte connectClose = 0x10;
		public const byte data = 0x14;

		private fBaseEventFactory myFactory = null;

		private byte myCommand;
		private long mySessionId;
		private string myName;
		private nEvent myEvent;

		/// <summary>
		/// Create a new instance of the event
		/// </summary>
		public override nEvent createInstance()
		{
			return new nServerCommsEvent();
		}

		/// <summary>
		/// Get the command value
		/// </summary>
		/// <returns></returns>
		public virtual byte getCommand()
		{
			return myCommand;
		}

		/// <summary>
		/// Set the command value
		/// </summary>
		/// <param name="myCommand"></param>
		public virtual void setCommand(byte myCommand)
		{
			this.myCommand = myCommand;
		}

		/// <summary>
		/// Get the session id
		/// </summary>
		/// <returns></returns>
		public virtual long getSessionId()
		{
			return mySessionId;
		}

		/// <summary>
		/// Set the session id
		/// </summary>
		/// <param name="mySessionId"></param>
		public virtual void setSessionId(long mySessionId)
		{
			this.mySessionId = mySessionId;
		}

		/// <summary>
		/// Get the name
		/// </summary>
		/// <returns></returns>
		public virtual string Name
		{
			get
			{
				return myName;
			}
			set
			{
				myName = value;
			}
		}

		/// <summary>
		/// Get the event
		/// </summary>
		/// <returns></returns>
		public virtual nEvent getEvent()
		{
			return myEvent;
		}

		/// <summary>
		/// Set the event
		/// </summary>
		/// <param name="myEvent"></param>
		public virtual void setEvent(nEvent myEvent)
		{
			this.myEvent = myEvent;
		}

		/// <summary>
		/// Should this event be passed in an existing thread
		/// </summary>
		/// <returns></returns>
		public override bool isSynchronous()
		{
			// False when no event is carried, so control commands are never treated as
			// synchronous.
			return myEvent != null && myEvent.isSynchronous();
		}

		/// <summary>
		/// Default constructor, required for the fEventSerialization
		/// </summary>
		public nServerCommsEvent() : base(107)
		{
		}

		/// <summary>
		///  Create a new event
		/// </summary>
		/// <param name="comm"></param>
		/// <param name="id"></param>
		public nServerCommsEvent(byte comm, long id) : base(107)
		{
 myCommand = comm;
			mySessionId = id;
			myEvent = null;
		}

		/// <summary>
		/// Create a new event
		/// </summary>
		/// <param name="id"></param>
		/// <param name="evt"></param>
		public nServerCommsEvent(long id, nEvent evt) : base(107)
		{
			// This constructor always yields a data command, so performWrite will look up and
			// serialize the given event.
			myCommand = data;
			myEvent = evt;
			mySessionId = id;
		}

		/// <summary>
		/// Write the event
		/// </summary>
		/// <param name="eos"></param>
		public override void performWrite(fEventOutputStream eos)
		{
			// The command byte and session id are always written first; performRead reads them in
			// the same order before branching on the command.
			eos.writeByte(myCommand);
			eos.writeLong(mySessionId);
			if (myCommand == connectReq)
			{
				// A connect request carries only the name after the header; nothing else is
				// written for it.
				eos.writeString(myName);
				return;
			}
			if (myCommand == data)
			{
				// The factory is created lazily on first data write or read and then reused by
				// this instance.
				if (myFactory == null)
				{
					myFactory = nEventFactory.getInstance(nEventFactory.MainVersion);
				}
				// The type id precedes the payload so the reader can ask the factory for an empty
				// event of that type before reading into it.
				int typeId = myFactory.getEventId(myEvent);
				eos.writeInt(typeId);
				// Only the data command writes a payload; ack, nak and close carry just the
				// header.
				myEvent.writeExternal(eos);
			}
		}

		/// <summary>
		/// Read the event
		/// </summary>
		/// <param name="eis"></param>
		public override void performRead(fEventInputStream eis)
		{
			myCommand = eis.readByte();
			mySessionId = eis.readLong();
			if (myCommand == connectReq)
			{
				myName = eis.readString();
				return;
			}
			if (myCommand == data)
			{
				int typeId = eis.readInt();
				if (myFactory == null)
				{
					myFactory = nEventFactory.getInstance(nEventFactory.MainVersion);
				}
				// The factory builds the empty event from the type id; its fields are then filled
				// from the stream.
				myEvent = (nEvent)myFactory.getEvent(typeId);
				myEvent.readExternal(eis);
			}
		}
	}
}
