using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// The first request of a session: it names the user; the server's reply (the same event, with the
	/// request id copied) gives the realm name and the remote id ("nsp:host:port") the session reached.
	/// A refused login is answered with nSecurity instead. The request also says whether the session
	/// has a data-stream listener (the server then counts it as a data stream).
	/// </summary>
	public class nLogin : nSynchronous
	{
		private string myUser;
		private string myRealmName;
		private string myRemoteId;
		private bool myDataStream;

		public nLogin() : base(nId.LOGIN_ID)
		{
		}

		/// <summary>
		/// A login request for the user of a session that has (dataStream true) or has not a
		/// data-stream listener.
		/// </summary>
		public nLogin(string user, bool dataStream) : base(nId.LOGIN_ID)
		{
			myUser = user;
			myDataStream = dataStream;
		}

		/// <summary>
		/// The reply to a login request: the realm and how the server was reached.
		/// </summary>
		public nLogin(nLogin request, string realmName, string remoteId) : base(nId.LOGIN_ID, request.getRequestId())
		{
			myUser = request.getUser();
			myDataStream = request.hasDataStream();
			myRealmName = realmName;
			myRemoteId = remoteId;
		}

		public virtual string getUser()
		{
			return myUser;
		}

		public virtual string getRealmName()
		{
			return myRealmName;
		}

		public virtual string getRemoteId()
		{
			return myRemoteId;
		}

		/// <summary>
		/// Whether the session logging in has a data-stream listener.
		/// </summary>
		public virtual bool hasDataStream()
		{
			return myDataStream;
		}

		/// <summary>
		/// Order: user, realm name, remote id (the last two null in a request), data-stream flag.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myUser = eis.readString();
			myRealmName = eis.readString();
			myRemoteId = eis.readString();
			myDataStream = eis.readBoolean();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeString(myUser);
			eos.writeString(myRealmName);
			eos.writeString(myRemoteId);
			eos.writeBoolean(myDataStream);
		}
	}
}
