using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Linq;
using System.Threading;
using System.Runtime.CompilerServices;

using com.lanritro.nirvana.client;

using com.lanritro.foundation.collections;
using com.lanritro.foundation.drivers;
using com.lanritro.foundation.fConstants;
using com.lanritro.foundation.fExceptions;

using com.lanritro.nirvana.nirvanaLogger;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nAdmin.connectionDiscovery;

namespace com.lanritro.nirvana.nAdminAPI {

public sealed class nClusterNode : nContainer, nPkgCloseListener {
    //* Class fields */
    private static fSortedList<string, object> myClusters = new fSortedList<string, object>();

    //* Instance fields */
    private ArrayList myListeners = new ArrayList();
    private ArrayList myClusterConnectionListeners = new ArrayList();
    private ArrayList myStatus = new ArrayList();

    private ConnectionListener myConListener;
    private nRealmNode myMaster;
    private nLogListener myLogListener;

    internal fSortedList<string, object> mySites = new fSortedList<string, object>();
    //* Public methods */

    public override void closed(nRealmNode node) {
        if (node.Equals(myMaster)) {
            myMaster = null;
        }
    }

    /**
     * Return a list of known clusters for all realms
     *
     * @return An ordered array of nClusterNode objects that the realm are a part of
     */
    public static ArrayList getKnownClusters() {
        ArrayList tmp = new ArrayList();

        for (int i=0;i<myClusters.Count;i++) {
            tmp.Add(((nPkgClusterIndex)myClusters.ElementAt(i).Value).myNode);
        }
        return tmp;
    }

    /**
     * Locates the named node.
     *
     * @return nClusterNode
     */
    public static nClusterNode find(String clusterName) {
        nPkgClusterIndex idx = (nPkgClusterIndex)myClusters.find(clusterName);
        if (idx != null) {
            return idx.myNode;
        }
        return null;
    }

    /**
     * create a cluster of realms, clusters can not inherit from other clusters
     * @param clusterName
     * @param realms
     * @return
     * @throws nNameSpaceConflictException
     * @throws nRealmUnreachableException
     * @throws nSecurityException
     * @throws nSessionNotConnectedException
     * @throws nRealmNotFoundException
     * @throws nRequestTimedOutException
     * @throws nSessionPausedException
     * @throws nIllegalArgumentException
     * @throws nUnexpectedResponseException
     */
    public static nClusterNode create(String clusterName, nClusterMemberConfiguration[] realms) {
        return create(clusterName, realms, false);
    }

    /**
     * create a cluster of realms, clusters can not inherit from other clusters
     * @param clusterName
     * @param realms
     * @return
     * @throws nNameSpaceConflictException
     * @throws nRealmUnreachableException
     * @throws nSecurityException
     * @throws nSessionNotConnectedException
     * @throws nRealmNotFoundException
     * @throws nRequestTimedOutException
     * @throws nSessionPausedException
     * @throws nIllegalArgumentException
     * @throws nUnexpectedResponseException

     */
    public static nClusterNode create(String clusterName, nClusterMemberConfiguration[] realms,bool convertLocal) {
        return create(clusterName,realms,convertLocal,null);
    }

    /**
     * create a cluster of realms, clusters can not inherit from other clusters
     * @param clusterName
     * @param realms
     * @return
     * @throws nNameSpaceConflictException
     * @throws nRealmUnreachableException
     * @throws nSecurityException
     * @throws nSessionNotConnectedException
     * @throws nRealmNotFoundException
     * @throws nRequestTimedOutException
     * @throws nSessionPausedException
     * @throws nIllegalArgumentException
     * @throws nUnexpectedResponseException
     */
    public static nClusterNode create(String clusterName, nClusterMemberConfiguration[] realms,bool convertLocal, nClusterConversionStatus callback) {
        // Minimum sanity check first
        if (realms.Length < 1) {
            throw new nIllegalArgumentException("A cluster can only be formed with more than one realm");
        }

        // Step 1 make sure each realm is connected
        for (int i = 0; i < realms.Length; i++) {
            // Each realm gets about 10 one-second polls to become connected; the 11th failed check
            // raises the error.
            int count = 0;
            while (!realms[i].getNode().isConnected()) {
                try {
                    Thread.Sleep(1000);
                } catch(Exception){}
                count++;
                if (count > 10) {
                    throw new nSessionNotConnectedException("Unable to establish a connection to " + realms[i].getNode().Name);
                }
            }
            // Duplicate names are rejected even when the two configurations refer to different
            // node objects, because only names are compared.
            for (int j = 0; j < realms.Length; j++) {
                if (i != j && realms[i].getNode().Name.Equals(realms[j].getNode().Name)) {
                    throw new nIllegalArgumentException("Can not add the same realm more than once to a cluster : " + realms[i].getNode().Name);
                }
            }
        }

        // Step 2 make sure none are already in a cluster or cluster candidate
        ArrayList err = new ArrayList();
        for (int i = 0; i < realms.Length; i++) {
            if (realms[i].getNode().getCluster() != null) {
                // The cluster name comparison ignores case, so realms already in "Alpha" block
                // creating "alpha" with the second message.
                if (!realms[i].getNode().getCluster().Name.ToLower().Equals(clusterName.ToLower())) {
                    throw new nIllegalArgumentException("Cluster Already defined as "+realms[i].getNode().getCluster().Name+ " not "+clusterName);
                } else {
                    throw new nIllegalArgumentException("Cluster Already defined as "+clusterName+", can not create a cluster on an existing cluster");
                }
            }
            if (!realms[i].getNode().isAuthorised()) {
                err.Add(realms[i]);
            }
        }
        if (err.Count != 0) {
            String str = "";
            for (int i = 0; i < err.Count; i++) {
                nRealmNode n = ((nClusterMemberConfiguration)err[i]).getNode();
                str = str + n.Name+ " ";
            }
            throw new nSecurityException("unauthorised for admin functions on the following realms : "+str);
        }
        // Step 3 check if any of the existing cluster semi candidates
        for (int i = 0; i < realms.Length; i++) {
            if (realms[i].getNode().getCluster() != null) {
                if (realms[i].getNode().getCluster().Name.ToLower().Equals(clusterName.ToLower())) {
                    err.Add(realms[i]);
                }
            }
        }
        if (err.Count == realms.Length) {
            throw new nSecurityException("All realms are already part of the cluster");
        }
        // Step 4 ensure all realm have near realm interface
        // Check all realms for near realm interfaces
        for (int i = 0; i < realms.Length; i++) {
            nRealmNode realmNode = realms[i].getNode();
            nInterfaceManager im = realmNode.getInterfaceManager();
            ArrayList arr = im.getInterfaces();
            bool isOk = false;
            for (int j = 0; j < arr.Count; j++) {
                nInterfaceStatus stat = (nInterfaceStatus)arr[j];
                if (stat.getInterface().isInterRealmAllow()) {
                    isOk = true;
                }
            }
            if (!isOk) {
                err.Add(realms[i]);
            }
        }

        if (err.Count != 0) {
            String str = "";
            for (int i = 0; i < err.Count; i++) {
                if (err[i] is nClusterMemberConfiguration) {
                    nClusterMemberConfiguration n = (nClusterMemberConfiguration)err[i];
                    str += n.getNode().Name;
                } else {
                    nRealmNode n = (nRealmNode)err[i];
                    str = str + n.Name+ " ";
                }
            }
            throw new nIllegalArgumentException("The following realms have no inter realm enabled interfaces : "+str);
        }

        // Check to see if there any stores on any of the realms
        nClusterMemberConfiguration master = null;
        // With convertLocal, at most one realm may already have channels; that realm is recorded
        // as master so its stores seed the cluster.
        if (convertLocal) {
            ArrayList realmsWithStores = new ArrayList();
            for (int i = 0; i < realms.Length; i++) {
                nChannelAttributes []attrs = realms[i].getNode().getSession().getChannels();
                // First check for channels
                if (attrs.Length >0) {
                    realmsWithStores.Add(realms[i]);
                    master = realms[i];
                }
            }
            if (realmsWithStores.Count > 1) {
                String realmList = "";
                for (int i = 0; i < realmsWithStores.Count; i++) {
                    nClusterMemberConfiguration config = (nClusterMemberConfiguration)realmsWithStores[i];
                    realmList = realmList + "Realm "+config.getNode().Name+ " already has stores configured, can not be used\n";
                }
                throw new nIllegalArgumentException("More than one realm has local stores present, can not migrate into a cluster : "+realmList);
            }
        }
        try {
            for (int realm = 0; realm < realms.Length; realm++) {
                nRealm r = realms[realm].getNode().getRealm();
                com.lanritro.nirvana.nbase.nSecureRealm sr = realms[realm].getNode().mySession.getRealmStats(r.getName());
                List<fConnectionDetails>cd = sr.getConnections();
                String []prots = new String[cd.Count];
                // First pass add inter realm allowed connections
                int count = 0;
                for (int i = 0; i < cd.Count;i++) {
                    fConnectionDetails fd = cd[i];
                    if (fd.getAllowForInterRealm()) {
                        prots[count] = fd.ToString()+"?inter=true";
                        count++;
                    }
                }
                // Second pass add non inter realm connections
                for (int i = 0; i < cd.Count;i++) {
                    fConnectionDetails fd = cd[i];
                    if (!fd.getAllowForInterRealm()) {
                        prots[count] = fd.ToString();
                        count++;
                    }
                }
                nRealm rname = new nRealm(r.getName(),prots);

                // Every realm is told about every other realm, giving each member a path to all
                // peers before the cluster itself is created; an existing binding is acceptable.
                for (int i = 0; i < realms.Length; i++) {
                    if (i != realm) {
                        try {
                            realms[i].getNode().mySession.addRealm(rname,realms[realm].getNode().mySession);
                        } catch(nRealmAlreadyBoundException){
                            // Can ignore this error if exists
                        }
                    }
                }
            }
        } catch (nBaseClientException nbce) {
            throw new nUnexpectedResponseException(nbce.Message);
        }

        // Candidates that can be master are placed first, keeping their input order, followed by
        // the rest, so sorted[0] is the first master-capable realm when one exists.
        nClusterMemberConfiguration[] sorted = new nClusterMemberConfiguration[realms.Length];
        int x = 0;
        for (int i = 0; i < realms.Length; i++) {
            if (realms[i].canBeMaster()) {
                sorted[x] = realms[i];
                x++;
            }
        }
        for (int i = 0; i < realms.Length; i++) {
            if (!realms[i].canBeMaster()) {
                sorted[x] = realms[i];
                x++;
            }
        }
        // When local stores are being converted, the single realm that holds channels must become
        // sorted[0], since that realm creates the cluster; it is swapped with whatever occupied
        // the first slot so no member is lost or duplicated.
        if (master != null) {
            if (sorted[0] != master) {
                nClusterMemberConfiguration t = sorted[0];
                sorted[0] = master;
                for (int i = 1; i < sorted.Length; i++) {
                    if (sorted[i] == master) {
                        sorted[i] = t;
                        break;
                    }
                }
            }
        }

        //   create the server cluster object
        //   Step 4 assign each realm to a new cluster
        nClusterNode node;
        // Creation holds the static registry lock so two creations in this process cannot register
        // clusters at the same time.
        lock (myClusters) {
            node = new nClusterNode();
            node.myName = clusterName;

            try {
                myClusters.Add(node.myName, new nPkgClusterIndex(node));
            } catch (Exception){}

            try {
                // sorted[0] creates the cluster and every other member is then added through
                // sorted[0]'s session and told to join with sorted[0] as the reference realm, so
                // this first realm must be handled before the loop.
                if (sorted[0].getNode().getCluster() == null) {
                    ((nAdminSession)sorted[0].getNode().getSession()).createCluster(clusterName,convertLocal,callback);
                    try {
                        sorted[0].getNode().setCluster(node);
                        node.addNode(sorted[0].getNode());
                        sorted[0].getNode().myClusterCfg = sorted[0];
                    } catch(nBaseAdminException){}
                }
                // Each member is first registered on sorted[0] and only then asked to join, and
                // the local cluster state is updated only after both remote calls succeed.
                for (int i = 1; i < sorted.Length;i++) {
                    ((nAdminSession)sorted[0].getNode().getSession()).addToCluster(sorted[i].getNode().getRealm(),sorted[i].canBeMaster());
                    ((nAdminSession)sorted[i].getNode().getSession()).joinCluster(clusterName,sorted[0].getNode().getRealm(),sorted[i].canBeMaster());
                    sorted[i].getNode().setCluster(node);
                    node.addNode(sorted[i].getNode());
                    sorted[i].getNode().myClusterCfg = sorted[i];
                }
            } catch(Exception e) {
                // Cleanup if an exception occurs, this isnt the correct way but will cleanup what we have fiddled with
                try {
                    // First remove already added copies of one another
                    for (int i = 1; i < sorted.Length; i++) {
                        ((nAdminSession)sorted[i].getNode().getSession()).deleteCluster(null,true);
                        sorted[i].getNode().setCluster(null);
                    }
                    myClusters.Remove(node.Name);
                } catch(nBaseClientException){}
                // Known client exception types are rethrown unchanged so callers see the original
                // failure; anything else is reported as an illegal argument.
                if (e is nSessionNotConnectedException) {
                    throw (nSessionNotConnectedException)e;
                }
                if (e is nSecurityException) {
                    throw (nSecurityException)e;
                }
                if (e is nRequestTimedOutException) {
                    throw (nRequestTimedOutException)e;
                }
                if (e is nIllegalArgumentException) {
                    throw (nIllegalArgumentException)e;
                }
                if (e is nSessionPausedException) {
                    throw (nSessionPausedException)e;
                }
                if (e is nUnexpectedResponseException) {
                    throw (nUnexpectedResponseException)e;
                }
                if (e is nRealmUnreachableException) {
                    throw (nRealmUnreachableException)e;
                }
                if (e is nNameSpaceConflictException) {
                    throw (nNameSpaceConflictException)e;
                }
                if (e is nRealmNotFoundException) {
                    throw (nRealmNotFoundException)e;
                }
                throw new nIllegalArgumentException("Unable to construct session");
            }
        }
        // The result comes from the static registry, so if the Add above failed because the name
        // was already registered, the existing registered node is returned, not the one built
        // here.
        return find(clusterName);
    }

    /**
     * Returns the cluster of the specified realm, using a new session to that realm. Note that this method always
     * creates a new session to the realm and that to avoid invoking lots of new sessions it is best to check that an
     * existing session is not already available.
     * @param rname the name of the realm to connect to
     * @return the cluster the given realm belongs to
     * @throws nSecurityException error if name server does not exist
     * @throws nIllegalArgumentException error if invalid realm name
     * @see com.lanritro.nirvana.nAdmin.nRealmNode#getSession()
     */
    public static nClusterNode getInstance(String rname) {
        return getInstance(new nSessionAttributes(rname));
    }

    /**
     * Returns the cluster of the specified realm, using a new session for the specified user. This session will
     * connect using the specified authentication process to the realm and perform any security checks neccessary
     * for that realm.
     * The username will be passed to the name server to enable name server side auth if the name server requires
     * it. If a client realm (ie. not the name server) is being passed in the nUsernamePassword object it will assume
     * the username has been authenticated already by the name server and will use that client realms auth as the name
     * server auth.
     *
     * @param attr client attributes for this session
     * @param username in the format username:password
     * @return the cluster the given realm belongs to
     * @throws nBaseClientException if unable to connect to the name server or the userdetails are incorrect
     * @throws nIllegalArgumentException error if invalid realm name
     * @throws nSessionNotConnectedException the session is not connected to the name server
     * @throws nSecurityException the name server is not responding or if the username and passwords are incorrect for the target realm
     * @see com.lanritro.nirvana.nAdmin.nRealmNode#getSession()
     */
    public static nClusterNode getInstance(nSessionAttributes attr, String username) {
        nRealmNode n = new nRealmNode(attr,username,null);
        return n.getCluster();
    }
    /**
     * Returns the cluster of the specified realm node, using a new session. Note that this method
     * always creates a new session to the realm node and that to avoid invoking lots of
     * new sessions it is best to check that an existing session is not already available.
     * @param attr client attributes for this session
     * @return the cluster the given realm belongs to
     * @throws nIllegalArgumentException if invalid parameters
     * @throws nBaseClientException base exception for all client errors
     * @see com.lanritro.nirvana.nAdmin.nRealmNode#getSession(String)
     */
    public static nClusterNode getInstance(nSessionAttributes attr) {
        nRealmNode n = new nRealmNode(attr);
        return n.getCluster();
    }

    /**
     * Drops all connections to all members of the cluster
     * It will not disconnect the session in this node to its the realm
     */
    public void close() {
        // The members are copied before closing because closing sessions may change the node
        // collection during the walk.
        object []arr = myNodes.Values.ToArray();
        closeRemoteSessions(arr);
        myNodes.Clear();
        myStatus.Clear();
        myClusters.Remove(Name);
        myMaster = null;
        // myStatus is set to null after close, so findStatus guards against null, while other
        // status users do not.
        myStatus = null;
        // Closing clears the shared static realm caches, which affects every cluster in the
        // process, not just this one.
        nRealmNode.myRealmLists.Clear();
        nRealmNode.myRealmString.Clear();
        lock(this) {
            Monitor.PulseAll(this);
        }
    }

    /**
     * Adds a node to this cluster.
     * Will enable the cluster to failover to this node if required
     * @param node
     */
    public void addMember(nClusterMemberConfiguration node) {
        if (!node.getNode().isConnected() || !node.getNode().isAuthorised()) {
            throw new nSecurityException("Unable to connect to remote realm to add to existing cluster");
        }
        // The add request goes through the known master; for a one-member cluster whose master is
        // not yet known the sole member is used instead.
        nRealmNode db = myMaster;
        if (myMaster == null && getSize() == 1) {
            db = (nRealmNode)myNodes.Values[0];
        }

        // With no master, or a disconnected one, nothing happens and no error is raised.
        if (db != null && db.isConnected()) {
            nRealm orig = node.getNode().getRealm();
            // Each existing member and the new realm are bound to one another in both directions,
            // so routes exist before the join request is sent; already bound pairs are skipped
            // quietly.
            for (int i = 0; i < myNodes.Count; i++) {
                nRealm realm = new nRealm(orig.getName(),orig.getProtocols());
                nRealmNode subNode = (nRealmNode)myNodes.Values[i];
                if (!subNode.Name.Equals(realm.getName())) {
                    try {
                        subNode.mySession.addRealm(realm,node.getNode().mySession);
                    } catch (nRealmAlreadyBoundException){}
                    // now add each existing master to the new node
                    try {
                        node.getNode().mySession.addRealm(subNode.getRealm(),subNode.mySession);
                    } catch (nRealmAlreadyBoundException){}
                }
            }
            ((nAdminSession)db.getSession()).addToCluster(node.getNode().getRealm(),node.canBeMaster());
            ((nAdminSession)node.getNode().getSession()).joinCluster(Name,db.getRealm(),node.canBeMaster());
        }
    }

    public bool hasMember(nRealmNode node) {
        if (!node.isConnected() || !node.isAuthorised()) {
            throw new nSecurityException("Unable to connect to remote realm to add to existing cluster");
        }
        if (myNodes.IndexOfKey(node.Name)==-1) {
            return false;
        }
        return true;
    }
    public bool hasMember(String realm) {
        if (myNodes.find(realm)==null) {
            return false;
        }
        return true;
    }
    public bool canBeMaster(nRealmNode node) {
        if (!node.isConnected() || !node.isAuthorised()) {
            throw new nSecurityException("Unable to connect to remote realm to add to existing cluster");
        }
        if (myNodes.IndexOfKey(node.Name)==-1) {
            return false;
        }
        return (node.myClusterCfg!=null) && (node.myClusterCfg.canBeMaster());
    }
    /**
     * Removes a node frpm the cluster forever.
     * The node should leave the cluster before being deleted from the cluster.
     * Messages sent to/from this realm should stay on the current node until they are complete
     * The node will be aware of no connections to the cluster and the connections
     * should be disabled
     *
     * @param node
     */
    public void deleteMember(nRealmNode node) {
         deleteMember(node,false);
    }

    /**
     * Updates the current cluster to the new configuration supplied
     * @param config
     */
    public void modifyMember(nClusterMemberConfiguration config) {
        nRealmNode db = config.getNode();
        if (db.myClusterCfg == null) {
            addMember(config);
            return;
        }
        nClusterMemberConfiguration config2 = db.myClusterCfg;
        // Only a change of the master-capable flag triggers the remove-and-re-add sequence; other
        // differences in the configuration are not applied here.
        if (config2.canBeMaster() != config.canBeMaster()) {
            // The store is deleted when re-adding, so the member rejoins as master or non-master
            // with no store carried over.
            deleteMember(db,true);
            addMember(config);
        }
    }


    /**
     * Removes a node frpm the cluster forever.
     * The node should leave the cluster before being deleted from the cluster.
     * Messages sent to/from this realm should stay on the current node until they are complete
     * The node will be aware of no connections to the cluster and the connections
     * should be disabled
     *
     * @param node node to remove from cluster
     * @param deleteStore set to true to delete any stores (should ONLY be used if store is intransient)
     */
    public void deleteMember(nRealmNode node,bool deleteStore) {
        // Check all nodes are connected first, then try remove, that way dont need to recover
        IEnumerator i = getNodes();
        bool isClusterMember = false;
        while (i.MoveNext()) {
            nRealmNode n = (nRealmNode)i.Current;
            if (!n.isConnected() || !n.isAuthorised()) {
                throw new nBaseClientException("Not all realms are reachable. Unable to remove realm from cluster");
            }
            if (node.Name.Equals(n.Name)) {
                isClusterMember = true;
            }
        }
        if (!isClusterMember) {
            throw new nBaseClientException("Realm is not part of the cluster");
        }
        // The leaving realm drops its cluster definition first, then the remaining reachable
        // members drop their record of that realm.
        i = getNodes();
        while (i.MoveNext()) {
            nRealmNode n = (nRealmNode)i.Current;
            if (node.Name.Equals(n.Name)) {
                n.mySession.deleteCluster(Name,deleteStore);
            }
        }
        i = getNodes();
        while (i.MoveNext()) {
            nRealmNode n = (nRealmNode)i.Current;
            if (!node.Name.Equals(n.Name) && n.isConnected() && n.isAuthorised()) {
                n.mySession.deleteCluster(node.Name,Name,deleteStore);
            }
        }
    }

    /**
     * Destroy this cluster leaving all realms as single entities in their own right.
     * The cluster should not cease to be used and an new cluster should be created before being used again
     *
     */
    public void destroy() {
        destroy(false);
    }
    /**
     * Destroy this cluster leaving all realms as single entities in their own right.
     * The cluster should not cease to be used and an new cluster should be created before being used again
     * @param deleteStore set to true to delete any stores (should ONLY be used if store is intransient)
     */
    public void destroy(bool deleteStore) {
        IEnumerator i = getNodes();
        bool ok = true;
        String error = "";
        while (i.MoveNext()) {
            nRealmNode n = (nRealmNode)i.Current;

            if (!n.isConnected()) {
                error = error + "Not connected to "+n.Name+"\n";
                ok = false;
            }
            if (!n.isAuthorised()) {
                error = error +"Not authorised on node "+n.Name+"\n";
                ok = false;
            }
        }
        // ok Validate all nodel before deleting, tho this doesnt gurantee someone else
        // hasnt done something in the cluster
        if (ok) {
            i = getNodes();
            while (i.MoveNext()) {
                nRealmNode n = (nRealmNode)i.Current;
                if (n.isConnected() && n.isAuthorised()) {
                    try {
                        n.mySession.deleteCluster(Name,deleteStore);
                    } catch (nBaseClientException e) {
                        // A security error saying the cluster is not active on a realm is
                        // tolerated, so destroying a partly removed cluster can still finish.
                        if (!(e is nSecurityException) || e.Message.IndexOf("Is not active on this realm")==-1) {
                            throw e;
                        }
                    }
                }
            }
        } else {
            throw new nSecurityException(error);
        }
        // Local state is cleared only after every remote deletion succeeded or was tolerated;
        // waiters on getMaster are woken so they stop waiting.
        myClusters.Remove(Name);
        try {
            setChanged();
            notifyObservers();
        } catch (Exception e) {
            Console.WriteLine(e.StackTrace);
        }
        myListeners.Clear();
        myLogListener = null;
        myMaster = null;
        myNodes.Clear();
        lock(this) {
            Monitor.PulseAll(this);
        }
    }

    /**
     * Gets the current master node of this cluster.
     * This queries all nodes and builds the current consensus
     * @return
     */
    public nRealmNode getMaster() {
        if (myMaster != null) {
            if (myMaster.isConnected()) {
                return myMaster;
            }
            // This tally runs only when a cached master exists but has lost its connection; with
            // no cached master the method returns null without polling the status entries.
            String master = null;
            int size = myNodes.Count;
            fSortedList<String, int> masters = new fSortedList<String, int>();
            for (int i = 0; i < myStatus.Count; i++) {
                nClusterStatus status = (nClusterStatus)myStatus[i];
                if (status.getElectedMaster() != null) {
                    if (masters.ContainsKey(status.getElectedMaster())) {
                        masters[status.getElectedMaster()]++;
                    } else {
                        masters.Add(status.getElectedMaster(), 1);
                    }
                }
            }
            int cnt = 0;
            // The scan keeps the first entry with the strictly highest count, so on a tie the
            // master whose name sorts first in the sorted list wins the vote.
            for (int i = 0; i < masters.Count; i++) {
                KeyValuePair<string,int> k = masters.ElementAt(i);
                if (k.Value > cnt) {
                    cnt = masters.ElementAt(i).Value;
                    master = masters.ElementAt(i).Key;
                }
            }
            // Majority rule: the most-voted elected master is accepted only when its vote count
            // exceeds half the member count, so with 5 members it needs at least 3 votes and with
            // 4 members also at least 3, since integer division gives 4/2 = 2 and the test is
            // strict.
            if (cnt > (size/2)) {
                nRealmNode newMaster = (nRealmNode)nRealmNode.myRealmLists.find(master);
                if (newMaster != null) {
                    this.myMaster = newMaster;
                    lock(this) {
                        Monitor.PulseAll(this);
                    }
                }
            }
        }
        return myMaster;
    }

    /**
     * Gets the current master node of this cluster.
     * This queries all nodes and builds the current consensus.
     * If this method is asked it will wait until it sees a master ns node or the timeout 
     * is reached.
     * @param timeout a time in millis to wait before throwing an error if no master found
     * @return
     */
    public nRealmNode getMaster(long timeout) {
        // Waits at most once on this object's monitor; setMaster, updateClusterState, getMaster
        // and the request constructor all pulse it when the master changes, so a wake-up normally
        // means a master was set or cleared.
        lock (this) {
            if (myMaster == null) {
                try {
                    // The timeout is cast to int milliseconds, so any value above int.MaxValue is
                    // truncated by the cast.
                    Monitor.Wait(this,(int)timeout);
                }catch(Exception){}
            }
            // A pulse that clears the master, or an expired timeout, both end up here and raise
            // the error.
            if (myMaster == null) {
                throw new Exception ("Unable to connect to master node");
            }
            return myMaster;
        }
    }

    /**
     * Return an item list of sites in the cluster
     * @return
     */
    public IEnumerator getSites() {
        return mySites.Values.GetEnumerator();
    }

    /**
     * Return the number of sites in the cluster
     * @return
     */
    public int getNoOfSites() {
        return mySites.Count;
    }

        /**
         * Creates a new site within the context of the cluster
         * A site name must be unque within a cluster scope
         * @param name
         * @param initialRealm
         * @return new nClusterSite
         */
        public nClusterSite createSite(String name,String initialRealm) {
        // Site names must be unique within this cluster; the new site is kept and created with its
        // first member at once.
        if (mySites.find(name) != null) {
            throw new Exception("Site alread known");
        }
        nClusterSite site = new nClusterSite(name,this);
        mySites.Add(name,site);
        site.addMember(initialRealm);
        return site;
    }
    /**
     * Deletes a site from the context of the cluster
     * The site should be empty before calling
     * @param site cluster site to delete
     */
    public void deleteSite(nClusterSite site){
        if (mySites.find(site.Name) == null) {
            throw new Exception("Site not known");
        }
        // Members are removed through the site before the entry is dropped from the map, so member
        // removal is carried out for every realm in the site. Both walks go over copies: delMember
        // takes the member out of the site, and the emptied site out of the map.
        IEnumerator i = mySites.Values.ToArray().GetEnumerator();
        while (i.MoveNext()) {
            if (i.Current.Equals(site)) {
                IEnumerator j = new ArrayList(site.myNodes).GetEnumerator();
                while (j.MoveNext()) {
                    site.delMember((string)j.Current);
                }
                mySites.Remove(site.Name);
            }
        }
    }
    /**
     * Sends a cluster site request (cloned) out to all nodes in the cluster.
     * This is used as a way to get the names of the sites and which nodes are within them
     * in the XML-RPC.
     * @param cr
     */
    internal void sendSiteUpdates(nClusterRequest cr) {
        // Site updates are sent without waiting for replies, and disconnected members are skipped,
        // so they miss the update.
        cr.setSynchronous(false);
        for (int i = 0; i < myNodes.Count; i++) {
            nRealmNode n = (nRealmNode)myNodes.Values[i];
            if (n.isConnected()) {
                n.mySession.sendClusterRequest(cr);
            }
        }
    }

    /**
     * has this cluster resolved a quorum
     * @return
     */
    public bool hasquorum() {
        // Quorum here means a master is known, using the same majority rule as getMaster.
        return getMaster()!=null;
    }

    /**
     * Allows an implementation of nClusterConnectionListener to be registered against this
     * Cluster. This will be called if the client's connection notices a connection dropping or joining.
     * <p>This will fire an event per new connection entry made through a name server</p>
     */
    public void addConnectionListener(nClusterConnectionListener listener) {
        // One shared connection listener forwards events to every registered cluster connection
        // listener, so it is created once and attached to each current member.
        if (myConListener == null) {
            myConListener = new ConnectionListener(this);
        }
        this.myClusterConnectionListeners.Add(listener);
        for (int i = 0; i < myNodes.Count;i++) {
            nRealmNode node = (nRealmNode)myNodes.Values[i];
            node.addConnectionListener(myConListener);
        }
    }
    /**
     * Allows an implementation of nConnectionListener to be registered against this
     * Cluster. This will be called if the client's connection notices a connection dropping or joining.
     * <p>This will fire once per client that leave the name server. This will fire if the session connection
     * on which the connection was made goes between connected / disconnected. This can happen even if there is another
     * connection present so it is always a good idea to check if a session is connected before taking action when
     * new connections are reported here.</p>
     * @see nSession#isConnected()
     */
    public void addConnectionListenerToAllLeafNodes(nConnectionListener listener) {
        for (int i = 0; i < myNodes.Count;i++) {
            nRealmNode node = (nRealmNode)myNodes.Values[i];
            node.addConnectionListenerToAllLeafNodes(listener);
        }
    }


    /**
     * Remove the node connection listener for this object
     */
    public void delConnectionListener(nClusterConnectionListener listener) {
        this.myClusterConnectionListeners.Remove(listener);
    }
    /**
     * Adds an nClusterEventListener implementation to get callback when cluster events occur
     * @param listener
     */
    public void addListener(nClusterEventListener listener) {
        myListeners.Add(listener);
        // Log handlers are attached only when the first event listener is added; members added
        // later do not receive one here.
        if (myLogListener == null) {
            for (int i = 0; i < myNodes.Count;i++) {
                nRealmNode node = (nRealmNode)myNodes.Values[i];
                // One handler is made per member, and the field keeps only the last, which is
                // enough for the null check above.
                myLogListener = new nPkgClusterLogHandler(node);
                node.addLogListener(myLogListener);
            }
        }
    }
    /**
     * Removes an nClusterEventListener implementation and removes callback to any cluster
     * event
     * @param listener
     */
    public void delListener(nClusterEventListener listener) {
        myListeners.Remove(listener);
    }

    /**
     * Returns an ordered list of nClusterStatus objects which hold current state information about
     * cluster connection status. So a list of realms and who is master/slave those realms can see in
     * the cluster
     * @return ordered list of nClusterStatus objects
     *
     * @see nClusterStatus
     */
    public ArrayList getClusterConnectionStatus() {
        return myStatus;
    }

    //*  Private methods */
    private void closeRemoteSessions(object []nodes) {
        for (int i=0;i<nodes.Length;i++) {
            object o = nodes[i];
            if (o is nRealmNode) {
                ((nRealmNode)o).close();
                closeRemoteSessions(myNodes.Values.ToArray());

            } else if (o is nContainer) {
                nContainer ch = (nContainer)o;
                closeRemoteSessions(ch.myNodes.Values.ToArray());
            }
        }
    }

    //*  Package methods */
    [MethodImpl(MethodImplOptions.Synchronized)]
    static internal nClusterNode registerCluster(nClusterRequest req) {
        // Synchronized, so concurrent cluster requests for the same name resolve to a single
        // registered node.
        String name = req.getClusterName();
        if (myClusters.find(name) != null) {
            return ((nPkgClusterIndex)myClusters.find(name)).myNode;
        }
        nClusterNode node = new nClusterNode(req);
        nPkgClusterIndex idx = new nPkgClusterIndex(node);
        try {
            myClusters.Add(name,idx);
        } catch(Exception){}
        return node;
    }

    private nClusterNode(nClusterRequest req) : this() {
        myName = req.getClusterName();
        string []names = req.getClusterMembers();
        // Inherit the master from the keepalive message its the quickest way to updates
        nRealmNode s = (nRealmNode)nRealmNode.myRealmLists.find(req.getRemoteRealmName());
        if (s != null) {
            myMaster = s;
            myMaster.addCloseListener(this);
            lock(this) {
                Monitor.PulseAll(this);
            }
        }
        if (names != null) {
            for (int i = 0; i < names.Length; i++) {
                String name = names[i];
                String siteName = "";
                // A member entry may carry a site as "realm:site", optionally followed by ":true"
                // or ":false" giving the site's prime flag, for example "r1:east:true" gives realm
                // r1 in prime site east.
                int idx = name.IndexOf(":");
                if (idx != -1) {
                    /* Added to account for master : flag on config update */
                    bool master = false;
                    if (name.EndsWith(":true")) {
                        master = true;
                        name = name.Substring(0,name.IndexOf(":true"));
                    }
                    if (name.EndsWith(":false")) {
                        name = name.Substring(0,name.IndexOf(":false"));
                    }
                    /* End new primary flag */
                    siteName = name.Substring(idx+1);
                    name = name.Substring(0,idx);
                    nClusterSite site = getSite(siteName);
                    // The prime flag is set only when the site is first created from this list;
                    // later entries for the same site do not change it.
                    if (site == null) {
                        site = new nClusterSite(siteName,this);
                        try {
                            mySites.Add(siteName,site);
                            site.setPrime(master);
                        } catch (Exception ex){
                            Console.WriteLine(ex.StackTrace);
                        }
                    }
                    try {
                        site.addMember(name);
                    } catch (Exception ex){
                        Console.WriteLine(ex.StackTrace);
                    }
                }
                // Only realms already in the global realm list become nodes; unknown names are
                // kept only as site members.
                nRealmNode n = (nRealmNode)nRealmNode.myRealmLists.find(name);
                if (n != null) {
                    try {
                        addNode(n);
                    } catch(nBaseAdminException){}
                }
            }
        }
    }

    internal override void addNode(nNode node) {
        // The caller's own step and the server's report of the change can both add a member: it
        // is added (with its status) once.
        lock (myNodes) {
            if (findNode(node.Name) != null) {
                return;
            }
            base.addNode(node);
        }
        // Every existing status learns about the new member before the new member's own status is
        // created, so each entry lists all members.
        for (int i = 0; i < myStatus.Count;i++) {
            nClusterStatus status = (nClusterStatus)myStatus[i];
            status.addMember(node.Name);
        }
        nClusterStatus s = new nClusterStatus(node.Name);
        for (int i = 0; i < myListeners.Count; i++) {
            nClusterEventListener cl = (nClusterEventListener)myListeners[i];
            cl.memberAdded((nRealmNode)node);
        }
        bool added  = false;
        // Status entries are kept in ascending name order by inserting before the first greater
        // name, so getClusterConnectionStatus stays ordered.
        for (int i = 0; i < myStatus.Count;i++) {
            nClusterStatus item = (nClusterStatus)myStatus[i];
            if (s.Name.CompareTo(item.Name)<0) {
                myStatus.Insert(i,s);
                added = true;
                break;
            }
        }
        if (!added) {
            myStatus.Add(s);
        }
        // Observers are told about the node and then the status, each needing its own setChanged
        // call; failures are logged so a faulty observer cannot undo the add.
        try {
            setChanged();
            notifyObservers(node);
            setChanged();
            notifyObservers(s);
        } catch (Exception ex) {
            com.lanritro.foundation.fbase.fLogger.log.report(3,ex);
        }
    }

    internal override void delNode(nNode node){
        base.delNode(node);
        // The removed member's status is dropped and listeners informed; every other status just
        // forgets the member.
        for (int i = 0; i < myStatus.Count;i++) {
            nClusterStatus status = (nClusterStatus)myStatus[i];
            if (status.Name.Equals(node.Name)) {
                myStatus.Remove(status);
                i--;
                for (int j = 0; j < myListeners.Count; j++) {
                    nClusterEventListener cl = (nClusterEventListener)myListeners[j];
                    cl.memberDeleted((nRealmNode)node);
                }
                setChanged();
                notifyObservers(status);
            } else {
                status.delMember(node.Name);
            }
        }
    }

    internal nClusterNode() {}

    internal void setMaster(String name) {
        try {
            if (name != null) {
                // findNode may throw for an unknown name, which the outer catch swallows, leaving
                // the master unchanged.
                myMaster = (nRealmNode)findNode(name);
                if (myMaster != null) {
                    myMaster.addCloseListener(this);
                    lock(this) {
                        Monitor.PulseAll(this);
                    }
                    setChanged();
                    try {
                        notifyObservers(myMaster);
                    } catch (Exception ex) {
                        com.lanritro.foundation.fbase.fLogger.log.report(3,ex);
                    }
                    // Listeners hear quorumReached on every call with a known name, even if the
                    // master is the same as before.
                    for (int i = 0; i < myListeners.Count; i++) {
                        nClusterEventListener cl = (nClusterEventListener)myListeners[i];
                        cl.quorumReached(myMaster);
                    }
                }
            } else {
                myMaster = null;
                lock(this) {
                    Monitor.PulseAll(this);
                }
                setChanged();
                try {
                    notifyObservers();
                } catch (Exception ex) {
                    Console.WriteLine(ex.StackTrace);
                }
                for (int i = 0; i < myListeners.Count; i++) {
                    nClusterEventListener cl = (nClusterEventListener)myListeners[i];
                    cl.quorumLost();
                }
            }
        } catch (nAdminIllegalArgumentException){}
    }

    internal void setState(String source,String state) {
        nRealmNode node;
        try {
            // Events from realms not in this cluster are dropped without notice.
            node = (nRealmNode)findNode(source);
        } catch (nAdminIllegalArgumentException)  {
            return;
        }

        for (int i = 0; i < myListeners.Count; i++) {
            nClusterEventListener cl = (nClusterEventListener)myListeners[i];
            cl.stateChange(node,state);
        }

    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    internal void configUpdate(nClusterRequest cfg) {
        // The name "*" together with a site name is a site-wide change: only a change in the prime
        // flag is pushed to each member's status.
        if (cfg.getRemoteRealmName().Equals("*") && cfg.getSiteName() != null) {
            for (int i = 0; i < mySites.Count; i++) {
                nClusterSite site = (nClusterSite)mySites.ElementAt(i).Value;
                if (site.Name.Equals(cfg.getSiteName())) {
                    if (site._isPrime != cfg.isPrimeSite()) {
                        IEnumerator nodeEnum = site.getEnumerator();
                        while (nodeEnum.MoveNext()) {
                            String realm = (String)nodeEnum.Current;
                            nClusterStatus siteStat = findStatus(realm);
                            if (siteStat != null) {
                                siteStat.setSite(updateSite(cfg.getSiteName(),realm,cfg.isPrimeSite()));
                                for (int j = 0; j < myListeners.Count; j++) {
                                    nClusterEventListener cl = (nClusterEventListener)myListeners[j];
                                    cl.statusUpdate(siteStat);
                                }
                            }
                        }
                    }
                }
            }
            return;
        }
        nClusterStatus stat = findStatus(cfg.getRemoteRealmName());
        if (stat != null) {
            stat.setSite(updateSite(cfg.getSiteName(),cfg.getRemoteRealmName(),cfg.isPrimeSite()));
            for (int j = 0; j < myListeners.Count; j++) {
                nClusterEventListener cl = (nClusterEventListener)myListeners[j];
                cl.statusUpdate(stat);
            }
        }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    private nClusterSite updateSite(String siteName, String nodeName, bool isPrime) {
        nClusterSite site=null;
        if (siteName != null) {
            site = (nClusterSite)mySites.find(siteName);
            if (site == null) {
                site = new nClusterSite(siteName,this);
                // A site first seen here is created with this member and the given prime flag.
                site.updateMembers(nodeName);
                site._isPrime = isPrime;
                try {
                    mySites.Add(siteName,site);
                } catch (Exception){}
            } else {
                if (!site.isMember(nodeName)) {
                    site.updateMembers(nodeName);
                }
                if (site._isPrime != isPrime) {
                    site._isPrime = isPrime;
                }
            }
        } else {
            for (int i = 0; i < mySites.Count; i++) {
                site = (nClusterSite)mySites.ElementAt(i).Value;
                if (site.isMember(nodeName)) {
                    // Only the local view follows the report: sending the removal (delMember)
                    // would let a report older than a site change undo that change.
                    site.myNodes.Remove(nodeName);
                    if (site.myNodes.Count == 0) {
                        mySites.Remove(site.Name);
                    }
                }
            }
            site = null; // this is the default site
        }
        return site;
    }

    internal void statusUpdate(nLatticeMember lm) {
        // Only members with a status entry are updated; a status change is then followed by a new
        // master check before listeners are told.
        nClusterStatus stat = findStatus(lm.Name);
        if (stat != null) {
            if (lm != null) {
                nClusterSite site = updateSite(lm.getSiteName(),lm.Name,lm.isPrimeSite());
                stat.statusUpdate(lm,site);
                updateClusterState();
                for (int i = 0; i < myListeners.Count; i++) {
                    nClusterEventListener cl = (nClusterEventListener)myListeners[i];
                    cl.statusUpdate(stat);
                }
            }
            lock (this) {
                setChanged();
                notifyObservers(stat);
            }
        }

    }

    internal void updateClusterState() {
        String master = null;
        for (int i = 0 ; i < myStatus.Count;i++) {
            nClusterStatus s = (nClusterStatus)myStatus[i];
            // Any member that has not yet reported an elected master leaves the current master
            // unchanged; a master is adopted only when every status entry names the same one.
            if (s.getElectedMaster() == null) {
                return;
            } else {
                if (master == null) {
                    master = s.getElectedMaster();
                } else if (!master.Equals(s.getElectedMaster())) {
                    return;
                }
            }
        }
        // Agreement is required from every status entry, which is stricter than the majority test
        // in getMaster; a name not present in the global realm list is ignored and the previous
        // master stays.
        nRealmNode newMaster = (nRealmNode)nRealmNode.myRealmLists.find(master);
        if (newMaster != null) {
            myMaster = newMaster;
            lock(this) {
                Monitor.PulseAll(this);
            }
        }
    }

    internal nClusterStatus findStatus(String realm) {
        if (myStatus!=null) {
            for (int i = 0; i < myStatus.Count;i++) {
                nClusterStatus s = (nClusterStatus)myStatus[i];
                if (s.Name.Equals(realm)) {
                    return s;
                }
            }
        }
        return null;
    }

    internal void reportToListeners(String source,String message) {
        for (int i = 0; i < myListeners.Count; i++) {
            nClusterEventListener cl = (nClusterEventListener)myListeners[i];
            cl.report(source,message);
        }
    }

    /**
     * Returns a nClusterSite implementation based on a registered site
     * @param site name of site
     * @return nClusterSite or null if not found
     */
    public nClusterSite getSite(String site) {
        return (nClusterSite)mySites.find(site);
    }

    /**
     * Returns TRUE if there are any sites in the cluster.
     * Sites are optional. If this returns false it means no sites have been set up
     * in the cluster
     * @return boolean if there are any sites
     */
    public bool hasSites() {
        // Sites are optional; zero sites means none has been set up.
        return !(mySites.Count == 0);
    }

    /**
     * Creates a point to point connection between the name servers of two clusters.
     * The Cluster may be remote to the object
     * This will allow the clusters to send messages between one another
     * @param remoteCluster
     */
    public void registerRemoteCluster(nClusterNode remoteCluster) {
        // The point is to create a path between all nodes in both this cluster and the remote cluster
        // Method :  For each node in the local cluster give it an other realm pointer for each remote node
        //           For each node in the remote cluster give it an other realm pointer for each local node
        if (remoteCluster == null) {
            throw new Exception("Remote Cluster can not be null");
        }
        if (Name.Equals(remoteCluster.Name)) {
            throw new Exception("Can not join cluster to itself");
        }
        IEnumerator local = getNodes();
        while (local.MoveNext()) {
            nRealmNode n = (nRealmNode)local.Current;
            nRealm localInfo = new nRealm(n.Name,n.getRealm().getProtocols());
            IEnumerator remote = remoteCluster.getNodes();
            while (remote.MoveNext()) {
                nRealmNode m = (nRealmNode)remote.Current;
                nRealm remoteInfo = new nRealm(m.Name,m.getRealm().getProtocols());
                // The name compare ignores case, so realms named "A" and "a" are treated as the
                // same realm and not linked.
                if (String.Compare(m.Name,localInfo.getName(),true) != 0) {
                    try {
                        n.addClusterRealm(remoteInfo,m.mySession,remoteCluster.Name,Name);
                    } catch (nRealmAlreadyBoundException) {
                        // Can ignore this error if exists
                    }
                    try {
                        m.addClusterRealm(localInfo,n.mySession,Name,remoteCluster.Name);
                    } catch (nRealmAlreadyBoundException) {
                        // Can ignore this error if exists
                    }
                }
            }
        }
    }

    /**
     * Removes a point to point connection between the name servers of two clusters.
     * The Cluster may be remote to the object
     * This will stop the clusters sending messages between one another
     * @param remoteCluster
     */
    public void deregisterRemoteCluster(nClusterNode remoteCluster) {
        // The point is to remove a path between all nodes in both this cluster and the remote cluster
        // Method :  For each node in the local cluster remove an other realm pointer for each remote node
        //           For each node in the remote cluster remove an other realm pointer for each local node
        if (remoteCluster == null) {
            throw new Exception("Remote Cluster can not be null");
        }
        if (Name.Equals(remoteCluster.Name)) {
            throw new Exception("Can not join cluster to itself");
        }
        IEnumerator local = getNodes();
        while (local.MoveNext()) {
            nRealmNode n = (nRealmNode)local.Current;

            nRealm localInfo = new nRealm(n.Name,n.getRealm().getProtocols());
            IEnumerator remote = remoteCluster.getNodes();
            while (remote.MoveNext()) {
                nRealmNode m = (nRealmNode)remote.Current;
                if (String.Compare(m.Name,n.Name,true) != 0) {
                    // Link removal continues past failures on either side so that one unreachable
                    // realm does not stop the rest.
                    try {
                        m.mySession.deleteRealm(localInfo);
                    } catch (Exception){}
                    nRealm remoteInfo = new nRealm(m.Name,m.getRealm().getProtocols());
                    try {
                        n.mySession.deleteRealm(remoteInfo);
                    } catch (Exception){}
                }
            }
        }

    }

    public void joinRemoteClusterStore(nLeafNode source, nLeafNode destination, bool isRouted,int hopCount, String selector, bool allowPurge) {
        if (source == null) {
            throw new Exception("Source store can not be null");
        }
        if (destination == null) {
            throw new Exception("Destination can not be null");
        }
        // Both stores must be cluster wide and belong to two different clusters; the join is made
        // from the source channel toward the destination.
        if (!source.isClusterWide()) {
            throw new Exception("Source store is not cluster wide");
        }
        if (!destination.isClusterWide()) {
            throw new Exception("Destination is not cluster wide");
        }
        nClusterNode sCluster = source.getRealm().getCluster();
        nClusterNode dCluster = destination.getRealm().getCluster();

        if (sCluster == null) {
            throw new Exception("Source is not part of a cluster");
        }
        if (dCluster == null) {
            throw new Exception("Destination is not part of a cluster");
        }
        if (dCluster.Name.Equals(sCluster.Name)) {
            throw new Exception("Can not join stores within the same cluster");
        }
        source.myClientChannel.joinChannel(destination.myClientChannel,isRouted,hopCount,selector,allowPurge);
    }

        /// <summary>
        /// Forwards member connection events to every cluster connection listener, adding the realm
        /// the connection came from.
        /// </summary>
        private class ConnectionListener : nConnectionListener {
            nClusterNode myCluster;
            public ConnectionListener(nClusterNode cl) {
                myCluster = cl;
            }
            public virtual void add(nConnectionDetails cd) {
                for (int i = 0; i < myCluster.myClusterConnectionListeners.Count;i++) {
                    nClusterConnectionListener listener = (nClusterConnectionListener)myCluster.myClusterConnectionListeners[i];
                    listener.add(cd.myData.myRealm,cd);
                }
            }
            public virtual void del(nConnectionDetails cd) {
                for (int i = 0; i < myCluster.myClusterConnectionListeners.Count;i++) {
                    nClusterConnectionListener listener = (nClusterConnectionListener)myCluster.myClusterConnectionListeners[i];
                    listener.del(cd.myData.myRealm,cd);
                }
            }
        }
    }
}
