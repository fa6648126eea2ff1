using System;
using com.lanritro.foundation.io;
using nRealm = com.lanritro.nirvana.client.nRealm;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Removes a realm the server knows (by name), with any mount of it and cluster link through it.
	/// The reply is the same event; an unknown realm is answered with nExceptionEvent 4.
	/// </summary>
	public class nDeleteRealmRequest : nSynchronous
	{
		private nRealm myRealm;

		public nDeleteRealmRequest() : base(nId.DELETE_REALM_ID)
		{
		}

		public nDeleteRealmRequest(nRealm realm) : base(nId.DELETE_REALM_ID)
		{
			myRealm = realm;
		}

		public virtual nRealm getRealm()
		{
			return myRealm;
		}

		/// <summary>
		/// Order: realm.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myRealm = new nRealm();
			myRealm.readExternal(eis);
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			myRealm.writeExternal(eos);
		}
	}
}
