/*
 * Holds the settings shared by the accepting drivers as plain fields that subclasses such as
 * fHTTPConfig inherit. Each getter returns one field, and each setter overwrites one field with no
 * range check. writeExternal appends these fields after what fDriverConfig writes, and
 * readExternal reads them back in the same order and types, so the two must always be changed
 * together.
 */
using System;
using com.lanritro.foundation.io;

namespace com.lanritro.foundation.drivers.configuration
{
	/// <summary>
	/// Settings shared by the connection-accepting drivers (socket, SSL, HTTP, HTTPS, shared memory):
	/// accept threads, backlog, authentication time-out, advertising, alias, buffer sizes and what the
	/// driver lets in. A new configuration starts with the same defaults as a new nInterface.
	/// </summary>
	public abstract class fBaseDriverConfig : fDriverConfig
	{
		private int myThreadCount = 4;
		private int myBacklog = 100;
		private int myAuthTimeOut = 10000;
		private bool myAdvertise = true;
		/// <summary>
		/// Null until setAlias is called.
		/// </summary>
		private string myAlias;
		/// <summary>
		/// Both buffer sizes start at fConstants.sDefaultBufferSize, which is 65536.
		/// </summary>
		private int myWriteBufferSize = fConstants.sDefaultBufferSize;
		private int myReadBufferSize = fConstants.sDefaultBufferSize;
		private bool myAllowInterRealm = true;
		private bool myAllowClientConnections = true;
		private bool myAllowNIO = true;
		private int mySelectorPoolSize = 8;

		/// <summary>
		/// Name, adapter and port go to fDriverConfig; every other setting keeps the initial value
		/// given above.
		/// </summary>
		public fBaseDriverConfig(string name, string adapter, int port) : base(name, adapter, port)
		{
		}

		/// <summary>
		/// Leaves name and adapter null and port 0 until the setters or readExternal fill them.
		/// </summary>
		public fBaseDriverConfig()
		{
		}

		public virtual int getThreadCount()
		{
			return myThreadCount;
		}

		/// <summary>
		/// Any int is stored as given, so zero or a negative count reaches the wire form unchanged.
		/// </summary>
		public virtual void setThreadCount(int poolSize)
		{
			myThreadCount = poolSize;
		}

		public virtual int getBacklog()
		{
			return myBacklog;
		}

		public virtual void setBacklog(int backlog)
		{
			myBacklog = backlog;
		}

		public virtual int getAuthTimeOut()
		{
			return myAuthTimeOut;
		}

		public virtual void setAuthTimeOut(int authTimeOut)
		{
			myAuthTimeOut = authTimeOut;
		}

		public virtual bool canAdvertise()
		{
			return myAdvertise;
		}

		public virtual void setAdvertise(bool advertise)
		{
			myAdvertise = advertise;
		}

		/// <summary>
		/// The host name the driver advertises in place of its adapter; null when none.
		/// </summary>
		public virtual string getAlias()
		{
			return myAlias;
		}

		public virtual void setAlias(string alias)
		{
			myAlias = alias;
		}

		public virtual int getWriteBufferSize()
		{
			return myWriteBufferSize;
		}

		public virtual void setWriteBufferSize(int sendBufferSize)
		{
			myWriteBufferSize = sendBufferSize;
		}

		public virtual int getReadBufferSize()
		{
			return myReadBufferSize;
		}

		public virtual void setReadBufferSize(int recvBufferSize)
		{
			myReadBufferSize = recvBufferSize;
		}

		public virtual bool isAllowInterRealm()
		{
			return myAllowInterRealm;
		}

		public virtual void setAllowInterRealm(bool allowForInterRealmComms)
		{
			myAllowInterRealm = allowForInterRealmComms;
		}

		public virtual bool isAllowClientConnections()
		{
			return myAllowClientConnections;
		}

		public virtual void setAllowClientConnections(bool allowClientConnections)
		{
			myAllowClientConnections = allowClientConnections;
		}

		public virtual bool isAllowNIO()
		{
			return myAllowNIO;
		}

		public virtual void setAllowNIO(bool allowNIO)
		{
			myAllowNIO = allowNIO;
		}

		public virtual int getSelectorPoolSize()
		{
			return mySelectorPoolSize;
		}

		public virtual void setSelectorPoolSize(int selectThreadSize)
		{
			mySelectorPoolSize = selectThreadSize;
		}

		/// <summary>
		/// Eleven values follow the base fields: three ints, a bool, the alias string, two ints,
		/// three bools and an int. fHTTPConfig writes its own fields after these, so inserting a
		/// field here without the same change in readExternal shifts every value read after it.
		/// </summary>
		public override void writeExternal(fEventOutputStream oos)
		{
			base.writeExternal(oos);
			oos.writeInt(myThreadCount);
			oos.writeInt(myBacklog);
			oos.writeInt(myAuthTimeOut);
			oos.writeBoolean(myAdvertise);
			oos.writeString(myAlias);
			oos.writeInt(myWriteBufferSize);
			oos.writeInt(myReadBufferSize);
			oos.writeBoolean(myAllowInterRealm);
			oos.writeBoolean(myAllowClientConnections);
			oos.writeBoolean(myAllowNIO);
			oos.writeInt(mySelectorPoolSize);
		}

		/// <summary>
		/// Every field is overwritten, so values from the stream replace both the defaults and any
		/// earlier setter calls.
		/// </summary>
		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);
			myThreadCount = ois.readInt();
			myBacklog = ois.readInt();
			myAuthTimeOut = ois.readInt();
			myAdvertise = ois.readBoolean();
			myAlias = ois.readString();
			myWriteBufferSize = ois.readInt();
			myReadBufferSize = ois.readInt();
			myAllowInterRealm = ois.readBoolean();
			myAllowClientConnections = ois.readBoolean();
			myAllowNIO = ois.readBoolean();
			mySelectorPoolSize = ois.readInt();
		}
	}
}
