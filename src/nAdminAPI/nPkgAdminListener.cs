/*
 * Keeps a client-side model of one realm's namespace, security lists, adapters, clusters, zones
 * and remote interest in step with the admin events delivered to it. adminEvent takes each raw
 * event, switches on its id, casts it to the matching concrete event type and hands it to a
 * handler. The handler updates myRealm, its leaf-node index, an ACL list or one of its managers,
 * then pulses a monitor or notifies observers so that waiting threads and listeners see the
 * change. Most namespace and ACL edits run while holding myRealm.myNamespaceLock. The constructor
 * registers the listener for the realm's close notification, and closed drops the realm reference.
 * Exceptions are printed, logged or discarded inside the listener rather than passed back to
 * whoever delivered the event.
 */
using System;
using System.Collections;

using com.lanritro.nirvana.nbase.events;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nbase;
using com.lanritro.foundation.drivers.configuration;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.security;

namespace com.lanritro.nirvana.nAdminAPI
{

    /// <summary>
	/// Admin event handler
	///
	/// </summary>
	internal class nPkgAdminListener : nAdminEventListener, nPkgCloseListener
	{
		/// <summary>
		/// Parent realm
		/// </summary>
		private nRealmNode myRealm;

        /// <summary>
        /// Stores the realm first and then registers for its close notification, so closed can
        /// later match and detach; the realm passed in must not be null because addCloseListener is
        /// called on it.
        /// </summary>
        public nPkgAdminListener(nRealmNode realm)
		{
			myRealm = realm;
            myRealm.addCloseListener(this);
        }
        
		/// <summary>
		/// Realm node that is being closed down
		/// </summary>
		/// <param name="node"> the node being closed</param>
		public virtual void closed(nRealmNode node)
		{
			// Reacts only when the closing node is this listener's own realm; a close notification
			// for any other node leaves the registration in place.
			if (node.Equals(myRealm))
			{
				// Unregisters before clearing the field, because delCloseListener is reached
				// through myRealm and cannot be called once it is null.
				myRealm.delCloseListener(this);
				myRealm = null;
			}
		}

        /// <summary>
        ///* process admin events
        /// </summary>
        /// <param name="evt"> admin event object to handle, raw, to be cast </param>
        public virtual void adminEvent(nEvent evt)
		{
			// One try wraps the whole dispatch. An exception from a cast or from a handler is
			// caught here and only its stack trace is printed, so the code delivering the event
			// never sees it.
			try
			{
				// A null event is ignored.
				if (evt == null)
				{
					return;
				}

				// Each case casts evt to the type its id implies. An event whose runtime type does
				// not match its id throws InvalidCastException, which the catch below absorbs. Ids
				// come from two nId classes, one in nbase.events and one in nAdmin.events, so they
				// are written out in full.
				switch (evt.getId())
				{

					case com.lanritro.nirvana.nbase.events.nId.CHANNEL_CREATED_ID:
						com.lanritro.nirvana.nbase.events.nMakeChannel c = (com.lanritro.nirvana.nbase.events.nMakeChannel) evt;
						addChannel(c);
					break;

					case com.lanritro.nirvana.nbase.events.nId.CHANNEL_DELETED_ID:
						com.lanritro.nirvana.nbase.events.nDeleteChannel d = (com.lanritro.nirvana.nbase.events.nDeleteChannel) evt;
						delChannel(d);
					break;

					case com.lanritro.nirvana.nbase.events.nId.CHANNEL_CHANGE_ATTRIBUTES_ID:
						nChangeAttributes e = (nChangeAttributes) evt;
                        modChannel(e);						
					break;

					case com.lanritro.nirvana.nbase.events.nId.NEW_JOIN_ID:
						nAddJoin m = (nAddJoin) evt;
						handleNewJoin(m);
					break;

					case com.lanritro.nirvana.nbase.events.nId.DELETE_JOIN_ID:
						nDelJoin n = (nDelJoin) evt;
						handleDelJoin(n);
					break;

					case com.lanritro.nirvana.nAdmin.events.nId.CHANNEL_SET_ACL_ID:
						nSecurityEvent f = (nSecurityEvent) evt;
						modChannelAcl(f);
					break;

					case com.lanritro.nirvana.nAdmin.events.nId.CONTAINER_SET_ACL_ID:
						nSecurityEvent g = (nSecurityEvent) evt;
						modContainerAcl(g);
					break;

					case com.lanritro.nirvana.nAdmin.events.nId.REALM_SET_ACL_ID:
						nSecurityEvent h = (nSecurityEvent) evt;
						// The event's Name is overwritten with this realm's name before
						// modRealmAcl runs. modRealmAcl applies changes only when that name equals
						// myRealm.Name, so every realm ACL event reaching it targets this realm.
						h.Name = myRealm.Name;
						modRealmAcl(h);
					break;

					case com.lanritro.nirvana.nAdmin.events.nId.SECURITY_REQUEST_NODE_ID:
						nACLEntryRequests i = (nACLEntryRequests) evt;
						securityRequest(i);
					break;

					case com.lanritro.nirvana.nAdmin.events.nId.INTERFACE_VIAS_SET_ACL_ID:
                		nSecurityEvent j = (nSecurityEvent) evt;
                		modInterfaceVia(j);
            		break;

					case com.lanritro.nirvana.nAdmin.events.nId.ADAPTER_CONTROL_ID:
                		nControlAdapters k = (nControlAdapters) evt;
                		controlAdapter(k);
            		break;

                    case com.lanritro.nirvana.nAdmin.events.nId.ADAPTER_MANAGEMENT_ID:
                        nManageAdapters l = (nManageAdapters)evt;
                        manageAdapter(l);
                        break;

                    // Creating and deleting a realm subscriber share one action: the realm
                    // refreshes its realm list, and nothing from the event is read.
                    case com.lanritro.nirvana.nbase.events.nId.CREATE_REALM_SUBSCRIBER_ID:
					case com.lanritro.nirvana.nbase.events.nId.DELETE_REALM_SUBSCRIBER_ID:
						myRealm.updateRealms();
					break;

					case com.lanritro.nirvana.nAdmin.events.nId.GROUPS_EVENT_ID:
						nGroupEvent t = (nGroupEvent) evt;
						// Group events are passed unchanged to the realm's security group manager.
						myRealm.getSecurityGroupManager().process(t);
					break;

                    case com.lanritro.nirvana.nAdmin.events.nId.CLUSTER_EVENT_ID:
                        nClusterEvent cl = (nClusterEvent)evt;
                        nClusterUpdate(cl);
                        break;

                    case com.lanritro.nirvana.nAdmin.events.nId.CLUSTER_REQUEST_EVENT_ID:
                        nClusterRequest clReq = (nClusterRequest)evt;
                        handleClusterEvent(clReq);
                        break;

                    case com.lanritro.nirvana.nAdmin.events.nId.SCHEDULER_REQUEST_EVENT_ID:
                        nSchedulerRequest schReq = (nSchedulerRequest)evt;
                        handleSchedulerEvents(schReq);
                        break;

                    case com.lanritro.nirvana.nAdmin.events.nId.ZONE_EVENT_ID:
                        nZoneEvent zoneEvent = (nZoneEvent)evt;
                        handleZoneEvent(zoneEvent);
                        break;

                    case com.lanritro.nirvana.nAdmin.events.nId.REMOTE_INTEREST_EVENT_ID:
                        nRemoteInterestEvent rieEvent = (nRemoteInterestEvent)evt;
                        handleRemoteInterestEvent(rieEvent);
                        break;


                    // Any id without a case is only logged at WARN together with the event's
                    // runtime type name.
                    default:
						fLogger.log.report(fLog.WARN, "Received event we may not need to be processing here..." + evt.GetType().ToString());
					break;

				}
			}
			catch (Exception e)
			{
				// Only the stack trace is written, not the exception message or type.
				Console.WriteLine(e.StackTrace);
			}
		}

        /// <summary>
        /// Applies a cluster event to the realm's cluster node. If the realm has no cluster yet,
        /// processCluster is tried first, and the event is dropped when that throws.
        /// </summary>
        private void nClusterUpdate(nClusterEvent cl)
        {
            if (myRealm.getCluster() == null)
            {
                try
                {
                    myRealm.processCluster();
                }
                catch (Exception)
                {
                    return;
                }
            }
            // Only three commands are handled; any other command falls through the switch and
            // nothing happens.
            switch (cl.getCommand())
            {
                case nClusterEvent.sMaster:
                    // The master is set to the event's Name.
                    myRealm.getCluster().setMaster(cl.Name);
                    break;
                case nClusterEvent.sStatus:
                    // Status updates and state changes check getCluster for null again before
                    // using it.
                    if (myRealm.getCluster() != null)
                        myRealm.getCluster().statusUpdate(cl.getUpdate());
                    break;
                case nClusterEvent.sStateChange:
                    if (myRealm.getCluster() != null)
                    {
                        // The state change passes the event's source together with its Name.
                        myRealm.getCluster().setState(cl.getSource(), cl.Name);
                    }
                    break;

            }
            
        }

        /// <summary>
        /// Handles cluster requests to create, add to, destroy, insert into and update a cluster.
        /// It uses the same processCluster attempt as nClusterUpdate. Clusters other than the
        /// realm's own are found by name through the static nClusterNode.find.
        /// </summary>
        private void handleClusterEvent(nClusterRequest cl)
        {
            if (myRealm.getCluster() == null)
            {
                try
                {
                    myRealm.processCluster();
                }
                catch (Exception)
                {
                    return;
                }
            }
            switch (cl.getCommand())
            {
                case nClusterRequest.sCreate:
                    // Creation registers the cluster described by the request with the static
                    // nClusterNode registry.
                    nClusterNode.registerCluster(cl);
                    break;
                case nClusterRequest.sAddMember:
                    // Adding a member needs both the named cluster and the remote realm to
                    // resolve. The realm is added only when the cluster has no node of that name
                    // yet, so repeated requests do not add duplicates. An nBaseAdminException from
                    // the lookup is logged at ERR.
                    nClusterNode c = nClusterNode.find(cl.getClusterName());
                    if (c != null)
                    {
                        try
                        {
                            nRealmNode r = myRealm.findRealm(cl.getRemoteRealmName());
                            if (r != null)
                            {
                                if (c.findNode(r.Name) == null)
                                {
                                    c.addNode(r);
                                }
                            }
                        }
                        catch (nBaseAdminException ex)
                        {
                            fLogger.log.report(fLog.ERR, ex);
                        }
                    }
                    break;
                case nClusterRequest.sDestroy:
                    // Destroy is logged at DEBUG together with both the realm and the cluster
                    // name.
                    fLogger.log.report(fLog.DEBUG, "Realm " + myRealm.Name + " Got destroy cluster event for cluster " + cl.getClusterName());
                    if (cl.getClusterName() != null)
                    {
                        // The realm's own cluster: a destroyed cluster has left the registry by the
                        // time its members report it.
                        nClusterNode c2 = myRealm.getCluster();
                        // Only acts when the realm belongs to a cluster and that cluster's name
                        // equals the one being destroyed. A destroy request for any other cluster
                        // is ignored here.
                        if (c2 != null)
                        {
                            if (c2.Name.Equals(cl.getClusterName()))
                            {
                                try
                                {
                                    fLogger.log.report(fLog.DEBUG, "Realm " + myRealm.Name + " Destroying local reference to cluster " + cl.getClusterName());
                                    // This realm is removed from the cluster node first, and then
                                    // the realm's own reference to the cluster is cleared. A
                                    // failure in either step is logged at CRIT.
                                    c2.delNode(myRealm);
                                    myRealm.myClusterNode = null;
                                }
                                catch (Exception ex1)
                                {
                                    fLogger.log.report(fLog.CRIT, ex1);
                                }
                            }
                        }
                        
                    }
                    break;
                case nClusterRequest.sInsertRequest:
                    // An insert request is handled exactly like add member: the named cluster and
                    // remote realm are resolved and the realm is added when it is not yet present.
                    nClusterNode c3 = nClusterNode.find(cl.getClusterName());
                    if (c3 != null)
                    {
                        try
                        {
                            nRealmNode r = myRealm.findRealm(cl.getRemoteRealmName());
                            if (r != null)
                            {
                                if (c3.findNode(r.Name) == null)
                                {
                                    c3.addNode(r);
                                }
                            }
                        }
                        catch (nBaseAdminException ex)
                        {
                            fLogger.log.report(fLog.ERR, ex);
                        }
                    }
                    break;
                case nClusterRequest.sUpdate:
                    nClusterNode c4 = nClusterNode.find(cl.getClusterName());
                    if (c4 != null)
                    {
                        // An update passes the whole request to the named cluster's configuration
                        // update; an unknown cluster name is ignored.
                        c4.configUpdate(cl);
                    }
                    break;
                default:
                    // Unrecognised commands are logged at WARN with the command value.
                    fLogger.log.report(fLog.WARN, "Cluster Event received " + cl.getCommand());
                    break;
            }



        }
        /// <summary>
        /// Under the namespace lock, looks up the interface named by the event. The event's ACL
        /// list is converted to the admin form and merged into that interface's via list. An
        /// unknown interface name changes nothing, and any exception is discarded.
        /// </summary>
        private void modInterfaceVia(nSecurityEvent int_acl)
        {
            try
            {
                lock (myRealm.myNamespaceLock)
                {
                    nInterfaceStatus status = myRealm.myInterfaceManager.findInterface(int_acl.Name);
                    if (status != null)
                    {
                        fAclList acl = int_acl.getAcl();
                        status.getInterface().getViaList().merge(status.getInterface().convertToAdminAPI(acl));
                        return;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///* handle a new join
        /// </summary>
        /// <param name="join"> the join event </param>
        protected internal virtual void handleNewJoin(nAddJoin join)
		{
			// Records a join from a source channel in this realm to a destination channel that may
			// live in another realm. The source gets an outbound entry keyed by a path string, the
			// destination gets an inbound entry keyed by the source node, and both nodes notify
			// their observers.
			try
			{

				bool sourceFound = false;
				bool destFound = false;
				nPkgLeafNodeIndex sourceIndex = null;
				nPkgLeafNodeIndex destIndex = null;

				// The source channel is found through this realm's leaf-node index by the event's
				// channel attributes id; an id that is not indexed yields null.
				sourceIndex = (nPkgLeafNodeIndex) myRealm.myLeafNodeIndex.find(join.getChannelAttributesId());
                
					nRealmNode destRealm = null;
                    // The destination realm is resolved in stages. With no realm on the
                    // destination it is this realm. When the destination realm has this realm's
                    // name, only the index lookup is done here. Otherwise the code tries, in
                    // order, a node of that name (a realm node or a link's realm), the realm at
                    // its mount point, and a scan of the realm list by name.
                    if (join.getDestination().getRealm() == null)
                    {
                        destRealm = myRealm;
                        destIndex = (nPkgLeafNodeIndex)myRealm.myLeafNodeIndex.find(join.getDestination().getUniqueId());
                    }
                    else
                    {
                        if (myRealm.getRealm().getName().Equals(join.getDestination().getRealm().getName()))
                        {
                            // destRealm stays null on this path; it is filled in by name through
                            // findRealm once the channel is found.
                            destIndex = (nPkgLeafNodeIndex)myRealm.myLeafNodeIndex.find(join.getDestination().getUniqueId());
                        }
                        else
                        {
                            // The realm name is looked up as a node in this realm's namespace. A
                            // link node stands in for a remote realm, and its realm node is used.
                            nContainer container = (nContainer)myRealm.findNode(join.getDestination().getRealm().getName());
                            if (container != null)
                            {
                                if (container is nRealmNode)
                                {
                                    destRealm = (nRealmNode)container;
                                }
                                else if (container is nLinkNode)
                                {
                                    nLinkNode link = (nLinkNode)container;
                                    destRealm = link.getRealmNode();
                                }
                            }
                            if (destRealm == null)
                                destRealm = myRealm.getRealmAt(join.getDestination().getRealm().getMountPoint());
                            if (destRealm != null)
                            {
                                destIndex = (nPkgLeafNodeIndex)destRealm.myLeafNodeIndex.find(join.getDestination().getUniqueId());
                            }
                            else
                            {
                                // Last resort: scan every realm known to this realm for a matching
                                // Name, and stop at the first match.
                                ArrayList realmNodes = myRealm.getRealmList();
                                for (int x = 0; x < realmNodes.Count; x++)
                                {
                                    if (((nRealmNode)realmNodes[x]).Name.Equals(join.getDestination().getRealm().getName()))
                                    {
                                        destRealm = (nRealmNode)realmNodes[x];
                                        destIndex = (nPkgLeafNodeIndex)destRealm.myLeafNodeIndex.find(join.getDestination().getUniqueId());
                                        break;
                                    }
                                }
                            }
                        }
                    }

				if (sourceIndex != null)
				{
					sourceFound = true;
				}


				if (destIndex != null)
				{
					destFound = true;
				}

				

				nLeafNode sourceChannel = null;
				nLeafNode destChannel = null;


				if (sourceFound)
				{
					sourceChannel = sourceIndex.myNode;
				}

				if (destFound)
				{
					destChannel = destIndex.myNode;
					// The channel was found through an index, but its realm is not yet known, so
					// it is resolved by name.
					if (destRealm == null)
						destRealm = myRealm.findRealm(join.getDestination().getRealm().getName());

				}
				else
				{
					// With no index hit, the destination realm is found by name and the channel by
					// its name inside that realm. If either is missing the join is not recorded.
					destRealm = myRealm.findRealm(join.getDestination().getRealm().getName());
					destChannel = destRealm == null ? null : (nLeafNode) destRealm.findNode(join.getDestination().getName());
					if (destChannel == null)
					{
						return;
					}
				}


                // Each path is relative to its own realm: the source to this realm, the
                // destination to destRealm.
                string sourceName = sourceChannel.getRelativePath(myRealm);
                string destName = destChannel.getRelativePath(destRealm);
				string dRealmName = destRealm.Name;
				string selector = join.getSelector();
				int hopCount = join.getHopCount();
				bool allowPurge = join.allowPurge();

                // Leading slashes are stripped so the key is built from bare paths.
                if (sourceName.StartsWith("/"))
                    sourceName = sourceName.Substring(1);
                if (destName.StartsWith("/"))
                    destName = destName.Substring(1);

                // Worked example: source path "/a/b" becomes "a/b", and destination "q" in realm
                // "r2" gives unique "a/b:q@r2>-1". Cutting at '>' leaves pkg "a/b:q@r2".
                // handleDelJoin builds the same key to find this entry.
                string unique = sourceName + ":" + destName + "@" + dRealmName + ">-1";
				string pkg = unique.Substring(0, unique.IndexOf('>'));

                // A queue destination always has allowPurge forced to false, whatever the event
                // requested.
                if (destChannel.getAttributes().getChannelMode() == nChannelAttributes.QUEUE_TYPE)
                    allowPurge = false;

				// Each side stores details about its peer. The source's entry holds the
				// destination with the event's hop count; the destination's entry holds the source
				// with one hop fewer. For example, a hop count of 3 stores 3 on the outbound side
				// and 2 on the inbound side.
				nJoinDetails destChanNodeDetails = new nJoinDetails(destChannel, selector, true, hopCount, allowPurge, join.isArchival());
				nJoinDetails sourceChanNodeDetails = new nJoinDetails(sourceChannel, selector, false, hopCount - 1, allowPurge, join.isArchival());

				// Outbound entries are keyed by the pkg string, and inbound entries by the source
				// channel node itself.
				sourceChannel.myOutbound.Add(pkg, destChanNodeDetails);
				destChannel.myInbound.Add(sourceChannel, sourceChanNodeDetails);

				// Both nodes are marked changed and then notified with the details of their peer.
				sourceChannel.setHasChanged(true);
				destChannel.setHasChanged(true);

				sourceChannel.notifyObservers(destChanNodeDetails);
				destChannel.notifyObservers(sourceChanNodeDetails);


			}
			catch (Exception e)
			{
				// Any failure while recording the join only prints the stack trace, so a join can
				// be left half recorded.
				Console.WriteLine(e.StackTrace);
			}

		}

        /// <summary>
        ///* handle a delete join notification - remove relationship in channel chain
        /// </summary>
        /// <param name="join"> the join event </param>
        protected internal virtual void handleDelJoin(nDelJoin join)
		{
			// Removes a join recorded by handleNewJoin. It resolves the source and destination
			// exactly as handleNewJoin does, rebuilds the same key, drops the outbound and inbound
			// entries, and notifies the affected nodes.
			try
			{

				bool sourceFound = false;
				bool destFound = false;
				nPkgLeafNodeIndex sourceIndex = null;
				nPkgLeafNodeIndex destIndex = null;
				nRealmNode destRealm = null;

				// The source is found by the event's channel attributes id in this realm's index.
				sourceIndex = (nPkgLeafNodeIndex) myRealm.myLeafNodeIndex.find(join.getChannelAttributesId());

                // The destination is resolved through the same stages as in handleNewJoin: no
                // realm means this realm, a same-named realm means a local index lookup, and
                // otherwise a node, then the mount point, then a realm list scan.
                if (join.getDestinationAttributes().getRealm() == null)
                {
                    destRealm = myRealm;
                    destIndex = (nPkgLeafNodeIndex)myRealm.myLeafNodeIndex.find(join.getDestinationAttributes().getUniqueId());
                }
                else
                {
                    if (myRealm.getRealm().getName().Equals(join.getDestinationAttributes().getRealm().getName()))
                    {
                        destIndex = (nPkgLeafNodeIndex)myRealm.myLeafNodeIndex.find(join.getDestinationAttributes().getUniqueId());
                    }
                    else
                    {
                        nContainer container = (nContainer)myRealm.findNode(join.getDestinationAttributes().getRealm().getName());
                        if (container != null)
                        {
                            if (container is nRealmNode)
                            {
                                destRealm = (nRealmNode)container;
                            }
                            else if (container is nLinkNode)
                            {
                                nLinkNode link = (nLinkNode)container;
                                destRealm = link.getRealmNode();
                            }
                        }
                        if (destRealm == null)
                            destRealm = myRealm.getRealmAt(join.getDestinationAttributes().getRealm().getMountPoint());
                        if (destRealm != null)
                        {
                            destIndex = (nPkgLeafNodeIndex)destRealm.myLeafNodeIndex.find(join.getDestinationAttributes().getUniqueId());
                        }
                        else
                        {
                            ArrayList realmNodes = myRealm.getRealmList();
                            for (int x = 0; x < realmNodes.Count; x++)
                            {
                                if (((nRealmNode)realmNodes[x]).Name.Equals(join.getDestinationAttributes().getRealm().getName()))
                                {
                                    destRealm = (nRealmNode)realmNodes[x];
                                    destIndex = (nPkgLeafNodeIndex)destRealm.myLeafNodeIndex.find(join.getDestinationAttributes().getUniqueId());
                                    break;
                                }
                            }
                        }
                    }
                }
				if (sourceIndex != null)
				{
					sourceFound = true;
				}


				if (destIndex != null)
				{
					destFound = true;
				}



				nLeafNode sourceChannel = null;
				nLeafNode destChannel = null;



				if (sourceFound)
				{
					sourceChannel = sourceIndex.myNode;
				}

				if (destFound)
				{
					destChannel = destIndex.myNode;
					if (destRealm == null)
						destRealm = myRealm.findRealm(join.getDestinationAttributes().getRealm().getName());
				}
				else
				{
					// With no index hit, the realm is found by name and the method returns when it
					// is missing. If the realm exists but has no channel of that name, destChannel
					// stays null.
					destRealm = myRealm.findRealm(join.getDestinationAttributes().getRealm().getName());
					if (destRealm != null)
					{
						destChannel = (nLeafNode) destRealm.findNode(join.getDestinationAttributes().getName());
					}
					else
					{
						return;
					}
				}

                string sourceName = sourceChannel.getRelativePath(myRealm);
                string destName = destChannel.getRelativePath(destRealm);
				string dRealmName = destRealm.Name;
				// The sequence is -1 so that the lookup string has the same shape as the key
				// handleNewJoin builds.
				long sequence = -1;

                if (sourceName.StartsWith("/"))
                    sourceName = sourceName.Substring(1);
                if (destName.StartsWith("/"))
                    destName = destName.Substring(1);



                string lookup = sourceName + ":" + destName + "@" + dRealmName + ">" + sequence;

				// For source "a/b", destination "q" and realm "r2", lookup is "a/b:q@r2>-1" and
				// pkg is "a/b:q@r2".
				string pkg = lookup.Substring(0, lookup.IndexOf('>'));

                
                // The first attempt uses the destination realm node's Name.
                nJoinDetails joinEntry = (nJoinDetails)sourceChannel.myOutbound[pkg];
				if (joinEntry == null)
				{

                    // Fallback key: the same paths joined with the name of the realm object behind
                    // destRealm, for entries recorded under that name instead of the node's Name.
                    pkg = sourceName + ":" + destName + "@" + destRealm.getRealm().getName();
                    joinEntry = (nJoinDetails)sourceChannel.myOutbound[pkg];
				}

				if (joinEntry != null)
				{

					// The outbound entry is removed first. Then the remote node's inbound entry
					// for this source is read and removed.
					sourceChannel.myOutbound.Remove(pkg);

					nJoinDetails joinEntry2 = (nJoinDetails) joinEntry.getRemoteNode().myInbound[sourceChannel];


					joinEntry.getRemoteNode().myInbound.Remove(sourceChannel);

					// The remote node is notified only when it actually held an inbound entry for
					// this source. A failure during that notification is logged at CRIT and does
					// not stop the source notification below.
					if (joinEntry2 != null)
					{
						joinEntry.getRemoteNode().setHasChanged(true);
						try
						{
							joinEntry.getRemoteNode().notifyObservers(joinEntry2);
						}
						catch (Exception ee)
						{
							fLogger.log.report(fLog.CRIT, ee);
						}
					}
				}


				// The source is notified even when no entry matched, in which case joinEntry is
				// null.
				sourceChannel.setHasChanged(true);
				sourceChannel.notifyObservers(joinEntry);

			}
			catch (Exception e)
			{
				Console.WriteLine(e.StackTrace);
			}
		}

        /// <summary>
        /// Handle a manage adapter event
        /// </summary>
        /// <param name="manage"> Management event</param>
		protected internal virtual void manageAdapter(nManageAdapters manage)
		{
			// Maps the management command onto the interface manager using the event's driver
			// configuration. ADD and MOD also pass the event's status. Any other command is
			// ignored, and every exception is discarded.
			try
			{
				int command = manage.getCommand();

				fDriverConfig driverConfig = manage.getConfig();

                switch (command)
				{

					case nManageAdapters.ADD:
                        myRealm.getInterfaceManager().addInterface(driverConfig, manage.getStatus());


                        break;
					case nManageAdapters.DEL:
						myRealm.getInterfaceManager().delInterface(driverConfig);

					break;
					case nManageAdapters.MOD:
						myRealm.getInterfaceManager().modInterface(driverConfig, manage.getStatus());
					break;
				}

			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Handle a adapter control event
        /// </summary>
        /// <param name="control"> Contorl event</param>
		protected internal virtual void controlAdapter(nControlAdapters control)
		{
			// Finds the interface by the event's Name and ignores unknown names. STOP, PAUSE and
			// START set the matching status, RESUME sets started, and RESTART sets started and
			// then reloads the interface. Exceptions are discarded.
			try
			{
				int command = control.getCommand();

				string name = control.Name;

				nInterfaceStatus status = myRealm.getInterfaceManager().findInterface(name);
				if (status != null)
				{
					switch (command)
					{

						case nControlAdapters.STOP:
							status.setStatus(nInterfaceStatus.s_stopped);
						break;
						case nControlAdapters.START:
							status.setStatus(nInterfaceStatus.s_started);
						break;
						case nControlAdapters.PAUSE:
							status.setStatus(nInterfaceStatus.s_paused);
						break;
						case nControlAdapters.RESUME:
							status.setStatus(nInterfaceStatus.s_started);
						break;
						case nControlAdapters.RESTART:
							status.setStatus(nInterfaceStatus.s_started);
							myRealm.getInterfaceManager().reloadInterface(name);
						break;
					}
					// Observers are notified after any command, including an unlisted one that
					// left the status unchanged.
					status.notifyObservers();
				}

			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Handle a channel acl event
        /// </summary>
        /// <param name="chanAcl"> The channel acl event</param>
		protected internal virtual void modChannelAcl(nSecurityEvent chanAcl)
		{
			// Under the namespace lock, finds the channel by its id; an unknown id changes
			// nothing. A full ACL list in the event is merged in. Without one, a single entry is
			// removed or replaced.
			try
			{
                lock (myRealm.myNamespaceLock)
                {
                    bool channelFound = false;
                    nPkgLeafNodeIndex channelIndex = null;
                    nLeafNode chan = null;
                    channelIndex = (nPkgLeafNodeIndex)myRealm.myLeafNodeIndex.find(chanAcl.getChannelId());
                    if (channelIndex != null)
                    {
                        channelFound = true;
                    }
                    if (channelFound)
                    {
                        chan = channelIndex.myNode;
                        fAclList acl = chanAcl.getAcl();
                        if (acl == null)
                        {

                            nACLEntry entry = chan.convertToAdminAPI(chanAcl.getAclEntry());
                            // Removal tests for the subject but removes by entry, and observers
                            // hear of it only when the subject was present.
                            if (chanAcl.removeAcl())
                            {
                                if (chan.getACLs().contains(entry.getSubject()))
                                {
                                    chan.getACLs().remove(entry);
                                    chan.getACLs().notifyObservers(entry);
                                }
                            }
                            else
                            {
                                // Replace: any existing entry for the subject is removed before
                                // the new one is added, so each subject keeps one entry. Observers
                                // are always notified.
                                if (chan.getACLs().contains(entry.getSubject()))
                                {
                                    chan.getACLs().remove(entry);
                                }
                                chan.getACLs().add(entry);
                                chan.getACLs().notifyObservers(entry);
                            }
                        }
                        else
                        {
                            nACL chanACLs = chan.getACLs();
                            // Merging holds the channel's ACL monitor, which Monitor.PulseAll
                            // requires, and wakes every thread waiting on that list.
                            lock (chanACLs)
                            {
                                chanACLs.merge(chan.convertToAdminAPI(acl));
                                System.Threading.Monitor.PulseAll(chanACLs);
                            }

                        }

                    }

                }
				
			}
			catch (Exception)
			{
			}

		}

        /// <summary>
        /// Handle container acl events
        /// </summary>
        /// <param name="contAcl"> The container acl event</param>
		protected internal virtual void modContainerAcl(nSecurityEvent contAcl)
		{
			// Under the namespace lock, finds the container named by the event and applies the
			// change to every leaf node beneath it. The namespace monitor is pulsed even when no
			// container was found.
			try
			{
                lock (myRealm.myNamespaceLock)
                {
                    string cName = contAcl.Name;
                    nContainer contNode = (nContainer)myRealm.findNode(cName);
                    if (contNode != null)
                    {
                        System.Collections.IEnumerator nds = contNode.getNodes();
                        searchNodes(nds, contAcl);
                    }
                    System.Threading.Monitor.PulseAll(myRealm.myNamespaceLock);
                }
			}
			catch (Exception)
			{
			}

		}
        #region Nirvana realm internal

        /// <summary>
        /// Search through a list of nodes for matching acl entries
        /// </summary>
        /// <param name="nodes"> nodes to compare</param>
        /// <param name="contAcl"> the contaienr acl event to match</param>
		private void searchNodes(System.Collections.IEnumerator nodes, nSecurityEvent contAcl)
		{
			// Walks an enumerator depth first. Realm nodes and containers are descended into, and
			// leaf nodes are updated. An exception ends the walk at the current level and is
			// discarded; each nested call has its own catch, so a failure inside a subtree stops
			// only that subtree.
			try
			{
				while (nodes.MoveNext())
				{
					nNode nod = (nNode) nodes.Current;
					if (nod is nRealmNode)
					{
						searchNodes(((nRealmNode) nod).getNodes(), contAcl);
					}
					else if (nod is nContainer)
					{
						searchNodes(((nContainer) nod).getNodes(), contAcl);
					}
					else if (nod is nLeafNode)
					{
						nLeafNode chan = (nLeafNode) nod;
						// Without a full list, the event carries one entry. Removal removes it and
						// sends it to observers. Otherwise the entry is replaced, and a find that
						// throws is treated as not found.
						if (!contAcl.isAcl())
						{
							nACLEntry entry = chan.convertToAdminAPI(contAcl.getAclEntry());
							if (contAcl.removeAcl())
							{
								chan.getACLs().remove(entry);
								chan.getACLs().sendToObservers(entry);
							}
							else
							{
								nACLEntry tmp = null;
								try
								{
									tmp = chan.getACLs().find(entry);
								}
								catch (Exception)
								{
								}
								if (tmp != null)
								{
									chan.getACLs().remove(entry);
								}
								chan.getACLs().add(entry);
								chan.getACLs().sendToObservers(entry);
							}

						}
						else
						{
                            // A full list is merged into channels only when the event sets
                            // channels, and into queues only when it sets queues.
                            if ((chan.isChannel() && contAcl.isSetChannels()) || (chan.isQueue() && contAcl.isSetQueues()))
                            {
                                fAclList acl = contAcl.getAcl();
                                chan.getACLs().merge(chan.convertToAdminAPI(acl));
                            }
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Apply a security request to the realm or to the requested nodes
        /// </summary>
        /// <param name="requests">request to apply</param>
		protected void securityRequest(nACLEntryRequests requests)
		{
			// Applies ACL entry requests either to the realm's own ACL list or to the nodes named
			// in the request, and then pulses the namespace monitor so waiting threads wake.
			fAclEntry[] entries;
			int i;
			nACLEntry entry;
			if (requests.setRealm())
			{
				// When the realm's ACL list has not been loaded yet, getACLs is called before the
				// list is locked and used below.
				if (myRealm.myACLs == null)
					myRealm.getACLs();
                // sDel removes each entry whose subject is present, pulsing and notifying once per
                // removed entry. Any other command replaces or adds each entry and notifies for
                // every one.
                if (requests.getCommand() == nACLEntryRequests.sDel)
                {
                    lock (myRealm.myACLs)
                    {

                        entries = requests.getEntries();

                        for (i = 0; i < entries.Length; i++)
                        {

                            entry = myRealm.convertToAdminAPI(entries[i]);
                            if (myRealm.myACLs.contains(entry.getSubject()))
                            {
                                myRealm.myACLs.remove(entry);
                                System.Threading.Monitor.PulseAll(myRealm.myACLs);
                                myRealm.myACLs.notifyObservers(entry);
                            }
                        }
                    }
                }
                else
                {
                    lock (myRealm.myACLs)
                    {

                        entries = requests.getEntries();

                        for (i = 0; i < entries.Length; i++)
                        {

                            entry = myRealm.convertToAdminAPI(entries[i]);
                            if (myRealm.myACLs.contains(entry.getSubject()))
                            {
                                myRealm.myACLs.remove(entry);
                            }
                            myRealm.myACLs.add(entry);
                            System.Threading.Monitor.PulseAll(myRealm.myACLs);
                            myRealm.myACLs.notifyObservers(entry);
                        }


                    }
                }
                lock (myRealm.myNamespaceLock)
                {
                    System.Threading.Monitor.PulseAll(myRealm.myNamespaceLock);
                }
			}
			else
			{
				// Each path names a node. "/" is the realm itself, and a trailing slash is
				// trimmed, so "/a/b/" is looked up as "/a/b". Paths that do not resolve are
				// skipped.
				string[] nodes = requests.getNodes();

				for (i = 0; i < nodes.Length; i++)
				{
					nNode node = null;
					if (nodes[i].Equals("/"))
					{
						node = myRealm;
					}
					else if (nodes[i].EndsWith("/"))
					{
						node = myRealm.findNode(nodes[i].Substring(0, nodes[i].Length - 1));
					}
					else
					{
						node = myRealm.findNode(nodes[i]);
					}

					if (node != null)
					{
						// This calls the overload taking an nNode and the request, not the
						// enumerator version used for container events.
						searchNodes(node, requests);
					}
				}
                lock (myRealm.myNamespaceLock)
                {
                    System.Threading.Monitor.PulseAll(myRealm.myNamespaceLock);
                }
			}

		}
        /// <summary>
        /// Search for nodes to update security on following acl event
        /// </summary>
        /// <param name="node">node to navigate</param>
        /// <param name="contAcl">the acl event</param>
		private void searchNodes(nNode node, nACLEntryRequests contAcl)
		{
			// Recurses through containers and updates each leaf whose kind matches the request:
			// channels when setChannels holds, queues when setQueues holds. Any exception is
			// discarded, and only Monitor.Pulse is used, so at most one waiter on a channel's ACL
			// list is woken.
			try
			{
				if (node is nContainer)
				{
					System.Collections.IEnumerator nodes = ((nContainer) node).getNodes();
					while (nodes.MoveNext())
					{
						searchNodes((nNode) nodes.Current, contAcl);
					}
				}
				else if (node is nLeafNode)
				{
					nLeafNode chan = (nLeafNode) node;
                    if ((chan.isChannel() && contAcl.setChannels()) || (chan.isQueue() && contAcl.setQueues()))
                    {
                        // sAdd gathers all entries into one list and merges it in a single step
                        // under the channel's ACL lock.
                        if (contAcl.getCommand() == nACLEntryRequests.sAdd)
                        {
                            fAclList acl = new fAclList();
                            foreach (fAclEntry fe in contAcl.getEntries())
                            {
                                acl.add(fe);
                            }
                            nACL chanACLs = chan.getACLs();
                            lock (chanACLs)
                            {
                                chanACLs.merge(chan.convertToAdminAPI(acl));
                                System.Threading.Monitor.Pulse(chanACLs);
                                return;
                            }
                        }
                        else
                        {
                            fAclEntry[] entries = contAcl.getEntries();
                            for (int x = 0; x < entries.Length; x++)
                            {
                                nACLEntry entry = chan.convertToAdminAPI(entries[x]);
                                // sDel removes each entry. Any other command replaces it, and a
                                // find that throws is treated as not found; each entry is sent to
                                // observers.
                                if (contAcl.getCommand() == nACLEntryRequests.sDel)
                                {
                                    chan.getACLs().remove(entry);
                                    chan.getACLs().sendToObservers(entry);
                                }
                                else
                                {
                                    nACLEntry tmp = null;
                                    try
                                    {
                                        tmp = chan.getACLs().find(entry);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    if (tmp != null)
                                    {
                                        chan.getACLs().remove(entry);
                                    }
                                    chan.getACLs().add(entry);
                                    chan.getACLs().sendToObservers(entry);
                                }
                            }
                        }
                    }
				}
			}
			catch (Exception)
			{
			}

		}

        /// <summary>
        ///* mod realm acl 
        /// </summary>
        /// <param name="realmAcl"> the realm acl event </param>
        protected internal virtual void modRealmAcl(nSecurityEvent realmAcl)
		{
			// Under the namespace lock, changes the realm's ACL list only when the event names
			// this realm. A full list is merged in, or assigned when the realm still has none. A
			// single entry is removed or replaced under the list's own lock, followed by PulseAll
			// and an observer notification.
			try
			{
                lock (myRealm.myNamespaceLock)
                {
                    string cName = realmAcl.Name;
                    if (myRealm.myACLs == null)
                        myRealm.getACLs();
                    if (cName.Equals(myRealm.Name))
                    {
                        fAclList acl = realmAcl.getAcl();

                        if (realmAcl.getAcl() != null)
                        {
                            if (myRealm.myACLs == null)
                            {
                                myRealm.myACLs = myRealm.convertToAdminAPI(acl);
                            }
                            else
                            {
                                myRealm.myACLs.merge(myRealm.convertToAdminAPI(acl));
                            }
                        }
                        else
                        {
                            if (myRealm.myACLs == null)
                            {
                                // If the list is still null, it is built from the base realm's ACL
                                // before the single-entry change is applied.
                                myRealm.myACLs = myRealm.convertToAdminAPI(myRealm.myBaseRealm.getACL());
                            }
                            if (realmAcl.removeAcl())
                            {
                                lock (myRealm.myACLs)
                                {
                                    nACLEntry entry = myRealm.convertToAdminAPI(realmAcl.getAclEntry());

                                    // Removal tests for the subject, and pulses and notifies only
                                    // when something was removed.
                                    if (myRealm.myACLs.contains(entry.getSubject()))
                                    {
                                        myRealm.myACLs.remove(entry);
                                        System.Threading.Monitor.PulseAll(myRealm.myACLs);
                                        myRealm.myACLs.notifyObservers(entry);
                                    }
                                }
                            }
                            else
                            {
                                lock (myRealm.myACLs)
                                {
                                    nACLEntry entry = myRealm.convertToAdminAPI(realmAcl.getAclEntry());

                                    // Replace keeps one entry per subject and always pulses and
                                    // notifies.
                                    if (myRealm.myACLs.contains(entry.getSubject()))
                                    {
                                        myRealm.myACLs.remove(entry);
                                    }
                                    myRealm.myACLs.add(entry);
                                    System.Threading.Monitor.PulseAll(myRealm.myACLs);
                                    myRealm.myACLs.notifyObservers(entry);
                                }
                            }
                        }
                    }
                }
			}
			catch (Exception e)
			{
				Console.WriteLine(e.StackTrace);
			}
		}

        /// <summary>
        ///* mod scheduler event
        /// </summary>
        /// <param name="schedule"> the scheduler event </param>
        protected internal virtual void handleSchedulerEvents(nSchedulerRequest schedule)
		{
			// Reads the request's scheduler string while holding the namespace lock; both command
			// branches read it the same way, and a failure prints its stack trace.
			try
			{
                lock (myRealm.myNamespaceLock)
                {
                    string schedConfig;
                    if (schedule.getCommand() == nSchedulerRequest.sAdd)
                    {
                        schedConfig = schedule.getScheduler();
                    }
                    else
                    {
                        schedConfig = schedule.getScheduler();
                    }
                }

			}
			catch (Exception e)
			{
				Console.WriteLine(e.StackTrace);
			}
		}

        /// <summary>
        /// Remove a channel from the realm
        /// </summary>
        /// <param name="del"> the delete channel event</param>
		protected internal virtual void delChannel(nDeleteChannel del)
		{
			// Under the namespace lock, finds the channel by the unique id in the event's
			// attributes. A found channel is removed from the index, detached from its parent and
			// unregistered as a close listener. The namespace monitor is pulsed whether or not it
			// was found.
			try
			{
                lock (myRealm.myNamespaceLock)
                {
                    bool found = false;
                    nPkgLeafNodeIndex index = null;
                    nLeafNode node = null;
                    nContainer parent = null;
                    index = (nPkgLeafNodeIndex)myRealm.myLeafNodeIndex.find(del.getChannelAttributes().getUniqueId());
                    if (index != null)
                    {
                        found = true;
                    }

                    if (found)
                    {
                        node = index.myNode;
                        parent = (nContainer)node.getParent();
                        try
                        {
                            // The index entry goes first. If detaching from the parent throws, the
                            // node is already gone from the index, the close-listener removal is
                            // skipped and the exception is discarded.
                            myRealm.myLeafNodeIndex.Remove(del.getChannelAttributes().getUniqueId());
                            parent.delNode(node);
                            myRealm.delCloseListener(node);
                        }
                        catch (Exception)
                        {
                        }


                    }
                    System.Threading.Monitor.PulseAll(myRealm.myNamespaceLock);
                }
			}
			catch (Exception e)
			{
				Console.WriteLine(e.StackTrace);
			}
		}
        

        /// <summary>
        ///* process a new channel being added to the realm
        /// </summary>
        /// <param name="make"> the make channel event </param>
        protected internal virtual void addChannel(nMakeChannel make)        
        {
			// Adds nodes only when the realm has no node with the channel's name yet. It asks the
			// session for channel stats under that name and builds a node for each result whose
			// name matches exactly. The namespace monitor is pulsed afterwards, and exceptions are
			// discarded.
			try
			{
                lock (myRealm.myNamespaceLock)
                {

                    if (myRealm.findNode(make.getChannelAttributes().getName(), false) == null)
                    {
                        ArrayList names = myRealm.mySession.getChannelStats(make.getChannelAttributes().getName());
                        nSecureChannel secChan;

                        for (int i = 0; i < names.Count; i++)
                        {
                            secChan = (nSecureChannel)names[i];
                            if (!secChan.Name.Equals(make.getChannelAttributes().getName()))
                            {
                                continue;
                            }

                            // The skip test looks up the event's unique id, while the new index
                            // entry is keyed by the unique id from the fetched channel.
                            if (myRealm.myLeafNodeIndex.find(make.getChannelAttributes().getUniqueId()) != null)
                            {
                                continue;
                            }

                            // parseName builds the node for the channel's path in this realm and
                            // returns the leaf, which is then indexed.
                            nLeafNode node = (nLeafNode)myRealm.parseName(secChan.Name, secChan);

                            myRealm.myLeafNodeIndex.Add(secChan.getAttributes().getUniqueId(), new nPkgLeafNodeIndex(secChan.getAttributes().getUniqueId(), node));



                        }
                        
                    }
                    System.Threading.Monitor.PulseAll(myRealm.myNamespaceLock);
                }
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Modify a channel type objects basic properties
        /// </summary>
        /// <param name="mod">modify event</param>
		protected internal virtual void modChannel(nChangeAttributes mod)
		{
			// Rebuilds a channel's node after its attributes change, but only when a node with the
			// new name exists. For each exact-name stats result, the old node found by the event's
			// channel id is removed from the index and its parent. A fresh node is then built and
			// indexed under the fetched channel's unique id.
			try
			{
                lock (myRealm.myNamespaceLock)
                {
                    if (myRealm.findNode(mod.getNewAttributes().getName(), false) != null)
                    {
                        ArrayList names = myRealm.mySession.getChannelStats(mod.getNewAttributes().getName());
                        nSecureChannel secChan;

                        for (int i = 0; i < names.Count; i++)
                        {
                            secChan = (nSecureChannel)names[i];
                            if (!secChan.Name.Equals(mod.getNewAttributes().getName()))
                            {
                                continue;
                            }

                            nPkgLeafNodeIndex index = (nPkgLeafNodeIndex)myRealm.myLeafNodeIndex.find(mod.getChannelAttributesId());
                            bool found = false;

                            if (index != null)
                            {
                                found = true;
                            }

                            // When the old id is not indexed, nothing is rebuilt for that result.
                            if (found)
                            {
                                nLeafNode node = index.myNode;
                                nContainer parent = (nContainer)node.getParent();
                                try
                                {
                                    myRealm.myLeafNodeIndex.Remove(mod.getChannelAttributesId());
                                    parent.delNode(node);
                                }
                                catch (Exception)
                                {
                                }

                                // The rebuild runs even when removing the old node threw, because
                                // that exception is caught and discarded above.
                                nLeafNode n = (nLeafNode)myRealm.parseName(secChan.Name, secChan);

                                myRealm.myLeafNodeIndex.Add(secChan.getAttributes().getUniqueId(), new nPkgLeafNodeIndex(secChan.getAttributes().getUniqueId(), n));
                            }
                        }
                        
                    }
                }
			}
			catch (Exception)
			{
			}
		}
        /// <summary>
        /// Handle a zone change event
        /// </summary>
        /// <param name="zoneEvent"> the event to process</param>
		protected internal virtual void handleZoneEvent(nZoneEvent zoneEvent)
		{

			// SET and REPLACE both call setZone, and REMOVE calls removeZone, each with a new
			// nZone built from the event's name and identifier. Exceptions are not caught here and
			// reach the catch in adminEvent.
			int type = zoneEvent.getCommand();
			switch (type)
			{
				case nZoneEvent.ZONE_SET:
				case nZoneEvent.ZONE_REPLACE:
					myRealm.getZoneManager().setZone(new nZone(zoneEvent.getZoneName(), zoneEvent.getUniqueIdentifier()));
					break;
				case nZoneEvent.ZONE_REMOVE:
					myRealm.getZoneManager().removeZone(new nZone(zoneEvent.getZoneName(), zoneEvent.getUniqueIdentifier()));
					break;
				default:
					// Unknown zone commands are logged only when DEBUG logging is enabled.
					if (fLogger.canLog(fLog.DEBUG))
					{
						fLogger.log.report(fLog.DEBUG, "Received an unknown ID for zone event: " + type);
					}
					break;
			}
		}

		/// <summary>
		/// ADD, REPLACE and GET all pass the event's entries to the manager's update, and DELETE
		/// passes them to del. The event's enumerator is cast to the generic entry enumerator, and
		/// a failed cast reaches the catch in adminEvent. Unknown commands are logged only when
		/// DEBUG logging is enabled.
		/// </summary>
		protected internal virtual void handleRemoteInterestEvent(nRemoteInterestEvent remoteInterestEvent)
		{

			int type = remoteInterestEvent.getCommand();
			switch (type)
			{
				case nRemoteInterestEvent.ADD:
				case nRemoteInterestEvent.REPLACE:
					myRealm.getRemoteInterestManager().update((System.Collections.Generic.IEnumerator<nRemoteInterestEntry>)remoteInterestEvent.GetEnumerator());
					break;
				case nRemoteInterestEvent.DELETE:
					myRealm.getRemoteInterestManager().del((System.Collections.Generic.IEnumerator<nRemoteInterestEntry>)remoteInterestEvent.GetEnumerator());
					break;
				case nRemoteInterestEvent.GET:
					myRealm.getRemoteInterestManager().update((System.Collections.Generic.IEnumerator<nRemoteInterestEntry>)remoteInterestEvent.GetEnumerator());
					break;
				default:
					if (fLogger.canLog(fLog.DEBUG))
					{
						fLogger.log.report(fLog.DEBUG, "Received an unknown ID for remote interest event: " + type);
					}
					break;
			}
		}
        #endregion
    }

}
