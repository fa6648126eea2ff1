/*
 * Wraps cluster traffic as a command code plus optional parts: an inner event, a subject, a vote
 * name, a lattice member update, source realm and connection ids, a cluster request id, a realm
 * byte and a multicast config. performWrite builds a bit set from the parts that are present,
 * writes the command and the bits, then writes only the present parts in a fixed order.
 * performRead reads the bits and mirrors that order exactly, so both sides must change together.
 * The inner event is rebuilt by id through a static factory that createInstance sets, so
 * createInstance must run before performRead. Wrapped synchronous events get request ids from a
 * shared static counter.
 */
using System.Runtime.CompilerServices;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.foundation.drivers.configuration;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.nbase.events;
using com.lanritro.foundation.io;
namespace com.lanritro.nirvana.nAdmin.events
{
	public sealed class nClusterEvent:nSynchronous
	{
		new public const int sConnect = 0;

		new public const int sReset = 1;

		new public const int sResend = 2;

		new public const int sAck = 3;

		new public const int sPublish = 4;

		new public const int sData = 5;

		new public const int sStatus = 6;

		new public const int sRequestVote = 7;

		new public const int sVote = 8;

		new public const int sLatticeUpdate = 9;

		new public const int sMaster = 10;

		new public const int sConfigRequest = 11;

		new public const int sStateChange = 12;

		new public const int sHeartBeat = 13;

		new public const int sPing = 14;

		new public const int sRecovery = 15;

		new public const int sClientControl = 16;

		new public const int sConnectionInSync = 17;

		new public const int sStartMulticast = 18;

		/// <summary>
		/// Presence bits for the flags word. Each is added at most once, so the sum equals a
		/// bitwise OR.
		/// </summary>
		private const int bsEvent = 0x1;

		private const int bsSubject = 0x2;

		private const int bsVote = 0x4;

		private const int bsUpdate = 0x8;

		private const int bsSRealm = 0x10;

		private const int bsDebug = 0x20;

		private const int bsState = 0x40;

		private const int bsBCast = 0x80;

		private const int bsSrcCon = 0x100;

		private const int bsClusterId = 0x200;

		/// <summary>
		/// No setter exists, so outgoing events normally leave this field zero; an event read with
		/// the byte writes it again with this bit set.
		/// </summary>
		private const int uniqueRealmByteId = 0x400;

		private const int bsIgnoreAcl = 0x800;

		private static nAdminEventFactory myFactory = null;

		private int myCommand = 0;

		private nEvent myEvent = null;

		private fSubject mySubject;

		private string myVote;

		private nLatticeMember myUpdate;

		private bool _isBcast = false;

		private string mySourceRealm;

		private string mySourceConId;

		private bool debug = false;

		private bool _isStateEvent = false;

		private long myClusterId;

		private byte myUniqueRealmId = 0;

		private fMulticastConfig myConfig;

		/// <summary>
		/// Shared across all instances; nextId hands out 0, 1, 2 and so on.
		/// </summary>
		private static int myClusterRequestId = 0;

		public override nEvent createInstance()
		{
			if (myFactory == null)
			{
				myFactory = (nAdminEventFactory)nEventFactory.getInstance(nEventFactory.MainVersion);
			}
			return new nClusterEvent();
		}

		public nClusterEvent():base(101)
		{
		}

		/// <summary>
		/// Copies the parts of evt but not its debug, state, cluster id or realm byte values. The
		/// copy gets a fresh request id from nextId and a cluster id of -1, so both ids differ from
		/// evt's.
		/// </summary>
		public nClusterEvent(nClusterEvent evt):base(101)
		{
			this.myCommand = evt.myCommand;
			this.myEvent = evt.myEvent;
			this.mySubject = evt.mySubject;
			this.myVote = evt.myVote;
			this.myUpdate = evt.myUpdate;
			this._isBcast = evt._isBcast;
			this.mySourceRealm = evt.mySourceRealm;
			this.mySourceConId = evt.mySourceConId;
			this.myConfig = evt.myConfig;
			if (myEvent != null)
			{
				isSync = myEvent.isSynchronous();
			}
			if (myEvent != null && myEvent.isMarked())
			{
				base.setMarked();
			}
			base.setRequestId(nextId());
			myClusterId = -1;
		}

		/// <summary>
		/// Takes rhs's request id through the base constructor, plus rhs's cluster request id. It
		/// sets a new command and no other parts.
		/// </summary>
		public nClusterEvent(int command, nClusterEvent rhs):base(101, rhs.getRequestId())
		{
			myCommand = command;
			myClusterId = rhs.getClusterRequestId();
		}

		public nClusterEvent(int command, string name):base(101)
		{
			myVote = name;
			myCommand = command;
			myClusterId = -1;
		}

		public nClusterEvent(int command, nLatticeMember update):base(101)
		{
			myUpdate = update;
			myCommand = command;
			myClusterId = -1;
		}

		public nClusterEvent(fMulticastConfig config) : base(101)
		{
			myCommand = sStartMulticast;
			myConfig = config;
			myClusterId = -1;
		}

		/// <summary>
		/// Only a synchronous inner event makes the wrapper take a new request id. The wrapper also
		/// inherits the inner event's synchronous and marked state.
		/// </summary>
		public nClusterEvent(int command, nEvent anEvent):base(101)
		{
			if (anEvent is nSynchronous)
			{
				base.setRequestId(nextId());
			}
			myCommand = command;
			myEvent = anEvent;
			if (myEvent != null)
			{
				isSync = myEvent.isSynchronous();
			}
			if (myEvent != null && myEvent.isMarked())
			{
				base.setMarked();
			}
			myClusterId = -1;
		}


		public void setSource(string realm)
		{
			mySourceRealm = realm;
		}

		public string getSource()
		{
			return mySourceRealm;
		}

		public void setSynchronous(bool flag)
		{
			isSync = flag;
		}

		/// <summary>
		/// Synchronized so that concurrent callers never get the same id; the post-increment
		/// returns the old value.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)] 
		private static int nextId()
		{
			return myClusterRequestId++;
		}

		public string Name
		{
			get
			{
				return myVote;
			}
			set
			{
				myVote = value;
			}
		}

		public nEvent getEvent()
		{
			return myEvent;
		}

		public int getCommand()
		{
			return myCommand;
		}

		public fSubject getSubject()
		{
			return mySubject;
		}

		public void setSubject(fSubject mySubject)
		{
			this.mySubject = mySubject;
		}

		public bool isBcast()
		{
			return _isBcast;
		}

		public void setBcast(bool bcast)
		{
			_isBcast = bcast;
		}

		public string getRemoteId()
		{
			return mySourceConId;
		}

		public void setRemoteId(string id)
		{
			mySourceConId = id;
		}

		public bool isDebug()
		{
			return debug;
		}

		public void setDebug(bool debug)
		{
			this.debug = debug;
		}

		public bool isStateEvent()
		{
			return _isStateEvent;
		}

		public void setStateEvent(bool stateEvent)
		{
			_isStateEvent = stateEvent;
		}

		public long getClusterRequestId()
		{
			return myClusterId;
		}

		public void setClusterRequestId(long requestId)
		{
			myClusterId = requestId;
		}

		public void setEvent(fBaseEvent e)
		{
			myEvent = (nEvent)e;
			if (myEvent != null && myEvent.isMarked())
			{
				base.setMarked();
			}
		}

		public nLatticeMember getUpdate()
		{
			return myUpdate;
		}

		public fMulticastConfig getConfig()
		{
			return myConfig;
		}

		public override void performWrite(fEventOutputStream oos)
		{
			base.performWrite(oos);
			// Example: an inner event, a source realm and a cluster id give 0x1 + 0x10 + 0x200 =
			// 0x211. Debug, state and broadcast exist only as these bits and add no data after
			// them.
			int flags = 0;
			if (myEvent != null)
			{
				flags += bsEvent;
			}
			if (mySubject != null)
			{
				flags += bsSubject;
			}
			if (myVote != null)
			{
				flags += bsVote;
			}
			if (myUpdate != null)
			{
				flags += bsUpdate;
			}
			if (mySourceRealm != null)
			{
				flags += bsSRealm;
			}
			if (debug)
			{
				flags += bsDebug;
			}
			if (_isStateEvent)
			{
				flags += bsState;
			}
			if (_isBcast)
			{
				flags += bsBCast;
			}
			if (mySourceConId != null)
			{
				flags += bsSrcCon;
			}
			// -1 marks the absence of a cluster id, so that value is never written.
			if (myClusterId != -1)
			{
				flags += bsClusterId;
			}
			if (myUniqueRealmId != 0)
			{
				flags += uniqueRealmByteId;
			}
			
			oos.writeInt(myCommand);
			oos.writeInt(flags);

			// The inner event's id is written first so that the reader can create the right type
			// before reading its data.
			if (myEvent != null)
			{
				oos.writeInt(myEvent.getId());
				myEvent.writeExternal(oos);
			}
			
			if (mySubject != null)
			{
				mySubject.writeExternal(oos);
			}
			
			if (myVote != null)
			{
				oos.writeString(myVote);
			}
			
			if (myUpdate != null)
			{
				myUpdate.writeExternal(oos);
			}

			if (mySourceRealm != null)
			{
				oos.writeString(mySourceRealm);
			}

			if (mySourceConId != null)
			{
				oos.writeString(mySourceConId);
			}

			if (myClusterId != -1)
			{
				oos.writeLong(myClusterId);
			}
			if (myUniqueRealmId != 0)
			{
				oos.writeByte(myUniqueRealmId);
			}
			// The config has no presence bit; the command alone decides. myConfig must therefore
			// be set whenever the command is sStartMulticast, as the config constructor does.
			if (myCommand == sStartMulticast)
			{
				myConfig.writeExternal(oos);
			}
		}

		public override void performRead(fEventInputStream ois)
		{
			// Fields whose bits are clear keep their current values. The exceptions are the inner
			// event, which becomes null, and the source connection id, which becomes an empty
			// string.
			base.performRead(ois);
			myCommand = ois.readInt();
			int flags = ois.readInt();

			_isStateEvent = ((flags & bsState) != 0);
			_isBcast = ((flags & bsBCast) != 0);

			debug = ((flags & bsDebug) != 0);

			if ((flags & bsEvent) != 0)
			{
				int eId = ois.readInt();
				myEvent = (nEvent) myFactory.getEvent(eId);
				myEvent.readExternal(ois);
				if (myEvent != null && myEvent.isMarked())
				{
					base.setMarked();
				}

				// The inner synchronous event takes the wrapper's request id, so both carry the
				// same one.
				if (myEvent is nSynchronous)
				{
					((nSynchronous) myEvent).setRequestId(base.getRequestId());
				}
			}
			else
			{
				myEvent = null;
			}
			
			if ((flags & bsSubject) != 0)
			{
				mySubject = new fSubject();
				mySubject.readExternal(ois);
			}
			
			if ((flags & bsVote) != 0)
			{
				myVote = ois.readString();
			}
			
			if ((flags & bsUpdate) != 0)
			{
				myUpdate = new nLatticeMember();
				myUpdate.readExternal(ois);
			}

			if ((flags & bsSRealm) != 0)
			{
				mySourceRealm = ois.readString();
			}

			if ((flags & bsSrcCon) != 0)
			{
				mySourceConId = ois.readString();
			}
			else
			{
				// Because this is an empty string rather than null, writing the event again sets
				// bsSrcCon.
				mySourceConId = "";
			}

			// When the bit is clear, an instance made by the parameterless constructor keeps 0
			// here rather than -1, so writing it again includes a cluster id.
			if ((flags & bsClusterId) != 0)
			{
				myClusterId = ois.readLong();
			}

			if ((flags & uniqueRealmByteId) != 0)
			{
				myUniqueRealmId = ois.readByte();
			}
			if (myCommand == sStartMulticast)
			{
				myConfig = new fMulticastConfig();
				myConfig.readExternal(ois);
			}
		}
	}
}
