/*
 * Carries cluster administration requests. Every command sends the base part, the command, the
 * cluster name and a flag byte, followed by the site name when one is present; what comes next
 * depends on the command. Most commands add one remote realm name. sCreate, sDestroy and any code
 * not in the switch add nothing. sGetMembers adds a member list guarded by a count, where -1 means
 * there is no list. readExternal must stay step for step with writeExternal.
 */
using System.Collections.Generic;
using nSecureRealm = com.lanritro.nirvana.nbase.nSecureRealm;
using fBaseEventFactory = com.lanritro.foundation.io.fBaseEventFactory;
using fEventInputStream = com.lanritro.foundation.io.fEventInputStream;
using fEventOutputStream = com.lanritro.foundation.io.fEventOutputStream;
using nEvent = com.lanritro.nirvana.nbase.events.nEvent;
using nEventFactory = com.lanritro.nirvana.nbase.events.nEventFactory;
using nSynchronous = com.lanritro.nirvana.nbase.events.nSynchronous;
namespace com.lanritro.nirvana.nAdmin.events
{
	public class nClusterRequest:nSynchronous
	{
		new public const int sCreate = 1;

		new public const int sConverting = 2;

		new public const int sAddMember = 10;

		new public const int sInsertRequest = 15;

		new public const int sGetMembers = 20;

		new public const int sDelMember = 30;

		new public const int sDestroy = 40;

		new public const int sUpdate = 50;

		new public const int sSessionRequest = 100;

		private  int myCommand;
		private  string myClusterName;
		private  string myRemoteRealmName;
		private  string[] myClusterMembers;
		private  nLatticeMember myStatus;
		private  string mySiteName;
		private bool _isPrimeSite = false;
		/// <summary>
		/// One field serves both canBeMaster and getDeleteStore, so setting it for one meaning
		/// changes the other. It starts true.
		/// </summary>
		private bool masterOrDeleteStoreFlag = true;

		public override nEvent createInstance()
		{ 
			return new nClusterRequest();
		}

		public nClusterRequest():base(102)
		{
		}

		/// <summary>
		/// Leaves the cluster name and remote realm null; the command decides which of them
		/// writeExternal sends.
		/// </summary>
		public nClusterRequest(int command):this()
		{
			myCommand = command;
		}

		/// <summary>
		/// Only the realm's name is kept, and remoteRealm must not be null.
		/// </summary>
		public nClusterRequest(int command, nSecureRealm remoteRealm):this(command)
		{
			myRemoteRealmName = remoteRealm.Name;
		}

		public nClusterRequest(int command, string clusterName):this(command)
		{
			myClusterName = clusterName;
		}

		public nClusterRequest(int command, string clusterName, nSecureRealm remoteRealm):this(command)
		{
			myClusterName = clusterName;
			myRemoteRealmName = remoteRealm.Name;
		}

		public virtual string[] getClusterMembers()
		{
			return myClusterMembers;
		}

		public virtual void setClusterMembers(string[] clusterMembers)
		{
			myClusterMembers = clusterMembers;
		}

		public virtual string getClusterName()
		{
			return myClusterName;
		}

		public virtual void setSynchronous(bool flag)
		{
			isSync = flag;
		}

		public virtual string getRemoteRealmName()
		{
			return myRemoteRealmName;
		}

		public virtual void setRemoteRealmName(string name)
		{
			myRemoteRealmName = name;
		}

		public virtual void setStatus(nLatticeMember status)
		{
			myStatus = status;
		}

		public virtual nLatticeMember getStatus()
		{
			return myStatus;
		}

		public virtual bool isPrimeSite()
		{
			return _isPrimeSite;
		}

		public virtual void setPrimeSite(bool primeSite)
		{
			_isPrimeSite = primeSite;
		}

		public virtual string getSiteName()
		{
			return mySiteName;
		}

		public virtual void setSiteName(string siteName)
		{
			mySiteName = siteName;
		}

		public virtual int getCommand()
		{
			return myCommand;
		}

		public virtual bool canBeMaster()
		{
			return masterOrDeleteStoreFlag;
		}

		public virtual bool getDeleteStore()
		{
			return masterOrDeleteStoreFlag;
		}
		public virtual void setDeleteStore(bool flag)
		{
			masterOrDeleteStoreFlag = flag;
		}

		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);
			myCommand = ois.readInt();
			myClusterName = ois.readString();
			byte flags = ois.readByte();
			// Bit 1 is the master-or-delete flag, bit 2 is prime site, and bit 4 says a site name
			// follows.
			masterOrDeleteStoreFlag = ((flags & (byte) 1) != (byte) 0);
			_isPrimeSite = ((flags & (byte) 2) != (byte) 0);

			// The site name is read only when bit 4 is set, so an absent site leaves mySiteName
			// unchanged.
			if ((flags & (byte) 4) != (byte) 0)
			{
				mySiteName = ois.readString();
			}
 
			// An empty cluster name on the wire stands for null.
			if (myClusterName == null || myClusterName.Length == 0)
			{
				myClusterName = null;
			}

			// sDestroy has no case, so like sCreate it reads nothing more.
			switch (myCommand)
			{
				case sCreate:
				break;
				case sConverting:
					// Drop through
				case sAddMember:
					// Drop through
				case sInsertRequest:
					// Drop through
				case sDelMember:
					// Drop through
				case sUpdate:
					// Drop through
				case sSessionRequest:
					myRemoteRealmName = ois.readString();
				break;
				case sGetMembers:
				{
					myRemoteRealmName = null;
					int numMembers = ois.readInt();
					// -1 marks a list that was null when written. In that case no realm name,
					// members or status follow, and the cluster name is cleared.
					if (numMembers != -1) 
					{
						myRemoteRealmName = ois.readString();
						List<string> members = new List<string>();
						for (int i = 0; i < numMembers; i++)
						{
							members.Add(ois.readString());
						}
						myClusterMembers = members.ToArray();
						// The status is read after the members, matching the write side.
						myStatus = new nLatticeMember();
						myStatus.readExternal(ois);
					}
					else
					{
						myClusterName = null;
					}   
				}
				break;      
			}
		}
		
		public override void writeExternal(fEventOutputStream oos)
		{
			base.writeExternal(oos);
			oos.writeInt(myCommand);
			oos.writeString(myClusterName);
			// Example: the flag set, not prime, with a site name gives 1 + 4 = 5. The flag clear
			// with prime set gives 2.
			byte flags = (byte) 0;

			if (masterOrDeleteStoreFlag)
			{
				flags = (byte) 1;
			}

			if (_isPrimeSite)
			{
				flags = (byte)((int) flags + 2);
			}

			if (mySiteName != null)
			{
				flags = (byte)((int) flags + 4);
			}

			oos.writeByte(flags);

			// Written right after the flag byte and before any command data, to match the reader.
			if (mySiteName != null)
			{
				oos.writeString(mySiteName);
			}

			switch (myCommand)
			{
				case sCreate:
				break;
				case sConverting:
					// Drop through
				case sAddMember:
					// Drop through
				case sInsertRequest:
					// Drop through
				case sDelMember:
					// Drop through
				case sUpdate:
					// Drop through
				case sSessionRequest:
					oos.writeString(myRemoteRealmName);
				break;
				case sGetMembers:
					// Returning here skips the realm name, members and status, which is the -1
					// case the reader expects.
					if (myClusterMembers == null)
					{
						oos.writeInt(-1);
						return;
					}
					// The order is count, remote realm name, each member, then status. myStatus
					// must be non-null whenever members are set.
					oos.writeInt(myClusterMembers.Length);
					oos.writeString(myRemoteRealmName);
					for (int i = 0; i < myClusterMembers.Length; i++)
					{
						oos.writeString(myClusterMembers[i]);
					}
					myStatus.writeExternal(oos);
				break;
			}
		}

		public virtual void setClusterName(string name)
		{
			myClusterName = name;
		}

		/// <summary>
		/// Sets the same field as setDeleteStore.
		/// </summary>
		public virtual void setMasterOrDeleteStoreFlag(bool masterOrDeleteStoreFlag)
		{
			this.masterOrDeleteStoreFlag = masterOrDeleteStoreFlag;
		}
	}
}
