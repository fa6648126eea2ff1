using System;
using com.lanritro.foundation.io;
using fSubject = com.lanritro.foundation.security.fSubject;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Pushed by the server when a connection to a channel (the attributes id; 0 for the realm) starts
	/// or ends, to sessions that asked for it with nConnectionSubscribe.
	/// </summary>
	public class nConnectionUpdate : nCachedChannelAttributes
	{
		/// <summary>A new connection.</summary>
		public const int NEW_CONNECTION = 0;
		/// <summary>The connection has gone.</summary>
		public const int CONNECTION_GONE = 1;
		/// <summary>The connection was closed by its client.</summary>
		public const int CONNECTION_CLOSED = 2;

		private int myState;
		private string myConnectionId;
		private fSubject mySubject;
		private string myProtocol;

		public nConnectionUpdate() : base(nId.CONNECTION_UPDATE_ID, 0)
		{
		}

		/// <param name="channelAttributesId">the channel's unique id, 0 for the realm</param>
		/// <param name="state">NEW_CONNECTION, CONNECTION_GONE or CONNECTION_CLOSED</param>
		/// <param name="connectionId">the connection's id</param>
		/// <param name="subject">who connected, or null</param>
		/// <param name="protocol">the protocol it connected with</param>
		public nConnectionUpdate(long channelAttributesId, int state, string connectionId, fSubject subject, string protocol) : base(nId.CONNECTION_UPDATE_ID, channelAttributesId)
		{
			myState = state;
			myConnectionId = connectionId;
			mySubject = subject;
			myProtocol = protocol;
		}

		public virtual int getState()
		{
			return myState;
		}

		public virtual string getConnectionId()
		{
			return myConnectionId;
		}

		public virtual fSubject getSubject()
		{
			return mySubject;
		}

		public virtual string getProtocol()
		{
			return myProtocol;
		}

		/// <summary>
		/// Order after the channel id: state, connection id, a flag and the subject when there is one,
		/// protocol.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myState = eis.readInt();
			myConnectionId = eis.readString();
			mySubject = null;
			if (eis.readBoolean())
			{
				mySubject = new fSubject();
				mySubject.readExternal(eis);
			}
			myProtocol = eis.readString();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeInt(myState);
			eos.writeString(myConnectionId);
			eos.writeBoolean(mySubject != null);
			if (mySubject != null)
			{
				mySubject.writeExternal(eos);
			}
			eos.writeString(myProtocol);
		}
	}
}
