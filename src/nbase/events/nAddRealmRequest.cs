using System;
using com.lanritro.foundation.io;
using nRealm = com.lanritro.nirvana.client.nRealm;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Makes another realm known to the server (so it can reach it for clusters and joins), or, with
	/// the cluster flag, links the server's cluster to another cluster through that realm. The reply
	/// is the same event; a realm already known is answered with nExceptionEvent 5.
	/// </summary>
	public class nAddRealmRequest : nSynchronous
	{
		private nRealm myRealm;
		private bool myClusterLink;
		private string myClusterName;
		private string myLocalClusterName;

		public nAddRealmRequest() : base(nId.ADD_REALM_ID)
		{
		}

		/// <param name="realm">the realm to add (name, URLs, mount point)</param>
		/// <param name="clusterLink">true to link two clusters through the realm</param>
		/// <param name="clusterName">the other realm's cluster (cluster links only)</param>
		/// <param name="localClusterName">the server's own cluster (cluster links only)</param>
		public nAddRealmRequest(nRealm realm, bool clusterLink, string clusterName, string localClusterName) : base(nId.ADD_REALM_ID)
		{
			myRealm = realm;
			myClusterLink = clusterLink;
			myClusterName = clusterName;
			myLocalClusterName = localClusterName;
		}

		public virtual nRealm getRealm()
		{
			return myRealm;
		}

		/// <summary>
		/// Order: realm, cluster flag, cluster name, local cluster name.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myRealm = new nRealm();
			myRealm.readExternal(eis);
			myClusterLink = eis.readBoolean();
			myClusterName = eis.readString();
			myLocalClusterName = eis.readString();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			myRealm.writeExternal(eos);
			eos.writeBoolean(myClusterLink);
			eos.writeString(myClusterName);
			eos.writeString(myLocalClusterName);
		}
	}
}
