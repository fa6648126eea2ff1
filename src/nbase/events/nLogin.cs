using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// The first request of a session: it names the user; the server's reply (the same event, with the
	/// request id copied) gives the realm name and the remote id ("nsp:host:port") the session reached.
	/// A refused login is answered with nSecurity instead.
	/// </summary>
	public class nLogin : nSynchronous
	{
		private string myUser;
		private string myRealmName;
		private string myRemoteId;

		public nLogin() : base(nId.LOGIN_ID)
		{
		}

		/// <summary>
		/// A login request for the user.
		/// </summary>
		public nLogin(string user) : base(nId.LOGIN_ID)
		{
			myUser = user;
		}

		/// <summary>
		/// The reply to a login request: the realm and how the server was reached.
		/// </summary>
		public nLogin(nLogin request, string realmName, string remoteId) : base(nId.LOGIN_ID, request.getRequestId())
		{
			myUser = request.getUser();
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
		/// Order: user, realm name, remote id (the last two null in a request).
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myUser = eis.readString();
			myRealmName = eis.readString();
			myRemoteId = eis.readString();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeString(myUser);
			eos.writeString(myRealmName);
			eos.writeString(myRemoteId);
		}
	}
}
