/*
 * Forwards log lines containing "Cluster>" to the realm's cluster listeners under the realm's
 * name, only when the realm has a cluster.
 */
using System;

namespace com.lanritro.nirvana.nAdminAPI
{
	
	
    internal class nPkgClusterLogHandler : nLogListener
    {

		private nRealmNode myNode;

        internal nPkgClusterLogHandler(nRealmNode node)
		{
			myNode = node;
		}

		public virtual void  report(String message)
		{
			if(message.IndexOf("Cluster>") != - 1 && myNode.getCluster() != null)
			{
				myNode.getCluster().reportToListeners(myNode.Name, message);
			}
		}
	}
}
