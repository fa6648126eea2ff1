using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Asks which realm is the master of the cluster the server's realm is in. The reply is the same
	/// event with the master's name (the realm's own name when it is in no cluster).
	/// </summary>
	public class nMasterRealmRequest : nSynchronous
	{
		private string myMaster;

		public nMasterRealmRequest() : base(nId.MASTER_REALM_ID)
		{
		}

		public virtual string getMaster()
		{
			return myMaster;
		}

		public virtual void setMaster(string master)
		{
			myMaster = master;
		}

		/// <summary>
		/// Order: master name (null in a request).
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myMaster = eis.readString();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeString(myMaster);
		}
	}
}
