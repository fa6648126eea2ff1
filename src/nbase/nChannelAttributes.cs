using System;
using com.lanritro.foundation.io;
using nRealm = com.lanritro.nirvana.client.nRealm;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// The attributes of a channel or queue: its name, the unique id the server gives it, storage type,
	/// mode (channel or queue), capacity, time to live, dead-event store and the realm it lives in
	/// (null for the realm of the session).
	/// </summary>
	public class nChannelAttributes
	{
		/// <summary>
		/// Channel mode of a queue (any other mode is a channel).
		/// </summary>
		public const int QUEUE_TYPE = 101;

		protected internal string myName;
		protected internal long myUniqueId;
		protected internal int myMaxEvents;
		protected internal long myTTL;
		protected internal int myType;
		protected internal int myChannelMode;
		protected internal long myDeadEventHandler;
		protected internal bool myClusterWide;
		protected internal nRealm myRealm;

		public nChannelAttributes()
		{
		}

		/// <param name="name">the channel's full name</param>
		/// <param name="capacity">the maximum number of events it holds (0 = unlimited)</param>
		/// <param name="age">the time to live of its events (0 = for ever)</param>
		/// <param name="type">the storage type</param>
		public nChannelAttributes(string name, int capacity, long age, int type)
		{
			myName = name;
			myMaxEvents = capacity;
			myTTL = age;
			myType = type;
		}

		/// <summary>
		/// Takes every attribute of another instance.
		/// </summary>
		public virtual void copy(nChannelAttributes from)
		{
			myName = from.myName;
			myUniqueId = from.myUniqueId;
			myMaxEvents = from.myMaxEvents;
			myTTL = from.myTTL;
			myType = from.myType;
			myChannelMode = from.myChannelMode;
			myDeadEventHandler = from.myDeadEventHandler;
			myClusterWide = from.myClusterWide;
			myRealm = from.myRealm;
		}

		public virtual string getName()
		{
			return myName;
		}

		public virtual void setName(string name)
		{
			myName = name;
		}

		/// <summary>
		/// The id the server gave the channel (0 until the server has answered for it).
		/// </summary>
		public virtual long getUniqueId()
		{
			return myUniqueId;
		}

		public virtual void setUniqueId(long id)
		{
			myUniqueId = id;
		}

		public virtual int getMaxEvents()
		{
			return myMaxEvents;
		}

		public virtual void setMaxEvents(int maxEvents)
		{
			myMaxEvents = maxEvents;
		}

		public virtual long getTTL()
		{
			return myTTL;
		}

		public virtual void setTTL(long ttl)
		{
			myTTL = ttl;
		}

		public virtual int getType()
		{
			return myType;
		}

		public virtual void setType(int type)
		{
			myType = type;
		}

		/// <summary>
		/// QUEUE_TYPE for a queue; any other value is a channel.
		/// </summary>
		public virtual int getChannelMode()
		{
			return myChannelMode;
		}

		public virtual void setChannelMode(int mode)
		{
			myChannelMode = mode;
		}

		/// <summary>
		/// The unique id of the store that receives this channel's dead events (0 = none).
		/// </summary>
		public virtual long getDeadEventHandler()
		{
			return myDeadEventHandler;
		}

		public virtual void setDeadEventHandler(long deadEventHandlerId)
		{
			myDeadEventHandler = deadEventHandlerId;
		}

		public virtual bool isClusterWide()
		{
			return myClusterWide;
		}

		public virtual void setClusterWide(bool clusterWide)
		{
			myClusterWide = clusterWide;
		}

		/// <summary>
		/// The realm the channel lives in, or null for the realm of the session.
		/// </summary>
		public virtual nRealm getRealm()
		{
			return myRealm;
		}

		public virtual void setRealm(nRealm realm)
		{
			myRealm = realm;
		}

		/// <summary>
		/// Order: name, unique id, capacity, TTL, type, mode, dead-event store, cluster flag, then a flag
		/// and the realm when there is one.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream oos)
		{
			oos.writeString(myName);
			oos.writeLong(myUniqueId);
			oos.writeInt(myMaxEvents);
			oos.writeLong(myTTL);
			oos.writeInt(myType);
			oos.writeInt(myChannelMode);
			oos.writeLong(myDeadEventHandler);
			oos.writeBoolean(myClusterWide);
			oos.writeBoolean(myRealm != null);
			if (myRealm != null)
			{
				myRealm.writeExternal(oos);
			}
		}

		public virtual void readExternal(fEventInputStream ois)
		{
			myName = ois.readString();
			myUniqueId = ois.readLong();
			myMaxEvents = ois.readInt();
			myTTL = ois.readLong();
			myType = ois.readInt();
			myChannelMode = ois.readInt();
			myDeadEventHandler = ois.readLong();
			myClusterWide = ois.readBoolean();
			myRealm = null;
			if (ois.readBoolean())
			{
				myRealm = new nRealm();
				myRealm.readExternal(ois);
			}
		}
	}
}
