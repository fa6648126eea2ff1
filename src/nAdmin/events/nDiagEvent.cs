/*
 * Carries a diagnostic command code and a text message. In both performWrite and performRead the
 * base part goes first, then the message, then the command. The message starts as an empty string
 * and the command as sNoOp, so an unset event still writes both.
 */
using fBaseEventFactory = com.lanritro.foundation.io.fBaseEventFactory;
using fBaseEvent = com.lanritro.foundation.io.fBaseEvent;
using fEventInputStream = com.lanritro.foundation.io.fEventInputStream;
using fEventOutputStream = com.lanritro.foundation.io.fEventOutputStream;
using nEvent = com.lanritro.nirvana.nbase.events.nEvent;
using nEventFactory = com.lanritro.nirvana.nbase.events.nEventFactory;
using nSynchronous = com.lanritro.nirvana.nbase.events.nSynchronous;
namespace com.lanritro.nirvana.nAdmin.events
{
	public class nDiagEvent:nSynchronous
	{
		/// <summary>
		/// The codes run from 0 to 15. Nothing here checks the command against them.
		/// </summary>
		new public const int sNoOp = 0;
		new public const int sAll = 1;
		new public const int sConnection = 2;
		new public const int sJoins = 3;
		new public const int sMemory = 4;
		new public const int sChannels = 5;
		new public const int sEnvironment = 6;
		new public const int sThreads = 7;
		new public const int sCluster = 8;
		new public const int sReset = 9;
		new public const int sThreadDump = 10;
		new public const int sScheduler = 11;
		new public const int sMemoryClear = 12;
		new public const int sCloseMasterConnection = 13;
		new public const int sCloseSlaveConnections = 14;
		new public const int sConnectionMonitor = 15;

		/// <summary>
		/// Starts empty in both constructors; setMessages and performRead replace it.
		/// </summary>
		private string myMsg;
		private int myDiagCommand;

		public override nEvent createInstance()
		{ 
			return new nDiagEvent();
		}

		public nDiagEvent():base(105)
		{
			myMsg = "";
			myDiagCommand = sNoOp;
		}
		
		/// <summary>
		/// The command is fixed here. There is no setter, so only performRead changes it.
		/// </summary>
		public nDiagEvent(int command):base(105)
		{
			myDiagCommand = command;
			myMsg = "";
		}

		public virtual string getMessages()
		{
			return myMsg;
		}

		public virtual void setMessages(string msg)
		{
			myMsg = msg;
		}

		public virtual int getCommand()
		{
			return myDiagCommand;
		}

		public override void performRead(fEventInputStream ois)
		{
			base.performRead(ois);
			// Message before command; the write side must keep the same order.
			myMsg = ois.readString();
			myDiagCommand = ois.readInt();
		}
		
		public override void performWrite(fEventOutputStream oos)
		{
			base.performWrite(oos);
			oos.writeString(myMsg);
			oos.writeInt(myDiagCommand);
		}
	}
} // com.lanritro.nirvana.nAdmin.events namespace
