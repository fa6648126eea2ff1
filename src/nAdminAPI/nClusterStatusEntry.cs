using System;
using com.lanritro.nirvana.client;

namespace com.lanritro.nirvana.nAdminAPI{

	/// <summary>
	/// This class represents the extended status information regarding a cluster node within a cluster
	/// </summary>
	/// <seealso cref= nClusterStatus </seealso>
	/// <seealso cref= nClusterSiteStatus  </seealso>
	public class nClusterStatusEntry : Observable{
		    private String myRealmName;
		    private bool connectionState;


		    /// <summary>
		    /// This method will return the name of the node
		    /// </summary>
		    /// <returns> the name of the node </returns>
		    public virtual String Name
		    {
			    get
			    {
				    return myRealmName;
			    }
		    }

		    /// <summary>
		    /// This method will indicate if the realm node is online or offline
		    /// </summary>
		    /// <returns> true if the realm node is online or false if the realm node is offline </returns>
		    public virtual bool isOnline()
		    {
			    return connectionState;
		    }


		    internal virtual void setState(bool newState)
		    {
				// Observers are notified only on a real online/offline transition, so repeated
				// identical updates produce no events.
				if(connectionState != newState)
				{
					connectionState = newState;
					setChanged();
					notifyObservers();
				}
		    }

		    internal nClusterStatusEntry(String name, bool conState)
		    {
			    myRealmName = name;
			    connectionState = conState;
		    }
	}
}
