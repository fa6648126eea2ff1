/*
 * Callbacks for cluster membership changes, quorum reached or lost, status updates, node state
 * changes and text reports.
 */
namespace com.lanritro.nirvana.nAdminAPI
{
	
	public interface nClusterEventListener
	{
		void memberAdded(nRealmNode node);
		void memberDeleted(nRealmNode node);
		void quorumReached(nRealmNode masterNode);
		void quorumLost();
		void statusUpdate(nClusterStatus update);
		void stateChange(nRealmNode node, string newState);
		void report(string source, string message);
	}
}
