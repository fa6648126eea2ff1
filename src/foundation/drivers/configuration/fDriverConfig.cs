using System;
using com.lanritro.foundation.io;
using com.lanritro.foundation.security;

namespace com.lanritro.foundation.drivers.configuration
{
	/// <summary>
	/// Root of the driver configurations: the name, adapter, port, auto-start flag and access list of
	/// one driver (interface) of a realm server. Each subclass names its protocol through getType()
	/// (an fConstants code) and adds its own settings to writeExternal/readExternal.
	/// </summary>
	public abstract class fDriverConfig : fExternalable
	{
		private string myAdapter;
		private int myPort;
		private bool myAutoStart = true;
		private fAclList myACL = new fAclList();

		public fDriverConfig(string name, string adapter, int port)
		{
			Name = name;
			myAdapter = adapter;
			myPort = port;
		}

		public fDriverConfig()
		{
		}

		/// <summary>
		/// The driver's name, chosen by the server when the driver is added.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The protocol type code of this driver (fConstants.s*Type); also its type tag on the wire.
		/// </summary>
		public abstract int getType();

		/// <summary>
		/// The protocol string of this driver ("nsp", "nhp", "nsps", "nhps", "shm", ...).
		/// </summary>
		public virtual string getProtocol()
		{
			return fConnectionDetails.getProtocolString(getType());
		}

		/// <summary>
		/// The list of subjects allowed through this driver; never null, changed in place.
		/// </summary>
		public virtual fAclList getACL()
		{
			return myACL;
		}

		public virtual string getAdapter()
		{
			return myAdapter;
		}

		public virtual void setAdapter(string adapter)
		{
			myAdapter = adapter;
		}

		public virtual int getPort()
		{
			return myPort;
		}

		public virtual void setPort(int port)
		{
			myPort = port;
		}

		public virtual bool getAutoStart()
		{
			return myAutoStart;
		}

		public virtual void setAutoStart(bool autoStart)
		{
			myAutoStart = autoStart;
		}

		/// <summary>
		/// Writes name, adapter, port, auto-start flag and access list; subclasses append their own
		/// settings after calling this.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream oos)
		{
			oos.writeString(Name);
			oos.writeString(myAdapter);
			oos.writeInt(myPort);
			oos.writeBoolean(myAutoStart);
			myACL.writeExternal(oos);
		}

		/// <summary>
		/// Reads what writeExternal wrote, replacing the access list.
		/// </summary>
		public virtual void readExternal(fEventInputStream ois)
		{
			Name = ois.readString();
			myAdapter = ois.readString();
			myPort = ois.readInt();
			myAutoStart = ois.readBoolean();
			myACL = new fAclList();
			myACL.readExternal(ois);
		}
	}
}
