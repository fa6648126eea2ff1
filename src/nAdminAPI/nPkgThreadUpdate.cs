/*
 * Connects in the background to a realm that a parent realm node reports, building a working
 * nRealmNode for it and attaching it under the parent, either through a link node at its mount
 * point or directly. The constructor does all the setup and then queues ThreadPoolCallback, which
 * runs process. process retries the connection, rotating the address list after each failure,
 * until it succeeds or the parent node goes away, and then close wakes waiters and drops every
 * reference. A static counter guarded by myLock counts instances whose work is still pending, so
 * haveAllCompleted can tell when all of them have finished.
 */
using System.Collections;

namespace com.lanritro.nirvana.nAdminAPI
{
    using System;
    using fTask = com.lanritro.foundation.fbase.fTask;
    using nSecureRealm = com.lanritro.nirvana.nbase.nSecureRealm;
    using nSessionAttributes = com.lanritro.nirvana.client.nSessionAttributes;
    using fPackageConfiguration = com.lanritro.foundation.config.fPackageConfiguration;
    using nRealm = com.lanritro.nirvana.client.nRealm;
    using System.Collections.Generic;
    using System.Threading;

    internal sealed class nPkgThreadUpdate : fTask, nPkgCloseListener
    {
        /// <summary>
        /// Shared by every instance; it guards only myActiveCount, not the per-instance node
        /// fields.
        /// </summary>
        private static object myLock = new object();
        /// <summary>
        /// Number of instances that have been constructed but whose queued work has not finished
        /// yet.
        /// </summary>
        private static int myActiveCount;
        /// <summary>
        /// The node built for the remote realm; close sets it to null once the work is done.
        /// </summary>
        private nRealmNode myWorkingRealm;
        private nRealm myBRealm;
        /// <summary>
        /// The parent node; when it becomes null, the retry loop in process stops. closed and close
        /// both clear it.
        /// </summary>
        private nRealmNode myRealm;
        /// <summary>
        /// Becomes true only after connectToRealm returns without throwing, which ends the loop in
        /// process.
        /// </summary>
        private bool connected = false;

        /// <summary>
        /// Reads the counter without taking myLock, so the answer can lag behind an increment or
        /// decrement happening on another thread.
        /// </summary>
        internal static bool haveAllCompleted()
        {
            return (myActiveCount == 0);
        }

        /// <summary>
        /// This listener is registered on both the parent and the working node, but only the
        /// parent's close has any effect here.
        /// </summary>
        public void closed(nRealmNode node)
        {
            nRealmNode realm = myRealm;
            if (node.Equals(realm))
            {
                // Locks on the parent node itself, which is the same monitor close takes, so the
                // two never clear myRealm at the same time.
                lock (realm)
                {
                    myRealm = null;
                }
            }
        }

        public bool reQueue()
        {
            return (false);
        }

        /// <summary>
        /// The count rises before any other step, so haveAllCompleted reports false from here until
        /// the queued callback's finally block runs, or until the constructor gives it back when
        /// the realm's details make no working node.
        /// </summary>
        public nPkgThreadUpdate(nRealmNode realmNode, nSecureRealm realm) : base()
        {
            lock (myLock)
            {
                myActiveCount++;
            }
            myRealm = realmNode;
            // Registered before any other step, so a parent closed while this object is being
            // built still nulls myRealm and stops process.
            myRealm.addCloseListener(this);

            try
            {
                // If this throws, myBRealm stays null and the constructor goes on; process checks
                // for null before reading its mount point.
                myBRealm = realm.getClientRealm();
                if (realm.getMountPoint() != null)
                    myBRealm.setMountPoint(realm.getMountPoint());
            }
            catch (Exception)
            {
            }

            nSessionAttributes attr = null;
            try
            {
                // Any failure from here through copying the credentials gives back the count and
                // returns without queuing, so no callback runs.
                var url = constructSessionURL(realm);
                attr = new nSessionAttributes(url);
                myWorkingRealm = new nRealmNode(attr, (nNode) null);
                myWorkingRealm.addCloseListener(this);
                myWorkingRealm.myCred = myRealm.myCred;
            }
            catch (Exception)
            {
                lock (myLock)
                {
                    myActiveCount--;
                }
                return;
            }
            myWorkingRealm.myRealm = myBRealm;
            myWorkingRealm.myName = realm.Name;
            // A mount point other than null or "/" means the realm is mounted inside the parent,
            // so it is reached through a link node. Otherwise it hangs directly under the parent.
            if (realm.getMountPoint() != null && !realm.getMountPoint().Equals("/"))
            {
                try
                {
                    myWorkingRealm.myParent = myRealm;
                    // The link is stored under its own Name and also parsed into the parent's
                    // namespace at the mount path. Failures are ignored, which leaves the working
                    // node without a link.
                    nLinkNode ln = new nLinkNode(myWorkingRealm, realmNode, realm.getMountPoint());
                    myRealm.myLinkNodes.Add(ln.Name, ln);
                    myRealm.parseName(realm.getMountPoint(), ln);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                myWorkingRealm.myName = realm.Name;
                // The local node holds the peer's definition, so nRealmNode.remove goes through it.
                myWorkingRealm.myParent = myRealm;
                myRealm.triggerUpdates(myWorkingRealm, false);
            }
            try
            {
                // Registered whichever branch ran above; an exception from Add is swallowed and
                // the work is still queued.
                myRealm.myRealmNodes.Add(myWorkingRealm.Name, myWorkingRealm);
            }
            catch (Exception)
            {
            }           
            // Passes this object as the state, although ThreadPoolCallback ignores its argument
            // and works on its own fields.
            ThreadPool.QueueUserWorkItem(ThreadPoolCallback,this);
        }

        /// <summary>
        /// Constructs connection URLs for the specified realm
        /// </summary>
        /// <param name="realm">The realm</param>
        /// <returns>array of URLs to the realm. Realm protocols first (in order) followed by ns,nsp and nsp3</returns>
        private static string[] constructSessionURL(nSecureRealm realm)
        {
            var urls = new string[realm.getConnections().Count];
            int index = 0;
            IEnumerator enumerator = realm.getConnections().GetEnumerator();
            var nsIndexer = new List<string>();
            while (enumerator.MoveNext())
            {
                urls[index] = enumerator.Current.ToString();
                var details = realm.getConnections()[index];
                if (details.getType()==0) // get the nsp
                {
                    nsIndexer.Insert(0, fPackageConfiguration.getProtocolString((byte) 0) + "://" + details.getHost() + ":" +
                                  details.getPort());                    
                }
                if (details.getType()==2) // nsp3
                {
                    nsIndexer.Add(fPackageConfiguration.getProtocolString((byte)2) + "://" + details.getHost() + ":" +
                                  details.getPort());                    
                }
                index++;
            }
            //Put the numbered URL's at the front
            var enumerator2 = nsIndexer.GetEnumerator();
            var tmpNsIndexer = new List<string>();
            while (enumerator2.MoveNext())
            {
                var val = enumerator2.Current.ToString();
                if(val.Split(':').Length>3)
                {
                    tmpNsIndexer.Add(val);
                }
                else
                {
                    tmpNsIndexer.Insert(0, val);
                }
            }
            //Put the nsp2 protocols in front of the rest but behind others
            enumerator2 = tmpNsIndexer.GetEnumerator();
            var tmpNsIndexer2 = new List<string>();
            index = 0;
            while (enumerator2.MoveNext())
            {
                string val = enumerator2.Current.ToString();
                if (val.Split(':')[0].Equals(fPackageConfiguration.getProtocolString(0)))
                {
                    tmpNsIndexer2.Insert(index, val);
                    index++;
                }
                else
                {
                    tmpNsIndexer2.Add(val);
                }
            }
            //Now see if we have any ns indexes
            if (tmpNsIndexer2.Count > 0)
            {
                var nsAddresses = new string[tmpNsIndexer2.Count];
                for (int i = 0; i < nsAddresses.Length; i++)
                {
                    nsAddresses[i] = tmpNsIndexer2[i];
                }
                // The built URLs come first and are followed by every connection's own string.
                // With no type 0 or type 2 connections, urls is returned as it is.
                var combine = new string[urls.Length + nsAddresses.Length];
                Array.Copy(nsAddresses, 0, combine, 0, nsAddresses.Length);
                Array.Copy(urls, 0, combine, nsAddresses.Length, urls.Length);
                urls = combine;
            }
            return urls;
        }

       

        /// <summary>
        /// The finally block gives back the count taken in the constructor even if process throws.
        /// </summary>
        public void ThreadPoolCallback(Object task)
        {
            try
            {
                process();
            }
            finally
            {
                lock (myLock)
                {
                    myActiveCount--;
                }
            }
        }

        private void process()
        {
            //We try to connecto to the realm... then check if it has changed name (ie link)
            //If name has changes it is a JOIN... we clean up some structures and make the join
            while (!connected)
            {
                // Checked on each pass, so a parent closed during a failed attempt ends the loop
                // before the next attempt.
                if (myRealm == null)//Node being removed
                {
                    return;
                }
                try
                {
                    string rootName = myWorkingRealm.Name; //For a join this would be the join name
                    myWorkingRealm.connectToRealm();
                    if (myBRealm != null && myBRealm.getMountPoint() != null)
                    {
                        myWorkingRealm.myRealm.setMountPoint(myBRealm.getMountPoint());
                    }
                    // Puts back the name saved before connecting, replacing whatever
                    // connectToRealm left there. An empty saved name takes the realm's own name
                    // instead.
                    myWorkingRealm.myName = rootName;                    
                    if (rootName.Equals(""))
                    {
                        myWorkingRealm.myName = myWorkingRealm.getRealm().getName();
                    }
                    connected = true;
                } catch (Exception)
                {
                    // On a failed connect, the addresses are rotated so the next attempt starts
                    // with the next address: a, b, c becomes b, c, a. With no connections, index
                    // -1 throws, the error is swallowed and the attributes stay as they were.
                    string[] addresses = new string[myWorkingRealm.myAttr.getNumberOfConnections()];
                    List<String> list = new List<String>();

                    try
                    {
                        for (int i = 0; i < addresses.Length; i++)
                        {
                            list.Add(myWorkingRealm.myAttr.getConnectionDetail(i));
                        }

                        String[] tmp = list.ToArray();
                        for (int i = 0; i < tmp.Length - 1; i++)
                        {
                            addresses[i] = tmp[i + 1];
                        }

                        addresses[list.Count - 1] = tmp[0];
                        myWorkingRealm.myAttr = new nSessionAttributes(addresses);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Runs after a successful connect; an early return for a removed parent skips it.
            close();
        }

        private void close()
        {
            // Takes a snapshot first, because closed can set myRealm to null from another thread.
            nRealmNode realm = myRealm;
            if (realm == null) return;
            lock (realm)
            {
                // If the parent was closed while this object was connecting, the new connection is
                // closed too.
                if(realm.isClosed)
                {
                    myWorkingRealm.close();
                }

                lock (myWorkingRealm.myCompletedObject)
                {                    
                    // Wakes every thread waiting on the working node's completion object; they run
                    // only after this lock is released.
                    Monitor.PulseAll(myWorkingRealm.myCompletedObject);

                    try
                    {
                        //For joined realms we want to store the name as realm name not join path
                        string mountPoint = myWorkingRealm.getRealm().getMountPoint();
                        if (mountPoint != null)
                        {
                            // The parent path is everything before the last '/', so "/a/b" gives
                            // "/a" and "/x" gives "". A mount point without '/' makes Substring
                            // throw, the error is swallowed and the parent stays unchanged.
                            int lastSlash = mountPoint.LastIndexOf("/");
                            string parentPath = mountPoint.Substring(0, lastSlash);
                            nNode node = ((nRealmNode)myWorkingRealm.getRootNode()).findNode(parentPath, false);
                            if (node != null)
                            {
                                myWorkingRealm.myParent = node;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // Dropping all three references makes later calls to close return at once.
                myRealm = null;
                myWorkingRealm = null;
                myBRealm = null;
            }
        }
    }
}
