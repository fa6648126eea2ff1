/*
 * Carries an adapter name and a command code, one of the constants below. After the base part it
 * sends the name and then the command, and readExternal reads them in that order.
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
	public class nControlAdapters:nSynchronous
	{
		/// <summary>
		/// The codes run from 0 to 5. Nothing here checks that a command is one of them, so any int
		/// is sent.
		/// </summary>
		public  const int STOP = 0;
		public  const int START = 1;
		public  const int PAUSE = 2;
		public  const int RESUME = 3;
		public  const int ERROR = 4;
		public  const int RESTART = 5;
		
		private string myName;
		private int myCommand;
		
		public override nEvent createInstance()
		{ 
			return new nControlAdapters();
		}
		
		public nControlAdapters():base(81)
		{
		}

		public nControlAdapters(string name, int command):base(81)
		{
			myName	 = name;
			myCommand	 = command;
		}

		public virtual string Name
		{
			get
			{
				return myName;
			}
		}
		public virtual int getCommand()
		{
			return myCommand;
		}

		/// <summary>
		/// Only the command can change after construction; the name comes from the constructor or
		/// readExternal.
		/// </summary>
		public virtual void setCommand(int command)
		{
			myCommand = command;
		}

		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);
			myName = ois.readString();
			myCommand = ois.readInt();
		}
		
		public override void writeExternal(fEventOutputStream oos)
		{
			base.writeExternal(oos);
			oos.writeString(myName);
			oos.writeInt(myCommand);
		}
	}
} // com.lanritro.nirvana.nAdmin.events namespace
