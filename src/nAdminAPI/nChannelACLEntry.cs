using System;
using System.Collections;
using com.lanritro.foundation.security;

namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// This class encapsulates the bitset containing the
    /// ACL permissions for a Channel.
    /// </summary>
    /// <seealso cref="nACLEntry" />
    /// <seealso cref="nQueueACLEntry" />
    public class nChannelACLEntry : nACLEntry
    {
        /* Channel permissions */
        private const int CHANNEL_ADMIN = 4;
        /// <summary>
        /// Channel bits follow the base bits 0 to 3 and sit at positions 4 to 11, within the 15-bit
        /// default array.
        /// </summary>
        private const int CHANNEL_PUB = 5;
        private const int CHANNEL_SUB = 6;
        private const int CHANNEL_PURGE = 7;
        private const int CHANNEL_JOIN = 8;
        private const int CHANNEL_LAST_EID = 9;
        private const int CHANNEL_POP = 10;
        private const int CHANNEL_NAMED = 11;
        /// <summary>
        /// Constructs the default ACL entry with the given user and host.
        /// All booleans are set to <code>false</code>
        /// </summary>
        /// <param name="name">
        /// The user name to connect to the Realm with.
        /// </param>
        /// <param name="host">
        /// The host name the user will be joining the Realm from.
        /// </param>
        public nChannelACLEntry(String name, String host)
            : base(name, host)
        {
        }
        /// <summary>
        /// Constructs the default ACL entry with the given subject (user@host).
        /// All booleans are set to <code>false</code>
        /// </summary>
        /// <param name="subject">The subject name in the format user@host</param>
        public nChannelACLEntry(String subject)
            : base(subject)
        {
        }

        /// <summary>
        /// Constructs an ACL entry for the specified subject and permissions
        /// </summary>
        /// <param name="subject">the subject (user@host) for the ACL entry</param>
        /// <param name="copy">the nACLEntry that has allowed permissions</param>
        /// <exception cref="nAdminIllegalArgumentException">
        /// Thrown when the subject is null or not in correct format
        /// </exception>
        public nChannelACLEntry(String subject, nACLEntry copy):
            base(subject)
        {
            // The permissions are copied, so later edits to either entry leave the other alone.
            myBitSet = (BitArray)copy.myBitSet.Clone();
        }
        /// <summary>
        /// Constructs the default ACL entry on the current user group.
        /// </summary>
        /// <param name="grp">The nSecurityGroup to base this entry on</param>
        public nChannelACLEntry(nSecurityGroup grp)
            : base(grp)
        {
        }
        /// <summary>
        /// Returns if the user can publish to a Channel
        /// </summary>
        /// <returns>
        /// <code>true</code> if this user can publish to a Channel
        /// </returns>
        public virtual bool canWrite()
        {
            return myBitSet.Get(CHANNEL_PUB);
        }

        /// <summary>
        /// Sets whether the user can publish on a Channel
        /// </summary>
        /// <param name="val">
        /// <para>
        /// A boolean value for the user. If <code>true</code> the user will be able to publish onto channels
        /// </para>
        /// </param>
        public virtual void setWrite(bool val)
        {
            set(CHANNEL_PUB, val);
            hasChanged = true;
        }
        /// <summary>
        /// Returns if the user can subscribe to a Channel
        /// </summary>
        /// <returns>
        /// <code>true</code> if this user can subscribe to a Channel
        /// </returns>
        public virtual bool canRead()
        {
            return myBitSet.Get(CHANNEL_SUB);
        }

        /// <summary>
        /// Sets whether the user can subscribe on a Channel
        /// </summary>
        /// <param name="val">
        /// <para>
        /// A boolean value for the user. If <code>true</code> the user will be able to subscribe to channels
        /// </para>
        /// </param>
        public virtual void setRead(bool val)
        {
            set(CHANNEL_SUB, val);
            hasChanged = true;
        }
        /// <summary>
        /// Returns if the user can purge a Channel
        /// </summary>
        /// <returns>
        /// <code>true</code> if this user can purge a Channel
        /// </returns>
        public virtual bool canPurge()
        {
            return myBitSet.Get(CHANNEL_PURGE);
        }

        /// <summary>
        /// Sets whether the user can purge a Channel
        /// </summary>
        /// <param name="val">
        /// <para>
        /// A boolean value for the user. If <code>true</code> the user will be able to purge a channel
        /// </para>
        /// </param>
        public virtual void setPurge(bool val)
        {
            set(CHANNEL_PURGE, val);
            hasChanged = true;
        }
        /// <summary>
        /// Returns if the user can pop events from the Channel
        /// using the {@link nSubscription#pop()} method
        /// </summary>
        /// <returns>
        /// <code>true</code> if the user can pop events on the subscription object
        /// </returns>
        public virtual bool canPop()
        {
            return myBitSet.Get(CHANNEL_POP);
        }

        /// <summary>
        /// Sets whether the user can pop from a Channel
        /// </summary>
        /// <param name="val">
        /// <para>
        /// A boolean value for the user. If <code>true</code> the user will be able to pop from the channel.
        /// </para>
        /// </param>
        public virtual void setPop(bool val)
        {
            set(CHANNEL_POP, val);
            hasChanged = true;
        }

        /// <summary>
        /// Returns if the user can get the last EID on the Channel
        /// </summary>
        /// <returns>
        /// <code>true</code> if this user can get the last EID from the channel
        /// </returns>
        /// <seealso cref="nSubscription.getLastEID()" />
        public virtual bool canGetLastEID()
        {
            return myBitSet.Get(CHANNEL_LAST_EID);
        }

        /// <summary>
        /// Sets whether the user can get the last EID on the Channel
        /// </summary>
        /// <param name="val">
        /// <para>
        /// A boolean value for the user. If <code>true</code> the user 
        /// will be able to get the last EID on the channel
        /// </para>
        /// </param>
        public virtual void setGetLastEID(bool val)
        {
            set(CHANNEL_LAST_EID, val);
            hasChanged = true;
        }
        /// <summary>
        /// Returns if the user can  use a Named subscription for the Channel
        /// </summary>
        /// <returns>
        /// <code>true</code> if this user can use named subscription on the channel
        /// </returns>
        public virtual bool canUseNamedSubscription()
        {
            return myBitSet.Get(CHANNEL_NAMED);
        }

        /// <summary>
        /// Sets whether the user can use named subscriptions on the Channel
        /// </summary>
        /// <param name="val">
        /// <para>
        /// A boolean value for the user. If <code>true</code> the user 
        /// will be able to use named subscriptions the channel
        /// </para>
        /// </param>
        public virtual void setUseNamedSubscription(bool val)
        {
            set(CHANNEL_NAMED, val);
            hasChanged = true;
        }
        /// <summary>
        /// Builds anonymous@localhost with no permissions; audit decoding uses it before applying
        /// bits.
        /// </summary>
        internal nChannelACLEntry()
        {
        }
        /// <summary>
        /// Constructs the ACL entry with the given user, host and permissions.
        /// </summary>
        /// <param name="name">
        /// The user name to connect to the Realm with
        /// </param>
        /// <param name="host">
        /// The host name the user will be joining the Realm from
        /// </param>
        /// <param name="bitset">
        /// The permissions of the entry
        /// </param>
        internal nChannelACLEntry(String name, String host, BitArray bitset)
            : base(name, host, bitset)
        {
        }
        /// <summary>
        /// <para>Constructs the Channel ACL Entry on the given user (user@host)
        /// with the given permissions</para>
        /// </summary>
        /// <exception cref="nAdminIllegalArgumentException">
        /// User/Host values passed are invalid
        /// </exception>
        /// <param name="subject">The <code>user</code> in form user@host
        /// </param>
        /// <param name="bitset">The permissions of the entry</param>
        internal nChannelACLEntry(String subject, BitArray bitset)
            : base(subject, bitset)
        {
        }
        /// <summary>
        /// Constructs the Channel ACL Entry from the given group and permissions
        /// </summary>
        /// <param name="grp">the group to construct the channel entry from</param>
        /// <param name="bitset">the permissions of the entry</param>
        internal nChannelACLEntry(nSecurityGroup grp, BitArray bitset)
            : base(grp, bitset)
        {
        }

        /// <summary>
        /// Wraps the raw group in an nSecurityGroup through the base constructor.
        /// </summary>
        internal nChannelACLEntry(fAclGroup grp, BitArray bitset)
            : base(grp, bitset)
        {
        }
    }
}
