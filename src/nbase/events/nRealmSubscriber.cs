using System;
using com.lanritro.foundation.io;
using nRealm = com.lanritro.nirvana.client.nRealm;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Pushed by the server when a realm has been added to (nId.CREATE_REALM_SUBSCRIBER_ID) or removed
	/// from (nId.DELETE_REALM_SUBSCRIBER_ID) this realm's realm list; carries the realm.
	/// </summary>
	public class nRealmSubscriber : nEvent
	{
		private nRealm myRealm;

		public nRealmSubscriber()
		{
		}

		/// <param name="id">nId.CREATE_REALM_SUBSCRIBER_ID or nId.DELETE_REALM_SUBSCRIBER_ID</param>
		/// <param name="realm">the realm added or removed</param>
		public nRealmSubscriber(int id, nRealm realm) : base(id)
		{
			myRealm = realm;
		}

		public virtual nRealm getRealm()
		{
			return myRealm;
		}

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
