/*
 * Requests adding, deleting or modifying an adapter driver configuration as a synchronous event
 * with id 80. The configuration is streamed through fStreamHelper, followed by the command int and
 * the status int, and readExternal takes them back in that order.
 */
using com.lanritro.foundation.drivers.configuration;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase.events;

namespace com.lanritro.nirvana.nAdmin.events
{
	public class nManageAdapters : nSynchronous
	{
		public override nEvent createInstance()
		{
			return new nManageAdapters();
		}


		/// <summary>
		/// Command codes passed to the constructor; myCommand has no setter.
		/// </summary>
		public const int ADD = 0;
		public const int DEL = 1;
		public const int MOD = 2;

		private int myCommand;
		private int myStatus;

		private fDriverConfig myConfig;

		public nManageAdapters() : base(80)
		{
		}

		public nManageAdapters(fDriverConfig cfg, int command, int status) : base(80)
		{
			myConfig = cfg;
			myCommand = command;
			myStatus = status;
		}

		virtual public int getCommand()
		{
			return myCommand;
		}

		virtual public int getStatus()
		{
			return myStatus;
		}

		/// <summary>
		/// Status is the only field that can change after construction.
		/// </summary>
		virtual public void setStatus(int p_status)
		{
			myStatus = p_status;
		}

		virtual public fDriverConfig getConfig()
		{
			return myConfig;
		}

		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);
			myConfig = fStreamHelper.read(ois);
			myCommand = ois.readInt();
			myStatus = ois.readInt();
		}
		public override void writeExternal(fEventOutputStream oos)
		{
			base.writeExternal(oos);
			fStreamHelper.write(myConfig, oos);
			oos.writeInt(myCommand);
			oos.writeInt(myStatus);


		}
	}
}
