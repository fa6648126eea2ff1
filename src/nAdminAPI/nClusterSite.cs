using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase.events;

namespace com.lanritro.nirvana.nAdminAPI{
	/// <summary>
	/// This class represents a cluster site within a cluster
	/// </summary>
	/// <seealso cref= nClusterNode#getSite(String) </seealso>
	/// <seealso cref= nClusterNode#createSite(String, boolean) </seealso>
	/// <seealso cref= nClusterNode#deleteSite(String, boolean) </seealso>
	public class nClusterSite{
		    private String myName;
		    internal bool _isPrime;
		    private nClusterNode myClusterNode;
		    internal ArrayList myNodes;


		    /// <summary>
		    /// Constructor
		    /// </summary>
            /// @param name
            /// @param owningCluster
            internal nClusterSite(String name, nClusterNode owningCluster)
            {
                myName = name;
                _isPrime = false;
                myClusterNode = owningCluster;
                myNodes = new ArrayList();
            }


            /// <summary>
            /// This method will return the name if the cluster site
            /// </summary>
            /// <returns> the name of the cluster site </returns>
            public virtual String Name
            {
                get
                {
                    return myName;
                }
            }


            /// <summary>
            /// This method will indicate wether this cluster site is designated as prime
            /// </summary>
            /// <returns> true if this cluster site is designated as the prime site within the cluster otherwise false </returns>
            public virtual bool isPrime()
            {
                return _isPrime;
            }


            /// <summary>
            /// This method will return an enumerator of all the cluster node names within the cluster site.
            /// The strings returned in the <seealso cref="Iterator"/> are all pointing to the realms node names
            /// which are in each node
            /// </summary>
            /// <returns> an <seealso cref="Iterator"/> of all the realm node names </returns>
            public virtual IEnumerator getEnumerator()
            {
                return (myNodes.GetEnumerator());
            }

            /// <summary>
            /// This method will add a member to the cluster site
            /// </summary>
            /// <param name="name"> the name of the realm node to be added </param>
            /// <exception cref="nBaseClientException"> if the specififed realm node is already a member of this site </exception>
            public virtual void addMember(String name)
            {
                // Duplicate names are refused here before anything is sent, whereas updateMembers
                // and addNode quietly ignore a duplicate.
                String result = findNode(name);
                if (result != null)
                {
                    throw new nBaseClientException("Node already a member");
                }
                // The local list is updated before the request goes out, so a failure in
                // sendSiteUpdates leaves the name in myNodes even though the cluster was never
                // told.
                addNode(name);
                
                nClusterRequest request = new nClusterRequest(nClusterRequest.sUpdate, myClusterNode.Name);
                request.setSiteName(myName);
                request.setRemoteRealmName(name);
                // Each membership request carries the site's current prime flag, so adding a
                // member also restates prime status.
                request.setPrimeSite(_isPrime);
                myClusterNode.sendSiteUpdates(request);                
            }

            /// <summary>
            /// This method will indicate wether the specified realm node is a member of this cluster site
            /// </summary>
            /// <param name="name"> the name of the realm node to check for </param>
            /// <returns> true if the specified realm node is a member of this cluster site otherwise it returns false </returns>
            public virtual bool isMember(String name)
            {
                return (findNode(name) != null);
            }

            /// <summary>
            /// This method will remove the specified realm node from this cluster site
            /// </summary>
            /// <param name="realmName"> the name of the realm node to be removed from the site </param>
            public virtual void delMember(String realmName)
            {
                if (isMember(realmName))
                {
                    delNode(realmName);
                    
                    // A site with no members left is dropped from the owning node's site map, so
                    // this object becomes detached from the cluster.
                    if (myNodes.Count == 0)
                    {
                        myClusterNode.mySites.Remove(myName);
                    }

                    // Removal reuses the ADDSITEMEMBER request with a null site name and prime set
                    // to false, which detaches the realm from any site.
                    nClusterRequest request = new nClusterRequest(nClusterRequest.sUpdate, myClusterNode.Name);
                    request.setSiteName(null);              
                    request.setRemoteRealmName(realmName);
                    request.setPrimeSite(false);
                    myClusterNode.sendSiteUpdates(request);
                }
            }

            /// <summary>
            /// This method will mark this cluster site as prime within the cluster or will remove its prime status.
            /// </summary>
            /// <param name="flag"> true to set this as prime or false to remove its prime status </param>
            /// <exception cref="nBaseClientException"> if there is already another prime site within the cluster. This method must be used to clear its prime status before you
            ///                               are be able to set this site as prime </exception>
            public virtual void setPrime(bool flag)
            {
                // The whole loop runs before any state changes, so a rejected call leaves this
                // site untouched. Clearing prime (flag false) never throws, even when another site
                // is prime.
                for (int i = 0; i<myClusterNode.mySites.Count; i++)
                {
                    nClusterSite site = (nClusterSite)myClusterNode.mySites.Values[i];
                    if (site != this)
                    {
                        if (site._isPrime && flag)
                        {
                            throw new nBaseClientException("Site already prime " + site.Name);
                        }
                    }
                }
                // A request is sent only when the flag actually changes, so setting the same value
                // twice sends nothing.
                if (_isPrime != flag)
                {
                    _isPrime = flag;

                    nClusterRequest request = new nClusterRequest(nClusterRequest.sUpdate, myClusterNode.Name);
                    request.setSiteName(myName);
                    // "*" goes in place of a realm name because a prime change applies to the site
                    // as a whole rather than to one member.
                    request.setRemoteRealmName("*");
                    request.setPrimeSite(_isPrime);
                    myClusterNode.sendSiteUpdates(request);
                }
            }
            
            /// <summary>
            /// Method that is called when the realm nodes are updated
            /// </summary>
            /// <param name="name"> the name of the realm node that was added </param>
            internal virtual void updateMembers(String name)
            {
                    addNode(name);
            }

            /// <summary>
            /// Always returns false
            /// </summary>
            /// <param name="aLong"> a description of the parameter </param>
            /// <returns> false </returns>
            public virtual bool lessThan(long aLong)
            {
                    return false;
            }

            /// <summary>
            /// Always returns false
            /// </summary>
            /// <param name="aLong"> a description of the parameter </param>
            /// <returns> false </returns>
            public new bool Equals(long aLong)
            {
                return false;
            }

            /// <summary>
            /// Return true if this site name is less than the supplied name or site name
            /// </summary>
            /// <param name="item"> Object </param>
            /// <returns> a boolean </returns>
            public virtual bool lessThan(object item)
            {
                    return (this.compare(item) < 0);
            }

            /// <summary>
            /// Indicates if this site name equals the supplied name or site name
            /// </summary>
            /// <param name="item"> Object </param>
            /// <returns> a boolean </returns>
            public override bool Equals(object item)
            {
                    return (this.compare(item) == 0);
            }


		    /// <summary>
		    /// Ordinal position by name. Anything other than a string or an nClusterSite compares
		    /// as -1 ("less"), so it is never equal.
		    /// </summary>
		    internal virtual int compare(object item)
		    { 
				if(item is string)
				{
					return(myName.CompareTo((string)item));
				}
				else if(item is nClusterSite)
				{
					return(myName.CompareTo(((nClusterSite)item).myName));
				}
				else
				{
					return(-1);
				}
		    }



		    /// <summary>
		    /// This method will return the number of realm nodes in this site
		    /// </summary>
            /// <returns> the number of realm nodes in this site </returns>
            public virtual int getNoOfMembers()
            {
                return myNodes.Count;
            }

            /// <summary>
            /// Method to add a node name to the sites node name vector
            /// </summary>
            /// <param name="name"> the name of the node to add </param>
            private void addNode(String name)
            {
                for (int x = 0; x<myNodes.Count; x++)
                {
                    if (((String)myNodes[x]).Equals(name))
                    {
                        return;
                    }
                }
                myNodes.Add(name);
            }

            /// <summary>
            /// Method to remove a node name from the sites node name vector
            /// </summary>
            /// <param name="name"> the name of the node to remove </param>
            private void delNode(String name)
            {
                for (int x= 0; x<myNodes.Count; x++)
                {
                    if (((String)myNodes[x]).Equals(name))
                    {
                        myNodes.RemoveAt(x);
                        break;
                    }
                }
            }

            /// <summary>
            /// Method to find a node within the sites node name vector
            /// </summary>
            /// <param name="name"> the name of the node to find </param>
            /// <returns> the String representing the found node or null </returns>
            public virtual String findNode(String name)
            {
                for(int x=0; x<myNodes.Count; x++)
                {
                    String nName = (String) myNodes[x];
                    if (nName.Equals(name))
                    {
                        return nName;
                    }
                }
                return null;
            }
	}
}
