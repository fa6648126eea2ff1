/*
 * Carries an ACL change for a named or numbered object as a synchronous event whose id the caller
 * supplies. The change is either a whole fAclList or a single fAclEntry, plus flags for container
 * ACLs, for removal, and for whether channels, queues and services are affected. performWrite
 * packs the entry flag and the three scope flags into one byte and performRead unpacks it. Both
 * then handle the acl and remove flags, the optional name, the channel id and the list or entry in
 * the same order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.io;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.nbase.events;

namespace com.lanritro.nirvana.nAdmin.events
{
	public class nSecurityEvent : nSynchronous
	{
		public override nEvent createInstance()
		{
			return new nSecurityEvent();
		}

		private fAclList myACL;
		private string myName;
		private long myChanId;
		private bool aclEntry;
		private bool acl;
		private bool remove;

		private bool _setChannels;
		private bool _setQueues;
		private bool _setServices;

		/// <summary>
		/// NonSerialized keeps it out of .NET serialization; it is set only by the entry
		/// constructors and by performRead.
		/// </summary>
		[NonSerialized()]
		private fAclEntry myEntry;

		public nSecurityEvent()
		{
		}

		public nSecurityEvent(int requestId, string name, fAclList list) : base(requestId)
		{
			myACL = list;
			myName = name;
			// Name-based constructors set the channel id to -1 and id-based ones set the name to
			// null, so one of the two identifies the target.
			myChanId = -1;
			_setChannels = false;
			_setQueues = false;
			_setServices = false;
			remove = false;
			acl = false;
			aclEntry = false;
		}
		public nSecurityEvent(int requestId, string name, fAclList list, bool p_isContainerAcl) : base(requestId)
		{
			myACL = list;
			myName = name;
			myChanId = -1;
			_setChannels = false;
			_setQueues = false;
			_setServices = false;
			remove = false;
			aclEntry = false;
			acl = p_isContainerAcl;
		}
		public nSecurityEvent(int requestId, string name, fAclEntry acl) : base(requestId)
		{
			myEntry = acl;
			myName = name;
			myChanId = -1;
			_setChannels = false;
			_setQueues = false;
			_setServices = false;
			remove = false;
			this.acl = false;
			aclEntry = true;
		}

		public nSecurityEvent(int requestId, long id, fAclList list) : base(requestId)
		{
			myACL = list;
			myChanId = id;
			myName = null;
			_setChannels = false;
			_setQueues = false;
			_setServices = false;
			remove = false;
			acl = false;
			aclEntry = false;
		}

		public nSecurityEvent(int requestId, long id, fAclEntry acl) : base(requestId)
		{
			myEntry = acl;
			myChanId = id;
			myName = null;
			_setChannels = false;
			_setQueues = false;
			_setServices = false;
			remove = false;
			this.acl = false;
			aclEntry = true;
		}

		public virtual fAclList getAcl()
		{
			return myACL;
		}

		virtual public string Name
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

		virtual public long getChannelId()
		{
			return myChanId;
		}

		virtual public bool isAcl()
		{
			return acl;
		}

		virtual public bool isAclEntry()
		{
			return aclEntry;
		}

		virtual public fAclEntry getAclEntry()
		{
			return myEntry;
		}

		virtual public bool removeAcl()
		{
			return remove;
		}

		virtual public void setRemove(bool toRemove)
		{
			remove = toRemove;
		}

		virtual public bool isSetServices()
		{
			return _setServices;
		}

		virtual public void setServices(bool setServices)
		{
			_setServices = setServices;
		}

		virtual public bool isSetQueues()
		{
			return _setQueues;
		}

		virtual public void setQueues(bool setQueues)
		{
			_setQueues = setQueues;
		}

		virtual public bool isSetChannels()
		{
			return _setChannels;
		}

		virtual public void setChannels(bool setChannels)
		{
			_setChannels = setChannels;
		}
		public override void performWrite(fEventOutputStream oos)
		{
			base.performWrite(oos);

			// The 64 bit marks that the scope bits are present. Bit 0 is the entry flag, and the
			// 2, 4 and 8 bits are channels, queues and services. For example, an entry with queues
			// set gives 64 + 1 + 4 = 69.
			byte type = 64;
			if (this.aclEntry)
			{
				type++;
			}

			if (this._setChannels)
			{
				type = (byte)(type + 2);
			}
			if (this._setQueues)
			{
				type = (byte)(type + 4);
			}
			if (this._setServices)
			{
				type = (byte)(type + 8);
			}
			oos.writeByte(type);

			oos.writeBoolean(this.acl);
			oos.writeBoolean(this.remove);

			oos.writeBoolean(!(myName == null));
			if (!(myName == null))
			{
				oos.writeString(myName);
			}
			oos.writeLong(myChanId);
			// A non-null list takes precedence over the entry flag. A single entry is written with
			// a count of 1 before it, and when there is neither, a count of 0 is written.
			if (!(myACL == null))
			{
				myACL.writeExternal(oos);
			}
			else if (aclEntry)
			{
				oos.writeInt(1);
				myEntry.writeExternal(oos);
			}
			else
			{
				oos.writeInt(0);
			}
		}
		public override void performRead(fEventInputStream ois)
		{
			base.performRead(ois);
			byte readb = ois.readByte();
			if ((readb & 1) == 0)
			{
				aclEntry = false;
			}
			else
			{
				aclEntry = true;
			}
			// Without the 64 bit the scope bits are ignored and all three scopes default to true.
			if ((readb & 64) != 0)
			{
				_setChannels = ((readb & 2) == 0)? false : true;
				_setQueues = ((readb & 4) == 0)? false : true;
				_setServices = ((readb & 8) == 0)? false : true;
			}
			else
			{
				_setChannels = true;
				_setQueues = true;
				_setServices = true;
			}

			acl = ois.readBoolean();
			remove = ois.readBoolean();
			if (ois.readBoolean())
			{
				myName = ois.readString();
			}
			else
			{
				myName = null;
			}
			myChanId = ois.readLong();
			// The entry flag from the type byte decides whether a whole list or one entry follows;
			// for an entry, the count written before it is read and discarded.
			if (!aclEntry)
			{
				myACL = new fAclList();
				myACL.readExternal(ois);
			}
			else
			{
				ois.readInt();
				myEntry = new fAclEntry();
				((fBaseTransportObject)myEntry).readExternal(ois);
			}
		}

		/// <summary>
		/// Only each entry's subject and privilege survive the copy; myACL must be non-null, or
		/// getIterator throws NullReferenceException.
		/// </summary>
		public virtual void processLoopback()
		{
			// Rebuild the ACL from the subjects and privileges of the current one and substitute it
			fAclList temp = new fAclList();
			IEnumerator<fAclEntry> iter = myACL.getIterator();
			while (iter.MoveNext())
			{
				temp.add(iter.Current.getSubject(), iter.Current.getPriv());
			}
			myACL = temp;

		}
	}
}
