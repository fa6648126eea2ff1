/*
 * Brings a realm node's namespace in line with the server. run fetches realm and channel
 * statistics, retrying every second until they arrive or the node closes, then reuses or rebuilds
 * a leaf node for each channel and indexes each leaf by its unique id. That index is merged into
 * the node's leaf index with this object as the merge manager; merge and added do nothing, while
 * deleted removes nodes that are no longer present from their containers. Last, each other realm
 * the server reports that is missing from the shared realm list gets an nPkgThreadUpdate, which
 * connects to it in the background.
 */
using System.Collections;
using com.lanritro.foundation.fbase;

namespace com.lanritro.nirvana.nAdminAPI
{
    using System;
    using MergeManager = com.lanritro.foundation.collections.MergeManager;
    using fSortedList = com.lanritro.foundation.collections.fSortedList<long, object>;
    using fLogger = com.lanritro.foundation.fbase.fLogger;
    using nSecureChannel = com.lanritro.nirvana.nbase.nSecureChannel;
    using nSecureRealm = com.lanritro.nirvana.nbase.nSecureRealm;

    internal sealed class nPkgValidateNamespace : MergeManager
    {
        private readonly nRealmNode myRealm;

        public nPkgValidateNamespace(nRealmNode realm)
        {
            myRealm = realm;
        }

        public void merge(object original, object newObj)
        {
        }

        public void added(object original)
        {
        }

        /// <summary>
        /// Called for entries that the merge drops; any failure, such as a node that has no
        /// container parent, is ignored.
        /// </summary>
        public void deleted(object original)
        {
            try
            {
                nPkgLeafNodeIndex index = (nPkgLeafNodeIndex) original;
                nNode node = index.myNode;
                nContainer c = (nContainer) node.getParent();
                c.delNode(node);
            }
            catch (Exception)
            {
            }
        }

        public void run()
        {
            try
            {
                // Cleared before fetching, so until the stats arrive the node holds no realm
                // statistics.
                myRealm.myBaseRealm = null;
                ArrayList channelStats = null;
                fSortedList uidCache = null;
                bool gotStats = false;
                // Both statistics calls must succeed in the same pass; on any exception the pass
                // waits one second and tries again.
                while (!gotStats)
                {
                    if (myRealm.isClosed)
                    {
                        return;
                    }
                    try
                    {
                        myRealm.myBaseRealm = myRealm.mySession.getRealmStats(myRealm.myName);
                        channelStats = myRealm.mySession.getChannelStats();
                        uidCache = new fSortedList();
                        gotStats = true;
                    }
                    catch (Exception)
                    {
                        try
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                if (channelStats != null)
                {
                    for (int i = 0; i < channelStats.Count; i++)
                    {
                        nSecureChannel sc = (nSecureChannel) channelStats[i];
                        try
                        {
                            nNode n = myRealm.findNode(sc.Name);
                            if (n is nLeafNode)
                            {
                                nLeafNode lef = (nLeafNode) n;
                                // A leaf with the same name but a different unique id is taken out
                                // of its container, and the channel then rebuilds it through
                                // parseName.
                                if (!(lef.getAttributes().getUniqueId() == sc.getAttributes().getUniqueId()))
                                {
                                    nContainer c = (nContainer) lef.getParent();
                                    c.delNode(n);
                                    n = null;
                                }
                            }
                            if (n == null)
                            {
                                n = myRealm.parseName(sc.Name, sc);
                            }
                            // A node found under the name that is not a leaf fails the cast and is
                            // only logged, so that channel gets no index entry.
                            uidCache.Add(sc.getAttributes().getUniqueId(),
                                new nPkgLeafNodeIndex(sc.getAttributes().getUniqueId(), (nLeafNode) n));
                        }
                        catch (Exception ex)
                        {
                            fLogger.log.report(fLog.WARN, ex);
                        }
                    }
                }
                // uidCache is always non-null here, because gotStats only becomes true after it is
                // created.
                myRealm.myLeafNodeIndex.merge(uidCache, this);
                if (myRealm.isClosed)
                {
                    return;
                }
                // The same variable now holds the list of realms, each of which is cast to
                // nSecureRealm below.
                channelStats = myRealm.mySession.getRealmStats();
                if (channelStats != null)
                {
                    myRealm.myNoOfRealms = channelStats.Count;
                    // Holding the lock on the shared list keeps the find check and the creation of
                    // each update consistent with other users of that lock.
                    lock (nRealmNode.myRealmLists)
                    {
                        for (int i = 0; i < channelStats.Count; i++)
                        {
                            nSecureRealm realm = (nSecureRealm) channelStats[i];
                            if (realm.Name.Equals(myRealm.Name))
                            {
                                //Thats us
                            }
                            else
                            {
                                //Is it a realm or a joined realm first.. if it not in the realm list for it must be joined realm
                                if ((nRealmNode.myRealmLists.find(realm.Name)) == null)
                                {
                                    if (!realm.Name.Equals(myRealm.Name))
                                    {
                                        // The constructor queues its own work, so the object needs
                                        // no reference kept here.
                                        new nPkgThreadUpdate(myRealm, realm);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                fLogger.log.report(fLog.WARN, ex);
            }
        }
    }
}
