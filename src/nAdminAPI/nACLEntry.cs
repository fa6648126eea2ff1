using System;
using System.Collections;

using com.lanritro.foundation.security;
using com.lanritro.nirvana.client;

namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// Simple encapsulation class for an ACL entry (person and host)
    /// </summary>
    public class nACLEntry
    {
        /// <summary>
        /// Bit positions 0 to 3 are the base permissions shared by all entry kinds; subclasses use
        /// positions from 4 upwards.
        /// </summary>
        private const int ACL_ADD = 0;
        private const int ACL_REMOVE = 1;
        private const int ACL_LIST = 2;
        private const int ACL_ADMIN = 3;

        protected internal String myName;
        protected internal String myHost;
        /// <summary>
        /// Holds 15 bits when built by the public constructors; convertBitMap packs them into a
        /// long with bit i worth 2^i.
        /// </summary>
        protected internal BitArray myBitSet;
        protected internal nSubject mySubject;
        protected internal bool hasChanged;

        /// <summary>
        /// Constructs the default ACL entry with the given user and host.
        /// All booleans are set to <code>false</code>
        /// </summary>
        /// <param name="name">
        /// The user name to connect to the Realm with
        /// </param>
        /// <param name="host">
        /// The host name the user will be joining the Realm from
        /// </param>
        /// <exception cref="nAdminIllegalArgumentException">
        /// Thrown when name or host are null
        /// </exception>
        public nACLEntry(String name, String host)
        {
            if (name == null)
            {
                throw new nAdminIllegalArgumentException("name is null");
            }
            if (host == null)
            {
                throw new nAdminIllegalArgumentException("host is null");
            }
            // Name and host are lower-cased for getHost and Name, but the subject is built from
            // the original case, and getSubject(), which is the ACL key, comes from that subject.
            myName = name.ToLower();
            myHost = host.ToLower();
            mySubject = new nSubject(new fSubject(name,host));
            myBitSet = new BitArray(15);
        }

        /// <summary>
        /// Constructs the default ACL entry with the full subject (user@host).
        /// All booleans are set to <code>false</code>
        /// </summary>
        /// <param name="subject">
        /// The subject in the format user@host
        /// </param>
        /// <exception cref="nAdminIllegalArgumentException">
        /// Thrown when subject is null or not in correct format
        /// </exception>
        public nACLEntry(String subject) : this(subject, new BitArray(15))
        {            
        }

        /// <summary>
        /// Constructs the default ACL entry with the given group.
        /// All booleans are set to <code>false</code>
        /// </summary>
        /// <param name="grp">
        /// The group to construct the object from
        /// </param>
        public nACLEntry(nSecurityGroup grp)
        {
            // Group entries have no host, so getHost returns null for them.
            myName = grp.getName();
            mySubject = grp;
            myBitSet = new BitArray(15);
        }

        /// <summary>
        /// Constructs the default ACL entry with the given group and given bitset.
        /// </summary>
        /// <param name="grp">
        /// The group to construct the object from
        /// </param>
        /// <param name="bs">
        /// The permissions of the entry
        /// </param>
        public nACLEntry(nSecurityGroup grp,BitArray bs)
        {
            myName = grp.getName();
            mySubject = grp;
            // The BitArray is kept by reference, not copied.
            myBitSet = bs;
        }

        /// <summary>
        /// Constructs the default ACL entry with the given group and given BitArray.
        /// </summary>
        /// <param name="grp">
        /// The group to construct the object from
        /// </param>
        /// <param name="bs">
        /// The permissions of the entry
        /// </param>
        public nACLEntry(fAclGroup grp, BitArray bs)
        {
            myName = grp.getName();
            mySubject = new nSecurityGroup(grp);
            myBitSet = bs;
        }

        /// <summary>
        /// Returns the subject of the ACL Entry
        /// </summary>
        /// <returns>The subject of the ACL entry name</returns>
        public virtual String getSubject()
        {
            return mySubject.getSubject().Name;
        }

        public virtual String Name
        {
            get
            {
                return myName;
            }
        }

        /// <summary>
        /// Returns the host of the ACL Entry
        /// </summary>
        /// <returns>The host from the ACL entry</returns>
        public virtual String getHost()
        {
            return myHost;
        }

        /// <summary>
        /// Returns if the user can see or modify objects within
        /// the namespace of the Realm.
        /// </summary>
        /// <returns>
        /// <code>true</code> if the user can add/edit channels and queues within the Realm
        /// </returns>
        public virtual bool canModify()
        {
            // Modify counts only when both add and remove bits are set; if one is set alone,
            // canModify reports false.
            return myBitSet.Get(ACL_ADD) && myBitSet.Get(ACL_REMOVE);
        }

        /// <summary>
        /// Sets whether the user can add/remove/edit
        /// objects within store.
        /// </summary>
        /// <param name="val">
        /// A boolean stating if the user can remove/edit objects
        /// </param>
        public virtual void setModify(bool val)
        {
            set(ACL_ADD, val);
            set(ACL_REMOVE, val);
            hasChanged = true;
        }

        /// <summary>
        /// Returns if the user can see what channels/queue the Realm
        /// are aware of.
        /// </summary>
        /// <returns>
        /// <code>true</code> if the user can list objects
        /// within the namespace of the Realm.
        /// </returns>
        public virtual bool canList()
        {
            return myBitSet.Get(ACL_LIST);
        }

        /// <summary>
        /// Sets whether the user can see the objects (channels and queues) 
        /// associated with the Realm
        /// </summary>
        /// <param name="val">A boolean stating if the user can see new objects</param>
        public virtual void setList(bool val)
        {
            set(ACL_LIST, val);
            hasChanged = true;
        }
        /// <summary>
        /// Returns if this user can launch admin APIs
        /// </summary>
        /// <returns>
        /// <code>true</code> if the user can use {@link nAdmin}
        /// </returns>
        public virtual bool hasFullPrivileges()
        {
            return myBitSet.Get(ACL_ADMIN);
        }

        /// <summary>
        /// Sets whether this user can launch admin APIs
        /// </summary>
        /// <param name="val">
        /// <para>
        /// A boolean value for the user. If <code>true</code> the user will have
        /// full privileges
        /// </para>
        /// </param>
        public virtual void setFullPrivileges(bool val)
        {
            set(ACL_ADMIN, val);
            hasChanged = true;
        }

        /// <summary>
        /// Checks if the ACL Entry is lass than the given long.
        /// Note: This method always returns false
        /// </summary>
        /// <returns>
        /// <code>false</code>
        /// This method always returns false.
        /// </returns>
        public virtual bool lessThan(long aLong)
        {
            // Always false, whatever the argument.
            return false;
        }

	    /// <summary>
        /// Inteface defined. Can be ignored for normal client use. *
        /// </summary>
        /// <param name="aLong">
        /// A long
        /// </param>
        public bool Equals(long aLong)
        {
            // Always false; this overload does not take part in object equality.
            return false;
        }

        /// <summary>
        /// Inteface defined. Can be ignored for normal client use. *
        /// </summary>
        /// <param name="item">
        /// An item to compare to
        /// </param>
        /// <returns>
        /// True if the equal *
        /// </returns>
        public virtual bool lessThan(Object item)
        {
            return compare(item) < 0;
        }

        /// <summary>
        /// Inteface defined. Can be ignored for normal client use. *
        /// </summary>
        /// <param name="item">
        /// An item to compare to
        /// </param>
        /// <returns>
        /// True if the equal
        /// </returns>
        public override bool Equals(Object item)
        {
            // Equality compares subject names only, with strings as well as entries; GetHashCode
            // is not overridden to match.
            return compare(item) == 0;
        }

        protected internal virtual BitArray getBitSet()
        {
            return myBitSet;
        }

        protected internal nACLEntry(String name, String host, BitArray bitset)
        {
            myName = name;
            myHost = host;
            // The subject is joined here without lower-casing and without checking either part for
            // null.
            mySubject = new nSubject(new fSubject(myName + "@" + myHost));
            myBitSet = bitset;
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
        protected internal virtual void checkNullSubject(String p_subject)
        {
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
        protected internal virtual int checkMalformedSubject(String p_subject)
        {
            int n = p_subject.IndexOf("@");
            if (n == -1)
            {
                throw new nAdminIllegalArgumentException("malformed subject. Must be user@host");
            }
            return (n);
        }
        protected internal virtual void checkInvalidUserAndHost()
        {
            // Empty values are rejected here because "@host" and "user@" pass the '@' check.
            if (myName == null || myName.Equals(""))
            {
                throw new nAdminIllegalArgumentException("invalid user name given in subject");
            }
            if (myHost == null || myHost.Equals(""))
            {
                throw new nAdminIllegalArgumentException("invalid host name given in subject");
            }
        }
        protected internal nACLEntry(String subject, BitArray bitset)
        {
            checkNullSubject(subject);
            int n = checkMalformedSubject(subject);
            mySubject = new nSubject(new fSubject(subject));
            try
            {
                // n is the '@' index in the raw subject, so this assumes mySubject.ToString()
                // returns that same text.
                myName = mySubject.ToString().Substring(0, n);
            }
            catch (Exception)
            {
                throw new nAdminIllegalArgumentException("invalid user name given in subject");
            }
            try
            {
                myHost = mySubject.ToString().Substring(n + 1);
            }
            catch (Exception)
            {
                throw new nAdminIllegalArgumentException("invalid host name given in subject");
            }
            checkInvalidUserAndHost();
            myBitSet = bitset;
        }

        protected internal virtual void set(int bit, bool value)
        {
            if (value)
            {
                myBitSet.Set(bit, true);
            }
            else
            {
                myBitSet.Set(bit, false);
            }
        }
        /// <summary>
        /// Constructs the default ACL entry for anonymous@localhost
        /// with all ACL perms as false
        /// </summary>
        protected internal nACLEntry()
        {
            myName = "anonymous";
            myHost = "localhost";
            mySubject = new nSubject(new fSubject(myName + "@" + myHost));
            myBitSet = new BitArray(15);
        }
        private int compare(Object item)
        {
            if (item is String)
            {
                return mySubject.getName().CompareTo((String)item);
            }
            else if (item is nACLEntry)
            {
                return mySubject.getName().CompareTo(((nACLEntry)item).mySubject.getName());
            }
            // Any other type compares as less, so Equals is false for it.
            return -1;
        }
        /// <summary>
        /// Allows a user to set the privileges with a supplied permission value,
        /// where each set bit of the value grants the privilege at that bit position.
        /// </summary>
        /// <param name="permValue">Value of permission</param>
        public virtual void setPermissions(long permValue)
        {
            // i is an int, so after 31 shifts it wraps and later masks no longer match the bits of
            // a long; a value above 2^31 is not fully applied.
            int i = 1;
            // Bits are only ever set here, never cleared, so permissions already present are kept.
            for (int x = 0; x < 63; ++x)
            {
                long val = permValue & i;
                if(val != 0)
                {
                    // Setting an index past myBitSet.Length throws, so permValue must fit within
                    // the array's length, which is 15 bits for default entries.
                    this.myBitSet.Set(x, true);
                }
                i <<= 1;
            }
        }
        protected internal static long getPermission(nACLEntry ent)
        {
            return ent.convertBitMap();
        }
        /// <summary>
        /// Internal method to convert the bitset to a long.
        /// </summary>
        /// <returns>
        /// The long value of the bit set.
        /// </returns>
        protected internal virtual long convertBitMap()
        {
            // Worked example: bits 0, 2 and 5 set give 1 + 4 + 32 = 37.
            long baseValue = 1;
            long priv = 0;
            for (int i = 0; i < myBitSet.Length; i++)
            {
                if (myBitSet.Get(i))
                {
                    priv = priv | baseValue;
                }
                baseValue = baseValue * 2;
            }

            return priv;
        }

        /// <summary>
        /// Returns the cross-platform bitset representation
        /// of the acl entry.
        /// </summary>
        /// <returns></returns>
        public virtual BitArray getBitset()
        {
            return myBitSet;
        }

        public virtual nACLEntry clone()
        {
            nACLEntry e = null;
            try
            {
                // Group entries are cloned from their group; any other entry is rebuilt from its
                // subject string.
                if (mySubject is nSecurityGroup)
                {
                    e = new nACLEntry((nSecurityGroup)mySubject);
                }
                else
                {
                    e = new nACLEntry(this.getSubject());
                }
            }
            catch (nAdminIllegalArgumentException)
            {
            }
            e.myName = this.myName;
            e.myHost = this.myHost;
            // The bits are copied so that the clone and the original can be edited independently.
            e.myBitSet = (BitArray)myBitSet.Clone();
            e.hasChanged = hasChanged;
            return e;
        }

        public virtual bool isGroup()
        {
            return mySubject.getSubject().isGroup();
        }
    }
}
