/*
 * Wraps an administrative session to one realm and exposes realm, channel, queue and interface
 * management on it. Most of that work is ACL reads and writes that translate between
 * nACL/nACLEntry objects and the session's fAclList/fAclEntry form. Constructing an instance
 * connects at once through create and connectToRealm, which also registers the session and realm
 * in two static lists keyed by realm name, shared by every instance in the process. With
 * followMaster set, the constructor also connects to the other realms the session reports, then to
 * the master realm, and picks the master by a majority vote over the cluster status of each
 * registered session. A nested reconnect handler forwards session events to caller handlers and,
 * after a reconnect, votes again and moves to the voted master when its name differs from the
 * connected realm. close shuts this instance's session and every session in the shared list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using com.lanritro.foundation.collections;
using com.lanritro.foundation.drivers.configuration;
using com.lanritro.foundation.drivers;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nbase;
using com.lanritro.nirvana.nbase.events;
using com.lanritro.nirvana.nAdmin.events;
using nChannelAttributes = com.lanritro.nirvana.client.nChannelAttributes;

namespace com.lanritro.nirvana.nAdminAPI
{
    public class nRealmAdmin
    {
        /// <summary>
        /// Realm object for the current session, fetched by name in connectToRealm and taken from
        /// myRealmList when connectToMaster switches to an already registered session; set to null
        /// on close.
        /// </summary>
        protected internal nRealm myRealm;

        /// <summary>
        /// Realm stats for the current realm name, loaded on connect and refreshed by getRealmACL;
        /// setRealmACL clears and refills its ACL before sending it, so it is the object the realm
        /// ACL is written through.
        /// </summary>
        protected internal nSecureRealm myBaseRealm;

        /// <summary>
        /// Current session. It is replaced each time create succeeds, including the calls
        /// RealmConnect makes for other realms, and is null after close or after a failed init.
        /// </summary>
        protected internal nAdminSession mySession;

        /// <summary>
        /// Built from the username and password in the full constructor; stays null when no
        /// username is given, even if a password is, and is passed to nAdminSessionFactory on every
        /// create.
        /// </summary>
        protected internal NetworkCredential myCredential;

        /// <summary>
        /// Realm name reported by the server for the current session; connectToMaster and the
        /// reconnect handler compare it against a lower-cased master name.
        /// </summary>
        protected internal string myName;

        /// <summary>
        /// Set only by getMasterSession when one master name wins a majority and a session under
        /// that name is registered; otherwise it keeps its previous value, which starts as null.
        /// </summary>
        protected internal string myMaster;

        /// <summary>
        /// Sessions keyed by realm name. Because it is static, every instance shares it:
        /// connectToRealm adds to it under a lock, and doClose on any instance closes and clears
        /// all of it.
        /// </summary>
        protected internal readonly static fSortedList<string, nSession> mySessionList;

        /// <summary>
        /// Realms keyed by the same names as mySessionList, added and removed alongside it in
        /// connectToRealm.
        /// </summary>
        protected internal readonly static fSortedList<string, nRealm> myRealmList;

        /// <summary>
        /// Attributes create connects with; RealmConnect swaps them to another realm's connections
        /// and restores them only if that connect fails.
        /// </summary>
        protected internal nSessionAttributes myAttr;

        /// <summary>
        /// Makes doClose do its work only once per instance.
        /// </summary>
        protected internal bool isClosed;

        protected internal bool isAuthorised;

        /// <summary>
        /// Handed to the session through setGetMasterRealm before init; in the constructor it
        /// decides whether the other-realm connects and the master vote run.
        /// </summary>
        protected internal bool _connectToMaster;

        /// <summary>
        /// Caller handlers, called in the order added by the nested ReconnectHandler on every
        /// disconnect and reconnect of a session it was registered on.
        /// </summary>
        protected internal ArrayList reconnectHandlers = new ArrayList();

        static nRealmAdmin()
        {
            mySessionList = new fSortedList<string, nSession>();
            myRealmList = new fSortedList<string, nRealm>();
        }

        /// <summary>
        /// Connects with no credential and without following the master, so no other realm is
        /// contacted.
        /// </summary>
        public nRealmAdmin(nSessionAttributes sAttr)
        {
            this.myAttr = sAttr;
            this.create();
        }

        public nRealmAdmin(nSessionAttributes sAttr, System.Boolean followMaster) : this(sAttr, null, null, followMaster)
        {
        }

        public nRealmAdmin(nSessionAttributes sAttr, System.String username, System.Security.SecureString password = null) : this(sAttr, username, password, false)
        {
        }

        public nRealmAdmin(nSessionAttributes sAttr, System.String username, System.Boolean followMaster) : this(sAttr, username, null, followMaster)
        {
        }

        public nRealmAdmin(nSessionAttributes sAttr, System.String username, System.Security.SecureString password, System.Boolean followMaster)
        {
            this.myAttr = sAttr;
            this.myCredential = username == null ? null : new NetworkCredential(username, password);
            this._connectToMaster = followMaster;
            this.create();
            // The order matters: connectToAll runs first so getMasterSession has sessions to poll,
            // then connectToMaster moves to the master realm, then the vote sets myMaster. Each
            // successful connect inside the first two steps replaces mySession, so the second
            // getMasterRealm call asks whichever session is current at that point. The log line
            // prints null when the vote finds no majority.
            if (this._connectToMaster)
            {
                this.connectToAll(this.mySession.getMasterRealm());
                this.connectToMaster(this.mySession.getMasterRealm());
                this.getMasterSession();
                fLogger.log.report(fLog.DEBUG, "Master set to " + this.myMaster);
            }
        }

        public virtual nSession getSession()
        {
            return this.mySession;
        }

        /// <summary>
        /// Virtual and also called by RealmConnect to connect to a different realm, so an override
        /// changes both the first connect and every later realm switch.
        /// </summary>
        protected internal virtual void create()
        {
            this.connectToRealm();
        }

        /// <summary>
        /// Never throws: anything doClose raises is logged and swallowed.
        /// </summary>
        public virtual void close()
        {
            try
            {
                this.doClose();
            }
            catch (System.Exception throwable)
            {
                fLogger.log.report(3, throwable);
            }
        }

        public virtual System.String getConnectedRealmName()
        {
            return this.myName;
        }

        /// <summary>
        /// True only when the current realm name equals the voted master and the voted master's
        /// session is connected. The vote runs first, as it can update myMaster.
        /// </summary>
        public virtual System.Boolean isConnectedToMaster()
        {
            nAdminSession master = this.getMasterSession();
            return this.myName != null && this.myMaster != null && this.myName.Equals(this.myMaster) && master != null && master.isConnected();
        }

        /// <summary>
        /// Only the first call does any work. A failure while shutting down the own session is
        /// logged, and the shared list is still processed afterwards.
        /// </summary>
        private void doClose()
        {
            if (this.isClosed)
            {
                return;
            }
            this.isClosed = true;
            try
            {
                if (this.mySession != null)
                {
                    this.mySession.delAdminEventListener();
                    if (this.mySession.isConnected())
                    {
                        this.mySession.getServerStats();
                    }
                    nSessionFactory.close(this.mySession);
                }
            }
            catch (System.Exception e)
            {
                fLogger.log.report(3, e);
            }

            // Every session in the static list is closed, including ones registered by other
            // nRealmAdmin instances in the process; an nIllegalArgumentException from one close is
            // ignored so the remaining sessions still close.
            lock (mySessionList)
            {
                foreach (System.String key in mySessionList.Keys)
                {
                    try
                    {
                        nSession session = mySessionList.find(key);
                        nSessionFactory.close(session);
                    }
                    catch (nIllegalArgumentException)
                    {
                    }
                }
                mySessionList.Clear();
            }
            this.mySession = null;
            this.cleanup();
        }

        private void cleanup()
        {
            this.myRealm = null;
        }

        /// <summary>
        /// Runs in a fixed order: installs the admin event factory for nEventFactory.MainVersion,
        /// creates the session, passes the master flag, then inits it. A failure in createSession
        /// becomes an nBaseAdminException carrying only the message. A failure from init through
        /// getRealmStats closes the half-built session, sets mySession to null and throws a generic
        /// nBaseAdminException.
        /// </summary>
        protected internal virtual void connectToRealm()
        {
            try
            {
                nEventFactory.setInstance((nEventFactory)new nAdminEventFactory(), nEventFactory.MainVersion);

                try
                {
                    mySession = createSession();
                }
                catch (Exception e)
                {
                    throw new nBaseAdminException(e.Message);
                }
                mySession.setGetMasterRealm(_connectToMaster);

                try
                {
                    mySession.init(true);
                    // The handler is added after every successful init, so each realm session
                    // opened through RealmConnect also forwards its events to this instance's
                    // reconnectHandlers.
                    mySession.addReconnectHandler(new ReconnectHandler(this));
                    myName = mySession.getServerRealmName();
                    myBaseRealm = mySession.getRealmStats(myName);
                }
                catch (Exception)
                {
                    nSessionFactory.close(mySession);
                    mySession = null;
                    throw new nBaseAdminException("Unable to establish connection with realm");
                }
                // myName and myBaseRealm already come from the new session at this point, so the
                // realm is looked up under the server-reported name.
                myRealm = mySession.getRealm(myName);
                try
                {
                    // Registers this session under its realm name. A name not yet listed is added.
                    // A listed session that is no longer connected is replaced by the new one. A
                    // listed session that is still connected is left as it is. Errors here are
                    // swallowed, so a failed registration does not fail the connect.
                    lock (mySessionList)
                    {
                        try
                        {
                            if (mySessionList.find(myName) == null)
                            {
                                mySessionList.Add(myName, mySession);
                                myRealmList.Add(myName, myRealm);
                            }
                            else if (!mySessionList.find(myName).isConnected())
                            {
                                mySessionList.Remove(myName);
                                myRealmList.Remove(myName);
                                mySessionList.Add(myName, mySession);
                                myRealmList.Add(myName, myRealm);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                {
                    isAuthorised = false;
                    if (mySession.isConnected())
                    {
                        nSessionFactory.close(mySession);
                        mySession = null;
                    }
                    return;
                }
            }
            catch (nSecurityException e)
            {
                throw new nAdminSecurityException(e.Message);
            }
            catch (nBaseClientException e)
            {
                throw new nBaseAdminException(e.Message);
            }
        }

        /// <summary>
        /// The dead event handler is written onto the caller's attr before creation, so that attr
        /// object still carries it afterwards. The channel is created first; a failure applying
        /// initialACL is only logged, and the channel is still returned without that ACL.
        /// </summary>
        public virtual nChannel createChannel(nChannelAttributes attr, nACL initialACL, long initialEID, nAbstractChannel deadStore)
        {
            if (deadStore != null)
            {
                attr.setDeadEventHandler(deadStore);
            }
            nChannel c = mySession.createChannel(attr, initialEID);
            try
            {
                if (initialACL != null)
                {
                    setACL(initialACL, c);
                }
            }
            catch (System.Exception e)
            {
                fLogger.log.report(3, e);
            }
            return c;
        }

        public virtual nChannel createChannel(nChannelAttributes attr, nACL initialACL, long initialEID)
        {
            return createChannel(attr, initialACL, initialEID, null);
        }

        /// <summary>
        /// The shorter overloads pass -1 as initialEID and null for the dead store; with no ACL
        /// given, setACL is never called.
        /// </summary>
        public virtual nChannel createChannel(nChannelAttributes attr, nACL initialACL)
        {
            return createChannel(attr, initialACL, -1, null);
        }

        public virtual nChannel createChannel(nChannelAttributes attr)
        {
            return createChannel(attr, null, -1, null);
        }

        /// <summary>
        /// Same pattern as createChannel: the dead store is set on attr, the queue is created, and
        /// an ACL failure is logged while the queue is still returned.
        /// </summary>
        public virtual nQueue createQueue(nChannelAttributes attr, nACL initialACL, nAbstractChannel deadStore)
        {
            if (deadStore != null)
            {
                attr.setDeadEventHandler(deadStore);
            }
            nQueue q = mySession.createQueue(attr);
            try
            {
                if (initialACL != null)
                {
                    setACL(initialACL, q);
                }
            }
            catch (Exception e)
            {
                fLogger.log.report(3, e);
            }

            return q;
        }

        public virtual nQueue createQueue(nChannelAttributes attr, nACL initialACL)
        {
            return createQueue(attr, initialACL, null);
        }

        public virtual nQueue createQueue(nChannelAttributes attr)
        {
            return createQueue(attr, null, null);
        }

        /// <summary>
        /// Wraps one entry in a new nACL so the single-entry and multi-entry paths share one
        /// conversion and one server call.
        /// </summary>
        public virtual void addRealmACLEntry(nACLEntry entry)
        {
            nACL acl = nRealmNode.createACL();
            acl.add(entry);
            addRealmACLEntries(acl);
        }

        /// <summary>
        /// Each entry is converted by convertTofAclList and all are sent in one addRealmACL call;
        /// an empty nACL sends an empty array, as there is no size check here. Any failure,
        /// including a conversion one, is rethrown as nBaseAdminException naming the connected
        /// realm.
        /// </summary>
        public virtual void addRealmACLEntries(nACL entry)
        {
            try
            {
                fAclEntry[] nSessionAcls = new fAclEntry[entry.size()];
                for (var x = 0; x < nSessionAcls.Length; x++)
                    nSessionAcls[x] = convertTofAclList(entry.get(x));
                mySession.addRealmACL(nSessionAcls);
            }
            catch (System.Exception e)
            {
                throw new nBaseAdminException("Failed to perform the Add Realm ACL request on " + myName + " : " + e.Message);
            }
        }

        public virtual void removeRealmACLEntry(nACLEntry entry)
        {
            nACL acl = nRealmNode.createACL();
            acl.add(entry);
            removeRealmACLEntries(acl);
        }

        /// <summary>
        /// Same as addRealmACLEntries, but the converted entries are sent through delRealmACL.
        /// </summary>
        public virtual void removeRealmACLEntries(nACL entry)
        {
            try
            {
                fAclEntry[] nSessionAcls = new fAclEntry[entry.size()];
                for (var x = 0; x < nSessionAcls.Length; x++)
                    nSessionAcls[x] = convertTofAclList(entry.get(x));
                mySession.delRealmACL(nSessionAcls);
            }
            catch (System.Exception e)
            {
                throw new nBaseAdminException("Failed to perform the Remove Realm ACL request on " + myName + " : " + e.Message);
            }
        }

        public virtual void modRealmACLEntry(nACLEntry entry)
        {
            nACL acl = nRealmNode.createACL();
            acl.add(entry);
            modRealmACLEntries(acl);
        }

        /// <summary>
        /// Same as addRealmACLEntries, but the converted entries are sent through modRealmACL.
        /// </summary>
        public virtual void modRealmACLEntries(nACL entry)
        {
            try
            {
                fAclEntry[] nSessionAcls = new fAclEntry[entry.size()];
                for (var x = 0; x < nSessionAcls.Length; x++)
                    nSessionAcls[x] = convertTofAclList(entry.get(x));
                mySession.modRealmACL(nSessionAcls);
            }
            catch (System.Exception e)
            {
                throw new nBaseAdminException("Failed to perform the Mod Realm ACL request on " + myName + " : " + e.Message);
            }
        }

        public virtual void addACLEntry(nACLEntry entry, nAbstractChannel obj)
        {
            nACL acl = nLeafNode.createACL();
            acl.add(entry);
            addACLEntries(acl, obj);
        }

        /// <summary>
        /// The target name comes from the channel attributes for an nChannel and from the queue
        /// attributes for anything else. If conversion fails before the name is read, the rethrown
        /// message carries a null name.
        /// </summary>
        public virtual void addACLEntries(nACL entries, nAbstractChannel obj)
        {
            string name = null;
            try
            {
                fAclEntry[] le = new fAclEntry[entries.size()];
                for (var x = 0; x < le.Length; x++)
                    le[x] = convertTofAclList(entries.get(x));

                if (obj is nChannel)
                    name = ((nChannel)obj).getChannelAttributes().getName();
                else
                    name = ((nQueue)obj).getQueueAttributes().getName();
                mySession.addACLs(le, new string[]{name});
            }
            catch (System.Exception e)
            {
                throw new nBaseAdminException("Failed to perform the Add ACL Entries request on " + name + " : " + e.Message);
            }
        }

        public virtual void removeACLEntry(nACLEntry entry, nAbstractChannel obj)
        {
            nACL acl = nLeafNode.createACL();
            acl.add(entry);
            removeACLEntries(acl, obj);
        }

        /// <summary>
        /// Same as the single-object addACLEntries, but the request goes through delACLs.
        /// </summary>
        public virtual void removeACLEntries(nACL entries, nAbstractChannel obj)
        {
            string name = null;
            try
            {
                fAclEntry[] le = new fAclEntry[entries.size()];
                for (var x = 0; x < le.Length; x++)
                    le[x] = convertTofAclList(entries.get(x));

                if (obj is nChannel)
                    name = ((nChannel)obj).getChannelAttributes().getName();
                else
                    name = ((nQueue)obj).getQueueAttributes().getName();
                this.mySession.delACLs(le, new string[]{name});
            }
            catch (System.Exception e)
            {
                throw new nBaseAdminException("Failed to perform the Remove ACL Entries request on " + name + " : " + e.Message);
            }
        }

        public virtual void modACLEntry(nACLEntry entry, nAbstractChannel obj)
        {
            nACL acl = nLeafNode.createACL();
            acl.add(entry);
            modACLEntries(acl, obj);
        }

        /// <summary>
        /// Sends the entries through addACLEntries, so a modify on one channel or queue is issued
        /// as an add request.
        /// </summary>
        public virtual void modACLEntries(nACL entries, nAbstractChannel obj)
        {
            addACLEntries(entries, obj);
        }

        /// <summary>
        /// Null or empty ACLs are rejected first. Validation, node-name building and entry
        /// conversion all run outside the try, so their exceptions reach the caller as thrown; only
        /// the addACLs call is wrapped in nBaseAdminException. All node names go in one request.
        /// </summary>
        public virtual void addACLEntries(nACL acl, nAbstractChannel[] objs)
        {
            if (acl == null)
            {
                throw new nAdminIllegalArgumentException("Acl Entry must not be null");
            }
            if (acl.size() == 0)
            {
                throw new nAdminIllegalArgumentException("Acl Entry must have at least 1 entry");
            }
            string[] nodenames = createNodeList(objs);
            fAclEntry[] fEntries = createAclList(acl);
            try
            {
                mySession.addACLs(fEntries, nodenames);
            }
            catch (System.Exception e)
            {
                throw new nBaseAdminException("Failed to perform the Add Realm ACL Entries request multiple channels and queues in realm " + myName + " : " + e.Message);
            }
        }

        /// <summary>
        /// A null entry is rejected here; the array and the rest are checked by addACLEntries.
        /// </summary>
        public virtual void addACLEntry(nACLEntry entry, nAbstractChannel[] objs)
        {
            if (entry == null)
            {
                throw new nAdminIllegalArgumentException("Acl Entry must not be null");
            }

            nACL acl = nLeafNode.createACL();
            acl.add(entry);
            addACLEntries(acl, objs);
        }

        /// <summary>
        /// Mirrors the array form of addACLEntries, sending through delACLs instead.
        /// </summary>
        public virtual void removeACLEntries(nACL acl, nAbstractChannel[] objs)
        {
            if (acl == null)
            {
                throw new nAdminIllegalArgumentException("Acl Entry must not be null");
            }
            if (acl.size() == 0)
            {
                throw new nAdminIllegalArgumentException("Acl Entry must have at least 1 entry");
            }
            string[] nodenames = createNodeList(objs);
            fAclEntry[] nSessionAcls = createAclList(acl);
            try
            {
                mySession.delACLs(nSessionAcls, nodenames);
            }
            catch (System.Exception e)
            {
                throw new nBaseAdminException("Failed to perform the Remove Realm ACL Entries request multiple channels and queues in realm " + myName + " : " + e.Message);
            }
        }

        public virtual void removeACLEntry(nACLEntry entry, nAbstractChannel[] objs)
        {
            if (entry == null)
            {
                throw new nAdminIllegalArgumentException("Acl Entry must not be null");
            }
            nACL acl = nLeafNode.createACL();
            acl.add(entry);
            removeACLEntries(acl, objs);
        }

        /// <summary>
        /// Synchronized on this instance, so it cannot interleave with getRealmACL, which replaces
        /// myBaseRealm. The cached realm is cleared, its ACL is filled from acl, and then the realm
        /// object is sent. A failed send whose message contains "SECURITY" becomes
        /// nInsufficientPrivilegesException; any other failure becomes nBaseAdminException.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void setRealmACL(nACL acl)
        {
            try
            {
                myBaseRealm.clear();
                convertTofAclList(acl, myBaseRealm.getACL());
            }
            catch (System.Exception e)
            {
                throw new nBaseAdminException("Failed to convert ACL request :" + e.Message);
            }
            try
            {
                mySession.setRealmACL(myBaseRealm);
            }
            catch (System.Exception e)
            {
                if (e.Message.IndexOf("SECURITY") != -1)
                {
                    throw new nInsufficientPrivilegesException("Realm:" + getConnectedRealmName() + " Threw Exception Setting ACL : " + e.Message);
                }
                throw new nBaseAdminException("Realm:" + getConnectedRealmName() + " Threw Exception setting ACL : " + e.Message);
            }
        }

        /// <summary>
        /// Re-reads the realm stats, replacing the cached myBaseRealm that setRealmACL writes
        /// through, then converts its ACL.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual nACL getRealmACL() 
        {
            try
            {
                myBaseRealm = mySession.getRealmStats(myName);
                return convertToAdminAPI(myBaseRealm.getACL());
            }
            catch (System.Exception e)
            {
                throw new nBaseAdminException("Realm:" + getConnectedRealmName() + " Threw Exception getting ACL : " + e.Message);
            }
        }

        public virtual List<fAclGroup> getACLGroups()
        {
            return mySession.getSecurityGroups();
        }

        /// <summary>
        /// Locks obj while reading its attributes, converting and sending, so two calls on the same
        /// object do not overlap. Failures are mapped as in setRealmACL, keyed on "SECURITY"
        /// appearing in the message.
        /// </summary>
        public virtual void setACL(nACL acl, nAbstractChannel obj)
        {
            nChannelAttributes attr = null;
            try
            {
                lock (obj)
                {
                    attr = (obj is nChannel ? ((nChannel)obj).getChannelAttributes() : ((nQueue)obj).getQueueAttributes());
                    fAclList nSessionAcl = new fAclList();
                    convertTofAclList(acl, nSessionAcl);
                    this.mySession.setChannelACL(attr, nSessionAcl);
                }
            }
            catch (System.Exception e)
            {
                if (e.Message.IndexOf("SECURITY") != -1)
                {
                    throw new nInsufficientPrivilegesException("Channel/Queue:" + attr.getName() + " Threw Exception Setting ACL : " + e.Message);
                }
                throw new nBaseAdminException("Channel/Queue:" + attr.getName() + " Threw Exception setting ACL : " + e.Message);
            }
        }

        /// <summary>
        /// Takes the first element of the channel stats for the full name as the nSecureChannel
        /// whose ACL is converted.
        /// </summary>
        public virtual nACL getACL(nAbstractChannel obj)
        {
            nChannelAttributes attr = null;
            try
            {
                lock (obj)
                {
                    attr = (obj is nChannel ? ((nChannel)obj).getChannelAttributes() : ((nQueue)obj).getQueueAttributes());
                    System.Collections.ArrayList stats = mySession.getChannelStats(attr.getFullName());
                    nSecureChannel secure = (nSecureChannel)stats[0];
                    return convertToAdminAPI(secure.getACL());
                }
            }
            catch (System.Exception e)
            {
                if (e.Message.IndexOf("SECURITY") != -1)
                {
                    throw new nInsufficientPrivilegesException("Channel/Queue:" + attr.getName() + " Threw Exception Getting ACL : " + e.Message);
                }
                throw new nBaseAdminException("Channel/Queue:" + attr.getName() + " Threw Exception getting ACL : " + e.Message);
            }
        }

        /// <summary>
        /// acl is converted into a new fAclList and sent for the named interface; any failure is
        /// rethrown naming the realm and the interface.
        /// </summary>
        public virtual void setInterfaceACL(System.String iface, nACL acl)
        {
            try
            {
                fAclList nSessionAcl = new fAclList();
                convertTofAclList(acl, nSessionAcl);
                this.mySession.setInterfaceACL(iface, nSessionAcl);
            }
            catch (System.Exception e)
            {
                throw new nBaseAdminException("Failed to perform the Set Interface ACL request in realm " + myName + " for " + iface + " : " + e.Message);
            }
        }

        /// <summary>
        /// Loop drivers are skipped. Names are compared lower-cased, so any case of iface matches.
        /// Returns null when no interface matches.
        /// </summary>
        public virtual nACL getInterfaceACL(System.String iface)
        {
            try
            {
                ArrayList ifaces = mySession.getInterfaces();
                for (var x = 0; x < ifaces.Count; x++)
                {
                    nDriverStatus it = (nDriverStatus)ifaces[x];
                    fDriverConfig config = it.getConfig();
                    if (config is fLoopConfig)
                        continue;
                    if (config.Name.ToLower().Equals(iface.ToLower()))
                        return convertToAdminAPI(config.getACL());
                }
            }
            catch (System.Exception e)
            {
                throw new nBaseAdminException("Failed to perform the Get Interface ACL request in realm " + myName + " for " + iface + " : " + e.Message);
            }
            return null;
        }

        /// <summary>
        /// A null handler is ignored.
        /// </summary>
        public virtual void addReconnectHandler(nReconnectHandler handler)
        {
            if (handler != null)
                reconnectHandlers.Add(handler);
        }

        /// <summary>
        /// Registered on each session this admin creates; it forwards each disconnect and reconnect
        /// to the caller handlers in reconnectHandlers and then logs.
        /// </summary>
        private class ReconnectHandler : nReconnectHandler
        {
            private nRealmAdmin myAdmin;

            public ReconnectHandler(nRealmAdmin admin)
            {
                myAdmin = admin;
            }

            /// <summary>
            /// An exception from one handler skips the remaining handlers and the log line, and is
            /// logged instead.
            /// </summary>
            public virtual void disconnected(nSession anSession)
            {

                try
                {
                    for (var x = 0; x < myAdmin.reconnectHandlers.Count; x++)
                        ((nReconnectHandler)myAdmin.reconnectHandlers[x]).disconnected(anSession);
                    fLogger.log.report(3, "Disconnected from " + anSession.getAttributes().getConnectionDetail(0) + " while connected to " + myAdmin.getConnectedRealmName());
                }
                catch (System.Exception e)
                {
                    fLogger.log.report(3, e);
                }
            }

            /// <summary>
            /// After forwarding, waits 5000 ms on the calling thread, then votes again. If the
            /// voted name differs from the connected realm name, the admin switches to it through
            /// connectToMaster. When no vote has ever succeeded, myMaster is null, ToLower throws
            /// and the catch logs it, so no switch happens.
            /// </summary>
            public virtual void reconnected(nSession anSession)
            {
                try
                {
                    int w;
                    for (w = 0; w < myAdmin.reconnectHandlers.Count; w++)
                        ((nReconnectHandler)myAdmin.reconnectHandlers[w]).reconnected(anSession);
                    System.Threading.Thread.Sleep(5000);
                    myAdmin.getMasterSession();
                    String master = myAdmin.myMaster;
                    if (!master.ToLower().Equals(myAdmin.getConnectedRealmName()))
                    {
                        myAdmin.connectToMaster(master);
                    }
                    fLogger.log.report(3, "Reconnected to " + anSession.getAttributes().getConnectionDetail(0) + ", now connected to " + myAdmin.getConnectedRealmName());
                }
                catch (System.Exception e)
                {
                    fLogger.log.report(3, e);
                }
            }

            public virtual bool tryAgain(nSession anSession)
            {
                return (false);
            }

        }

        /// <summary>
        /// Builds a new nACL while holding a lock on secureObject for the whole walk. Group
        /// subjects become nSecurityGroup entries and any other subject an entry for its first
        /// principal, with privileges expanded by convertLong. The first failing entry stops the
        /// walk: the messages "elements not in order" or "duplicates not allowed", in any case,
        /// become nNodeException naming the realm and subject; other messages become
        /// nBaseAdminException, and a null message gets its own nBaseAdminException.
        /// </summary>
        protected internal virtual nACL convertToAdminAPI(fAclList secureObject)
        {
            nACL acl = nRealmNode.createACL();
            lock (secureObject)
            {
                IEnumerator<fAclEntry> list = secureObject.getIterator();
                while (list.MoveNext())
                {
                    fAclEntry namedAcl = list.Current;
                    try
                    {
                        nACLEntry t_entry;
                        if (namedAcl.getSubject().isGroup())
                        {
                            nSecurityGroup group = new nSecurityGroup((fAclGroup)namedAcl.getSubject());
                            BitArray t_acls = convertLong(namedAcl.getPriv());
                            t_entry = nRealmNode.createACLEntryStatic(group, t_acls);
                            acl.add(t_entry);
                        }
                        else
                        {
                            fPrincipal princ = namedAcl.getSubject().getPrincipals().ElementAt(0);
                            BitArray t_acls = convertLong(namedAcl.getPriv());
                            t_entry = nRealmNode.createACLEntry(princ, t_acls);
                            acl.add(t_entry);
                        }
                    }
                    catch (System.Exception e)
                    {
                        String nodeName = namedAcl.getSubject().getName();
                        if (e.Message != null)
                        {
                            if (e.Message.ToLower().Equals("elements not in order") || e.Message.ToLower().Equals("duplicates not allowed"))
                                throw new nNodeException(getConnectedRealmName() + " : " + nodeName);
                            else
                                throw new nBaseAdminException("Unknown exception thrown create ACL Entry: " + getConnectedRealmName() + " : " + nodeName);
                        }
                        else
                            throw new nBaseAdminException("Null pointer thrown constructing the ACL Entry :" + nodeName);
                    }
                }
            }

            return acl;
        }

        /// <summary>
        /// Maps the low 54 bits of priv onto a 54-bit BitArray, setting bit y when bit y of priv is
        /// set; x doubles on each pass to test the next bit. Example: priv 5 (binary 101) sets bits
        /// 0 and 2. Bits 54 and above are ignored.
        /// </summary>
        protected internal virtual BitArray convertLong(long priv)
        {
            BitArray t_acls = new BitArray(54);
            var x = 1L;
            for (var y = 0; y < 54; y++)
            {
                if ((priv & x) != 0)
                {
                    t_acls.Set(y, true);
                }
                x *= 2;
            }

            return (t_acls);
        }

        /// <summary>
        /// Converts every entry in order with convertTofAclList; the callers reject a null or empty
        /// ACL first.
        /// </summary>
        private fAclEntry[] createAclList(nACL acl)
        {
            fAclEntry[] nSessionAcls = new fAclEntry[acl.size()];
            for (var x = 0; x < nSessionAcls.Length; x++)
                nSessionAcls[x] = convertTofAclList(acl.get(x));
            return nSessionAcls;
        }

        /// <summary>
        /// Rejects a null or empty array. Any element that is not an nChannel is cast to nQueue, so
        /// an element of another type throws InvalidCastException outside the callers' try blocks.
        /// </summary>
        private string[] createNodeList(nAbstractChannel[] objs)
        {
            if (objs == null || objs.Length == 0)
            {
                throw new nAdminIllegalArgumentException("Array must contain valid channels and/or queues");
            }
            String[] nodenames = new String[objs.Length];
            for (var x = 0; x < objs.Length; x++)
            {
                String nodeName;
                if (objs[x] is nChannel)
                    nodeName = ((nChannel)objs[x]).getChannelAttributes().getName();
                else
                    nodeName = ((nQueue)objs[x]).getQueueAttributes().getName();
                nodenames[x] = nodeName;
            }
            return nodenames;
        }

        /// <summary>
        /// Appends each entry to fAcls: a group subject becomes an fAclGroup, any other subject a
        /// one-principal fSubject. Failure messages from the add are mapped as in
        /// convertToAdminAPI, and entries added before a failing one stay in fAcls.
        /// </summary>
        protected internal virtual void convertTofAclList(nACL acls, fAclList fAcls)
        {
            for (var x = 0; x < acls.size(); x++)
            {
                List<fPrincipal> l = new List<fPrincipal>();
                nACLEntry je = acls.get(x);
                fSubject sub;
                if (je.mySubject is nSecurityGroup)
                    sub = new fAclGroup(je.getSubject());
                else
                {
                    fPrincipal p = new fPrincipal(je.getSubject());
                    l.Add(p);
                    sub = new fSubject(l, null, null);
                }
                try
                {
                    fAcls.add(sub, nACLEntry.getPermission(acls.get(x)));
                }
                catch (System.Exception e)
                {
                    if (e.Message.ToLower().Equals("elements not in order") || e.Message.ToLower().Equals("duplicates not allowed"))
                        throw new nNodeException(getConnectedRealmName() + " : " + je.getSubject());
                    else
                        throw new nBaseAdminException("Unknown exception thrown constructing the realm: " + getConnectedRealmName() + " : " + je.getSubject());
                }
            }
        }

        /// <summary>
        /// Single-entry form used for the request arrays: a group reuses its own fSubject, and any
        /// other subject is wrapped as a one-principal fSubject. A failure building the entry is
        /// rethrown as nBaseAdminException naming the connected realm.
        /// </summary>
        protected internal virtual fAclEntry convertTofAclList(nACLEntry entry)
        {
            List<fPrincipal> l = new List<fPrincipal>();
            fSubject sub;
            if (entry.mySubject is nSecurityGroup)
                sub = entry.mySubject.getSubject();
            else
            {
                fPrincipal p = new fPrincipal(entry.getSubject());
                l.Add(p);
                sub = new fSubject(l, null, null);
            }
            try
            {
                return new fAclEntry(sub, nACLEntry.getPermission(entry));
            }
            catch (System.Exception)
            {
                throw new nBaseAdminException("Unknown exception thrown constructing the realm: " + myName);
            }
        }

        /// <summary>
        /// Reads the current myAttr and myCredential, so the attributes RealmConnect swaps in are
        /// the ones used.
        /// </summary>
        protected internal virtual nAdminSession createSession()
        {
            return nAdminSessionFactory.createAdmin(myAttr, myCredential);
        }

        /// <summary>
        /// Does nothing when the master name equals the connected realm name. If a session for the
        /// master is already registered, the admin switches to it, its name and its realm without
        /// reconnecting. Then, for a reported realm whose lower-cased name equals master and has no
        /// registered session, it reorders that realm's connections and opens a session through
        /// RealmConnect.
        /// </summary>
        protected internal virtual void connectToMaster(System.String master)
        {
            try
            {
                if (master.ToLower().Equals(getConnectedRealmName()))
                {
                    return;
                }
                if (mySessionList.ContainsKey(master))
                {
                    mySession = ((nAdminSession)mySessionList.find(master));
                    myName = mySession.getServerRealmName();
                    myRealm = myRealmList.find(master);
                }
                ArrayList realms = mySession.getRealmStats();
                // C# locks are reentrant, so the lock taken again in connectToRealm on this same
                // thread, reached through RealmConnect, does not block.
                lock (mySessionList)
                {
                    for (int x = 0; x < realms.Count; x++)
                    {
                        nSecureRealm realm = (nSecureRealm)realms[x];
                        if (realm.Name.ToLower().Equals(master) && mySessionList.find(realm.Name) == null)
                        {
                            // The port is read as the text after the second colon of the remote
                            // id, and the realm's connection on that port is moved to the front
                            // unless it is already first. Example: "nsp:host:9000" has its first
                            // colon at 3 and its second right after "host", giving port 9000. A
                            // missing colon or non-numeric text throws and is ignored, leaving the
                            // order unchanged.
                            String clientAdd = mySession.getRemoteId();

                            if (clientAdd != null)
                            {
                                try
                                {
                                    int to = clientAdd.IndexOf(":");
                                    to = clientAdd.IndexOf(":", to + 1);
                                    int port = System.Convert.ToInt32(clientAdd.Substring(to + 1));

                                    List<fConnectionDetails> list = realm.getConnections();
                                    for (var p = 0; p < list.Count; p++)
                                    {
                                        fConnectionDetails det = list[p];
                                        if (det.getPort() == port && p != 0)
                                        {
                                            list.RemoveAt(p);
                                            list.Insert(0, det);
                                            break;
                                        }
                                    }
                                }
                                catch (System.Exception) { }
                            }

                            // Tries the connect once. On success the admin's session, name and
                            // realm switch to this realm.
                            new RealmConnect(this, realm, true);
                        }
                    }
                }
            }
            catch (nBaseClientException e)
            {
                fLogger.log.report(3, e);
            }
        }

        /// <summary>
        /// Opens a session to every reported realm whose lower-cased name differs from master and
        /// has none registered, with the same port reordering as connectToMaster. Each success
        /// registers the realm and also makes it the admin's current session, name and realm, so
        /// after the loop the admin points at the last realm connected. A client failure stops the
        /// loop and is logged.
        /// </summary>
        protected internal virtual void connectToAll(System.String master)
        {
            try
            {
                ArrayList realms = mySession.getRealmStats();
                lock (mySessionList)
                {
                    for (int x = 0; x < realms.Count; x++)
                    {
                        nSecureRealm realm = (nSecureRealm)realms[x];
                        if (!realm.Name.ToLower().Equals(master) && mySessionList.find(realm.Name) == null)
                        {
                            String clientAdd = mySession.getRemoteId();

                            if (clientAdd != null)
                            {
                                try
                                {
                                    int to = clientAdd.IndexOf(":");
                                    to = clientAdd.IndexOf(":", to + 1);
                                    int port = System.Convert.ToInt32(clientAdd.Substring(to + 1));

                                    List<fConnectionDetails> list = realm.getConnections();
                                    for (var p = 0; p < list.Count; p++)
                                    {
                                        fConnectionDetails det = list[p];
                                        if (det.getPort() == port && p != 0)
                                        {
                                            list.RemoveAt(p);
                                            list.Insert(0, det);
                                            break;
                                        }
                                    }
                                }
                                catch (System.Exception) { }
                            }
                            new RealmConnect(this, realm, false);
                        }
                    }
                }
            }
            catch (nBaseClientException e)
            {
                fLogger.log.report(3, e);
            }
        }

        /// <summary>
        /// Polls each registered session for its cluster status and counts how many name each
        /// master; a session that throws or reports no master adds no vote but still counts toward
        /// t. A name wins only with more than t / 2 votes in integer division: with t = 3 it needs
        /// 2, with t = 4 it needs 3. On equal top counts, the first name enumerated keeps the lead
        /// because the test is strictly greater. myMaster is set and the session returned only when
        /// one is registered under the winning name; otherwise null is returned.
        /// </summary>
        protected internal virtual nAdminSession getMasterSession()
        {
            String master = null;
            int t = mySessionList.Count;
            fSortedList<String, int> masters = new fSortedList<String, int>();

            IEnumerator<String> list = mySessionList.Keys.GetEnumerator();
            while (list.MoveNext())
            {
                String key = list.Current;
                nAdminSession session = (nAdminSession)mySessionList.find(key);
                nLatticeMember t_member = null;

                try
                {
                    t_member = session.getClusterStatus().getStatus();
                }
                catch (Exception) { }

                if (t_member != null && t_member.getMaster() != null)
                {
                    // The count is updated by removing the key and adding it back with the
                    // incremented value.
                    if (masters.ContainsKey(t_member.getMaster()))
                    {
                        int cnt = masters.find(t_member.getMaster());
                        masters.Remove(t_member.getMaster());
                        cnt++;
                        masters.Add(t_member.getMaster(), cnt);
                    }
                    else
                        masters.Add(t_member.getMaster(), 1);
                }
            }

            int max = 0;
            IEnumerator<string> i = masters.Keys.GetEnumerator();
            while (i.MoveNext())
            {
                String insMaster = i.Current;
                int cnt = masters[insMaster];
                if (cnt > max)
                {
                    max = cnt;
                    master = insMaster;
                }
            }

            if (max > t / 2)
            {
                nAdminSession session = (nAdminSession)mySessionList.find(master);
                if (session != null)
                {
                    myMaster = master;
                    return session;
                }
            }

            return null;
        }

        /// <summary>
        /// Opens a session to another realm by pointing the owning admin's attributes at that
        /// realm's connections and calling create once. Creating it connects at once.
        /// </summary>
        private class RealmConnect
        {
            private nRealmAdmin myAdmin;

            private nRealm myBRealm;

            internal bool connected = false;

            private nSessionAttributes mySAttr;

            private bool isMaster;

            /// <summary>
            /// Builds an nRealm from the realm's connection strings and keeps its mount point; a
            /// failure there is swallowed. It then builds the connection list create will use and
            /// connects straight away.
            /// </summary>
            public RealmConnect(nRealmAdmin admin, nSecureRealm realm, bool master)
            {
                try
                {
                    myAdmin = admin;
                    isMaster = master;
                    IEnumerable<string> nodes = realm.getConnections().Select(c => c.ToString());
                    myBRealm = new nRealm(realm.Name, nodes.ToArray());
                    if (realm.getMountPoint() != null)
                        myBRealm.setMountPoint(realm.getMountPoint());
                }
                catch (System.Exception)
                {
                }

                // HTTP and HTTPS connections are rewritten to the socket and SSL protocols on the
                // same host and port, and the originals are appended after the list. Example: an
                // HTTP connection on port 80 followed by one of another type yields three entries:
                // the rewritten socket one on port 80, the second unchanged, then the original
                // HTTP one.
                String[] cn = new String[realm.getConnections().Count];
                ArrayList extraCon = new ArrayList();
                for (var x = 0; x < realm.getConnections().Count; x++)
                {
                    cn[x] = realm.getConnections()[x].ToString();
                    fConnectionDetails det = realm.getConnections()[x];
                    if (det.getType() == fConstants.sHTTPType)
                    {
                        extraCon.Add(det.ToString());
                        cn[x] = fConnectionDetails.getProtocolString(fConstants.sSocketType) + "://" + det.getHost() + ":" + det.getPort();
                    }
                    if (det.getType() == fConstants.sHTTPSType)
                    {
                        extraCon.Add(det.ToString());
                        cn[x] = fConnectionDetails.getProtocolString(fConstants.sSSLType) + "://" + det.getHost() + ":" + det.getPort();
                    }
                }
                try
                {
                    if (extraCon.Count > 0)
                    {
                        String[] ex = new String[extraCon.Count];
                        for (int x = 0; x < ex.Length; x++)
                            ex[x] = (String)extraCon[x];
                        String[] com = new String[cn.Length + ex.Length];
                        Array.Copy(cn, 0, com, 0, cn.Length);
                        Array.Copy(ex, 0, com, cn.Length, ex.Length);
                        cn = com;
                    }
                    mySAttr = new nSessionAttributes(cn);
                    connect();
                }
                catch (System.Exception e)
                {

                    fLogger.log.report(3, e.Message);
                }
            }

            /// <summary>
            /// Tries create once. An nBaseAdminException (the realm cannot be reached) is logged and
            /// the admin keeps the session it had; any other exception leaves the loop and is logged
            /// by the constructor.
            /// </summary>
            private void connect()
            {
                // Only the attributes and the session are saved for the restore; on success myAttr
                // stays pointed at this realm's connections.
                nSessionAttributes attr = myAdmin.myAttr;
                nAdminSession session = myAdmin.mySession;
                while (!connected)
                {
                    try
                    {
                        myAdmin.myAttr = mySAttr;
                        myAdmin.create();
                        connected = true;
                    }
                    catch (nBaseAdminException e)
                    {
                        fLogger.log.report(3, e);
                        myAdmin.myAttr = attr;
                        myAdmin.mySession = session;
                        break;
                    }
                }
            }
        }
    }
}
