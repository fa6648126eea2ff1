using System;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nAdmin
{
    /// <summary>
    /// Remote interest in a channel, identified by channel name, with send, receive, dynamic and
    /// interest flags.
    /// </summary>
    public class nRemoteInterestEntry : fExternalable
    {
        public bool CanSend { get; set; }
        public bool CanReceive { get; set; }
        public bool IsDynamic { get; set; }
        private String channelName;
        protected bool hasInterest;

        /// <summary>
        /// Used only for deserialisation via readEntry, leaving the channel name null until
        /// readExternal.
        /// </summary>
        protected nRemoteInterestEntry()
        {
            // for externalizable
        }

        /**
         * Creates a Remote Interest Entry.
         *
         * @param channelName The full name of the channel for remote match. Channel cannot be null
         * @param canSend Whether the Remote Interest entry will forward packets to remote realm
         * @param canReceive Whether the Remote Interest entry will be willing to receive packets
         */


        public nRemoteInterestEntry(String channelName, bool canSend, bool canReceive) : this(
            channelName, canSend, canReceive, false)
        {
        }

        /**
        * Creates a Remote Interest Entry.
        *
        * @param channelName The full name of the channel for remote match. Channel cannot be null
        * @param canSend Whether the Remote Interest entry will forward packets to remote realm
        * @param canReceive Whether the Remote Interest entry will be willing to receive packets
        */

        public nRemoteInterestEntry(String channelName, bool canSend, bool canReceive, bool isDynamic)
        {
            // Hashing and equality depend on the channel name, so it must be non-null.
            if (channelName == null)
            {
                throw new NullReferenceException("Remote Interest Entries cannot have a null channel name");
            }
            this.channelName = channelName;
            this.CanSend = canSend;
            this.CanReceive = canReceive;
            this.IsDynamic = isDynamic;
        }

        protected nRemoteInterestEntry(nRemoteInterestEntry entry) : this(entry.channelName, entry.CanSend,
            entry.CanReceive, entry.IsDynamic)
        {
            this.hasInterest = entry.hasInterest;
        }


        public String getChannelName()
        {
            return channelName;
        }

        public override int GetHashCode()
        {
            return channelName.GetHashCode();
        }

        /// <summary>
        /// Entries are equal when they name the same channel, as GetHashCode hashes the name.
        /// </summary>
        public override bool Equals(Object o)
        {
            if (o == null)
                return false;
            return o is nRemoteInterestEntry && channelName.Equals(((nRemoteInterestEntry) o).getChannelName());
        }


        /// <summary>
        /// Bit 1 send, 2 receive, 4 dynamic, 8 interest; e.g. send and receive with interest packs
        /// to 1+2+8 = 11.
        /// </summary>
        protected void readState(long bitmask)
        {
            this.CanSend = ((bitmask & 0x00000001) != 0);
            this.CanReceive = ((bitmask & 0x00000002) != 0);
            this.IsDynamic = ((bitmask & 0x00000004) != 0);
            this.hasInterest = ((bitmask & 0x00000008) != 0);
        }

        protected long packState()
        {
            long bitmask = 0x00000000;
            if (CanSend)
                bitmask = bitmask + 0x00000001;
            if (CanReceive)
                bitmask = bitmask + 0x00000002;
            if (IsDynamic)
                bitmask = bitmask + 0x00000004;
            if (hasInterest)
                bitmask = bitmask + 0x00000008;
            return bitmask;
        }

        public static nRemoteInterestEntry readEntry(fEventInputStream eis)
        {
            nRemoteInterestEntry rie = new nRemoteInterestEntry();
            rie.readExternal(eis);
            return rie;
        }

        /// <summary>
        /// The state is written as a long after the channel name, and readExternal reads it back in
        /// that order.
        /// </summary>
        public virtual void writeExternal(fEventOutputStream eventOutputStream)
        {
            eventOutputStream.writeString(getChannelName());
            eventOutputStream.writeLong(packState());
        }

        public virtual void readExternal(fEventInputStream eventInputStream)
        {
            channelName = eventInputStream.readString();
            readState(eventInputStream.readLong());
        }
    }
}
