using System;
using com.lanritro.foundation.io;
using com.lanritro.foundation.drivers.configuration;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// An interface (driver) of the realm as nGetAdapters lists it: its configuration, its status
	/// (nAdminAPI.nInterfaceStatus.s_stopped, s_started, s_error) and the error of a failed start.
	/// </summary>
	public class nDriverStatus
	{
		private fDriverConfig myConfig;
		private int myStatus;
		private string myErrorMessage;

		public nDriverStatus()
		{
		}

		/// <summary>
		/// A stopped interface with the given configuration.
		/// </summary>
		public nDriverStatus(fDriverConfig cfg)
		{
			myConfig = cfg;
		}

		public nDriverStatus(fDriverConfig cfg, int status, string errorMessage)
		{
			myConfig = cfg;
			myStatus = status;
			myErrorMessage = errorMessage;
		}

		public virtual fDriverConfig getConfig()
		{
			return myConfig;
		}

		public virtual int getStatus()
		{
			return myStatus;
		}

		/// <summary>
		/// Why the interface failed to start, or null.
		/// </summary>
		public virtual string getErrorMessage()
		{
			return myErrorMessage;
		}

		/// <summary>
		/// Order: configuration (fStreamHelper), status, error message.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream oos)
		{
			fStreamHelper.write(myConfig, oos);
			oos.writeInt(myStatus);
			oos.writeString(myErrorMessage);
		}

		public virtual void readExternal(fEventInputStream ois)
		{
			myConfig = fStreamHelper.read(ois);
			myStatus = ois.readInt();
			myErrorMessage = ois.readString();
		}
	}
}
