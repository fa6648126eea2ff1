using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using com.lanritro.foundation.collections;
using com.lanritro.nirvana.client;

namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// <para>
    /// The nACL class encapsulates an Access Control List which controls the permissions
    /// to perform an action on a Realm. Each entry in the ACL encapsulates the subject, the
    /// host it is running on, and a bitset representing the permissions. The bitset is created
    /// by the ACL Entry children nChannelACLEntry, nQueueACLEntry and nRealmACLEntry as
    /// each contain a different set of permissions to manipulate the Channel, the Queue and
    /// Realm respectively.
    /// </para>
    /// <para>
    /// To make changes to the Realm ACL on the server, clients should retrieve an ACL list from
    /// the admin object, make the changes required and set the Realm ACL back using the admin
    /// object setACLList
    /// </para>
    /// </summary>
    /// <seealso cref="nACLEntry" />
    /// <seealso cref="nChannelACLEntry" />
    /// <seealso cref="nQueueACLEntry" />
    /// <seealso cref="nRealmACLEntry" />
    public class nACL : Observable
    {
        /// <summary>
        /// Entries are keyed by subject string and held in key order, so get(index) and
        /// getEntries() return them sorted by subject rather than in insertion order.
        /// </summary>
        internal fSortedList<string, Object> myACL;
        /// <summary>
        /// The merge manager relays added, deleted and changed entries to this ACL's observers
        /// during merge().
        /// </summary>
        internal Merge myManager;
        /// <summary>
        /// Set by every structural edit; changedShape() also raises it when any entry reports its
        /// own change.
        /// </summary>
        internal bool hasChanged;
        internal nACL()
        {
            myACL = new fSortedList<string, Object>();
            myManager = new Merge(this);
        }
        /// <summary>
        /// Checks if the given subject is a valid one
        /// </summary>
        /// <param name="p_subject">
        /// A subject in the format user@host
        /// </param>
        /// <exception cref="nAdminIllegalArgumentException">
        /// Thrown if the subject is an invalid format or null.
        /// </exception>
        private void checkNullSubject(String p_subject)
        {
            // Only null is rejected here; the user@host format is checked separately, and only on
            // the remove(String) path.
            if (p_subject == null)
            {
                throw new nAdminIllegalArgumentException("subject is null");
            }
        }
        /// <summary>
        /// Checks if the given subject is in the right format.
        /// </summary>
        /// <param name="p_subject">
        /// A subject in the format user@host
        /// </param>
        /// <exception cref="nAdminIllegalArgumentException">
        /// Thrown if the subject is an invalid format or null.
        /// </exception>
        private int checkMalformedSubject(String p_subject)
        {
            // Only the presence of '@' is checked, so "@host" or "user@" pass; the index is
            // returned for callers that split the subject.
            int n = p_subject.IndexOf("@");
            if (n == -1)
            {
                throw new nAdminIllegalArgumentException("malformed subject. Must be user@host");
            }
            return (n);
        }
        /// <summary>
        /// <para>
        /// Finds an ACL Entry with the given subject name. The subject name is returned
        /// as user@host. If the entry does not exist (i.e. no ACL entry exists for the
        /// given subject) nACLEntryNotFoundException is thrown
        /// </para>
        /// </summary>
        /// <exception cref="nAdminIllegalArgumentException">
        /// <para>
        /// Thrown if the subject given is null or the wrong format.
        /// </para>
        /// </exception>
        /// <exception cref="nACLEntryNotFoundException">
        /// <para>
        /// Thrown when no ACL Entry is found for the specified subject.
        /// </para>
        /// </exception>
        /// <param name="subject">The subject of the channel ACL</param>
        /// <seealso cref="nACLEntry.getSubject()" />
        public virtual nACLEntry find(String subject)
        {
            // The subject is passed through unchanged, so the lookup depends on the caller using
            // the same case as the stored key.
            checkNullSubject(subject);
            nACLEntry p_cle = (nACLEntry)myACL.find(subject);
            if(p_cle != null)
            {
                return p_cle;
            } else {
                throw new nACLEntryNotFoundException(subject);
            }
        }
        /// <summary>
        /// <para>
        /// Simple if statement to see if a subject is in the ACL
        /// </para>
        /// </summary>
        /// <exception cref="nAdminIllegalArgumentException">
        /// <para>Thrown when the subject passed is null/not right....etc....</para>	
        /// </exception>
        public virtual bool contains(String subject)
        {
            checkNullSubject(subject);
            // Unlike find(String), an absent subject yields false rather than an exception; only a
            // null subject throws.
            nACLEntry p_cle = (nACLEntry)myACL.find(subject);
            if(p_cle != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Searches the ACL for the specified entry using the subject in the entry. 
        /// </summary>
        /// <param name="entry">The entry to match</param>
        /// <returns>The matched entry</returns>
        /// <seealso cref="find(String)" />
        /// <exception cref="nAdminIllegalArgumentException">
        /// <para>
        /// Thrown when the entry passed is null...tricky bugger that!
        /// </para>
        /// </exception>
        /// <exception cref="nACLEntryNotFoundException">
        /// <para>
        /// Thrown when no abstarct ACL Entry is found for the specified subject.
        /// </para>
        /// </exception>
        public virtual nACLEntry find(nACLEntry entry)
        {
            if (entry == null)
            {
                throw new nAdminIllegalArgumentException("acl entry is null");
            }
            // Any failure in the lookup, including one raised by the list itself, is reported as
            // not found rather than passed on.
            try
            {
                nACLEntry p_cle = (nACLEntry)myACL.find(entry.getSubject());
                if ( p_cle != null)
                {
                    return p_cle;
                }
                throw new nACLEntryNotFoundException(entry.getSubject());
            } catch(Exception)
            {
                throw new nACLEntryNotFoundException(entry.getSubject());
            }
        }
        /// <summary>
        /// Gets the list of entries within the ACL
        /// </summary>
        /// <returns></returns>
        /// <seealso cref="nACLEntry" />
        public virtual System.Collections.IEnumerator getEntries()
        {
            // The enumerator runs over the live collection, so changing the ACL while enumerating
            // affects it.
            return myACL.Values.GetEnumerator();
        }
        /// <summary>
        /// Gets the entry at the given point in the ACL
        /// </summary>
        /// <param name="index">The index at which to get the entry</param>
        /// <returns></returns>
        /// <seealso cref="nACLEntry" />
        public virtual nACLEntry get(int index)
        {
            if(index < 0)
            {
                throw new nAdminIllegalArgumentException("Negative index value");
            }
            if(index >= myACL.Count)
            {
                throw new nAdminIllegalArgumentException("Index value > ACL size");
            } else {
                // ElementAt walks the collection, so looping over every index with get() costs
                // quadratic time on large ACLs.
                return (nACLEntry)myACL.ElementAt(index).Value;
            }
        }
        /// <summary>
        /// Gets the number of entries within the ACL
        /// </summary>
        /// <returns>The size of the list</returns>
        public virtual int size()
        {
            return myACL.Count;
        }
        /// <summary>
        /// Removes the ACL Entry from the given subject.
        /// </summary>
        /// <param name="subject">The name of the subject to remove</param>
        /// <exception cref="nAdminIllegalArgumentException">
        /// Thrown when the subject is null or mal-formed
        /// </exception>
        /// <exception cref="nACLEntryNotFoundException">
        /// Thrown when no ACL entry exists for the given subject
        /// </exception>
        public virtual void remove(String subject)
        {
            lock (this)
            {
                checkNullSubject(subject);
                checkMalformedSubject(subject);
                nACLEntry p_cle = (nACLEntry)myACL.find(subject);
                if (p_cle != null)
                {
                    myACL.Remove(subject);
                    hasChanged = true;
                    // setChanged only marks this observable; observers are not notified until
                    // notifyObservers is called.
                    setChanged();
                }
                else
                {
                    throw new nACLEntryNotFoundException(subject);
                }
            }
        }
        /// <summary>
        /// Removes the specified ACL entry.
        /// </summary>
        /// <seealso cref="nACLEntry.getSubject()" />
        /// <param name="entry">The ACL entry to remove</param>
        public virtual void remove(nACLEntry entry)
        {
            lock (this)
            {
                if (entry == null)
                {
                    throw new nAdminIllegalArgumentException("acl entry is null");
                }
                nACLEntry p_cle = (nACLEntry)myACL.find(entry.getSubject());
                if (p_cle != null)
                {
                    myACL.Remove(entry.getSubject());
                    hasChanged = true;
                    setChanged();
                }
                else
                {
                    throw new nACLEntryNotFoundException(entry.getSubject());
                }
            }
        }
        /// <summary>
        /// Entries are shared with the source list, not cloned, so later bit changes on one ACL
        /// show in the other.
        /// </summary>
        internal virtual void copy(nACL cpy)
        {
            lock (this)
            {
                // The list is cleared first, so on return this ACL holds only the copied entries.
                myACL.Clear();
                for (int x = 0; x < cpy.size(); x++)
                {
                    try
                    {
                        // Any entry that fails to add, for example a duplicate key, is skipped
                        // without notice.
                        myACL.Add(cpy.myACL.ElementAt(x).Key, (nACLEntry)cpy.myACL.ElementAt(x).Value);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Removes all of the entries from the ACL
        /// </summary>
        public virtual void removeAll()
        {
            lock (this)
            {
                // hasChanged is raised here, but setChanged is not called, unlike the other
                // mutators.
                hasChanged = true;
                myACL.Clear();
            }
        }

        /// <summary>
        /// Replaces the given ACL Entry in the Channel ACL. To make
        /// changes to the applied ACL on the Realm node, get a nACL
        /// object from nAdmin, and add/remove the ACL Entry you want,
        /// and then set the ACL for the Channel. Once you have made
        /// all the changes to the channel ACL you require you can
        /// replace the whole object on the Realm
        /// </summary>
        /// <seealso cref="nAdmin.setACLList(String,nACL)" />
        /// <param name="entry">The ACL entry to replace</param>
        public virtual void replace(nACLEntry entry)
        {
            lock (this)
            {
                if (entry == null)
                {
                    throw new nAdminIllegalArgumentException("acl entry is null");
                }
                nACLEntry p_cle = (nACLEntry)myACL.find(entry.getSubject());
                if (p_cle != null)
                {
                    // Only the permission bits move across, and the BitArray is shared with the
                    // passed entry, so later edits to that entry also change this one.
                    p_cle.myBitSet = entry.myBitSet;
                    hasChanged = true;
                    setChanged();
                }
                else
                {
                    throw new nACLEntryNotFoundException(entry.getSubject());
                }
            }
        }

        /// <summary>
        /// Adds a new ACL Entry to the ACL. To make
        /// changes to the applied ACL on the Realm node, get a nACL
        /// object from nAdmin, and add/remove the ACL Entry you want,
        /// and then set the ACL for the Channel. Once you have made
        /// all the changes to the channel ACL you require you can
        /// replace the whole object on the Realm
        /// </summary>
        /// <seealso cref="nAdmin.setACLList(String,nACL)" />
        /// <seealso cref="nACL.replace(nACLEntry)" />
        /// <param name="entry">The ACL entry to add</param>
        /// <exception cref="nAdminIllegalArgumentException">
        /// Thrown if the added entry is null
        /// </exception>
        /// <exception cref="nDuplicateACLEntryException">
        /// Thrown when an entry with the given subject already exists
        /// </exception>
        public virtual void add(nACLEntry entry)
        {
            lock (this)
            {
                if (entry == null)
                {
                    throw new nAdminIllegalArgumentException("ACL Entry is null");
                }
                try
                {
                    // The key is the entry's subject; a second entry with the same subject fails
                    // in Add.
                    myACL.Add(entry.getSubject(), entry);
                    hasChanged = true;
                    setChanged();
                }
                catch (Exception p_e)
                {
                    // Duplicates are recognised only by these exact exception messages; any other
                    // wording ends up as nBaseAdminException.
                    if ((p_e.Message.Equals("An entry with the same key already exists.") == true) ||
                        (p_e.Message.Equals("Duplicates not allowed") == true))
                    {
                        throw new nDuplicateACLEntryException(entry.getSubject());
                    }
                    throw new nBaseAdminException("Unknown exception thrown adding acl entry:" + entry.getSubject() +
                        ":" + p_e.Message);
                }
            }
        }

        /// <summary>
        /// Reading this clears every entry's own hasChanged flag and folds it into the list flag,
        /// so a second call reports only the list flag.
        /// </summary>
        internal bool changedShape()
        {
            for (int x = 0; x < myACL.Count; ++x)
            {
                nACLEntry ept = (nACLEntry)myACL.ElementAt(x).Value;
                if (ept.hasChanged == true)
                {
                    ept.hasChanged = false;
                    hasChanged = true;
                }
            }
            // hasChanged stays set after this call; only resetChange() clears it.
            return hasChanged;
        }

        internal virtual void resetChange()
        {
            hasChanged = false;
        }


        /// <summary>
        /// Merges the current ACL changes.
        /// </summary>
        /// <param name="changes">
        /// The ACL to merge
        /// </param>
        internal virtual void merge(nACL changes)
        {
            lock (this)
            {
                // Differences are applied through myManager, which sends each added, deleted or
                // changed entry to observers.
                myACL.merge(changes.myACL, myManager);
                // Wakes any thread waiting on this ACL's monitor for the merged state; the call is
                // valid only because it runs inside the lock.
                Monitor.PulseAll(this);
            }
        }

        internal virtual void sendToObservers(Object change)
        {
            setChanged();
            notifyObservers(change);
        }

        /// <summary>
        /// The supplied list is used directly, not copied, so the caller must not keep changing it.
        /// </summary>
        internal nACL(fSortedList<String, Object> acl)
        {
            myACL = acl;
            myManager = new Merge(this);
        }

        #region Merge

        internal class Merge : MergeManager
        {
            private nACL myACL;

            public Merge(nACL acl)
            {
                myACL = acl;
            }

            public virtual void deleted(Object obj)
            {
                myACL.sendToObservers(obj);
            }

            public virtual void added(Object obj)
            {
                myACL.sendToObservers(obj);
            }

            /// <summary>
            /// Entries whose bits are equal are left alone and produce no notification.
            /// </summary>
            public virtual void merge(Object original, Object newObj)
            {
                nACLEntry originalEntry = (nACLEntry)original;
                nACLEntry newEntry = (nACLEntry)newObj;

                // First check to see if the replacement or orginal has a different bit set
                if (!originalEntry.getBitSet().Equals(newEntry.getBitSet()))
                {
                    // The new entry's BitArray is taken over by reference, not copied.
                    originalEntry.myBitSet = newEntry.myBitSet;
                        
                    myACL.sendToObservers(originalEntry);
                }
            }
        }

        #endregion
    }
}
