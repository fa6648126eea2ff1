namespace com.lanritro.nirvana.nAdmin.events
{

    using System;
    using com.lanritro.foundation.io;
    using com.lanritro.foundation.security;
    using com.lanritro.nirvana.nbase.events;

    /// <summary>	This event allows a client to manage the ACL entries for a realm, 
    /// channel of queue on a realm server.
    /// </summary>
    public class nACLEntryRequests:nSynchronous
    {
        /// <summary>	Sub flag to identify this as a add acl command </summary>
        public const byte sAdd = 0;
        /// <summary>	Sub flag to identify this as a modify acl command </summary>
        public const byte sMod = 1;
        /// <summary>	Sub flag to identify this as a delete acl command </summary>
        public const byte sDel = 2;
        /// <summary>	Internal flag for setting channel based ACLs </summary>
        private const byte sChannels = 1;
        /// <summary>	Internal flag for setting queue based ACLs </summary>
        private const byte sQueues = 2;
        /// <summary>	Internal flag for setting P2P based ACLs </summary>
        private const byte sP2P = 4;
        /// <summary>
        /// Flag bit for realm-level ACLs. The type flag is a bit set, so channels (1) and queues
        /// (2) can combine to 3, but realm (8) replaces whatever was set before it.
        /// </summary>
        private const byte sRealm = 8;
        /// <summary>	Stores the chosen action to perform </summary>
        private byte myCommand;
        /// <summary>	The new ACL entries to be used in an action </summary>
        private fAclEntry[] myEntries;
        /// <summary>	The channel/queue name for this action </summary>
        private String[] myNodes;
        /// <summary>	Internal variable used to store the above&#039;s flags </summary>
        private byte myTypeFlag;

        /// <summary>	Constructor for a ACL Request package
        /// 
        /// </summary>
        /// <param name="command">The command to perform
        /// </param>
        /// <param name="entries">An array of ACL entries to perform the command on
        /// </param>
        /// <param name="nodes">The channel/queue names this command refers to
        /// </param>
        /// <param name="channels">If true this command refers to a channel ACL
        /// </param>
        /// <param name="queues">If true this command refers to a queue ACL
        /// </param>
        /// <param name="realm">If true this command refers to a realm ACL
        /// </param>
        public nACLEntryRequests(byte command, fAclEntry[] entries, String[] nodes, bool channels, bool queues, bool realm)
            : base(49)
        {
            this.myCommand = command;
            this.myEntries = entries;
            this.myNodes = nodes;
            if (channels)
            {
                myTypeFlag = sChannels;
            }
            if (queues)
            {
                // Added rather than assigned so that channels plus queues gives 1 + 2 = 3. This
                // only works because sQueues is never already set at this point.
                myTypeFlag = (byte)(myTypeFlag + sQueues);
            }
            // Assigned rather than added, so realm=true discards the channel and queue bits. For
            // example, channels, queues and realm all true give a flag of 8, not 11.
            if(realm)
            {
                myTypeFlag = sRealm;
            }
        }
        /// <summary>
        /// Empty instance for the factory, with every field left unset until performRead fills it.
        /// </summary>
        public nACLEntryRequests()
            : base(49)
        {
        }
        /// <summary>
        /// Despite the "set" names, these accessors only test bits in the type flag that was read
        /// or built. The masks 1, 2, 4 and 8 match sChannels, sQueues, sP2P and sRealm.
        /// </summary>
        public bool setChannels()
        {
            return ((myTypeFlag & sChannels) != 0);
        }
        public bool setQueues()
        {
            return ((myTypeFlag & sQueues) != 0);
        }
        public bool setP2P()
        {
            return ((myTypeFlag & sP2P) != 0);
        }
        public bool setRealm()
        {
            return ((myTypeFlag & sRealm) != 0);
        }
        public fAclEntry[] getEntries()
        {
            return myEntries;
        }
        public byte getCommand()
        {
            return myCommand;
        }
        public String[] getNodes()
        {
            return myNodes;
        }
        public override nEvent createInstance()
        {
            return new nACLEntryRequests();
        }
        /// <summary>
        /// The field order must mirror performWrite exactly: command, type flag, entry count,
        /// entries, node count, nodes.
        /// </summary>
        public override void  performRead(fEventInputStream ois)
        {
            base.performRead(ois);
            myCommand = ois.readByte();
            myTypeFlag = ois.readByte();
            // The counts are read as shorts and sized from the stream. A count of zero gives an
            // empty entries array.
            int len = ois.readShort();
            myEntries = new fAclEntry[len];
            for (int i = 0; i < len; i++)
            {
                myEntries[i] = new fAclEntry();
                myEntries[i].readExternal(ois);
            }
            int len2 = ois.readShort();
            // A node count of zero leaves myNodes null rather than empty, which matches how
            // performWrite encodes a null array.
            if (len2 != 0)
            {
                myNodes = new String[len2];
                for (int i = 0; i < myNodes.Length; i++)
                {
                    myNodes[i] = ois.readString();
                }
            }
        }
        public override void  performWrite(fEventOutputStream oos)
        {
            base.performWrite(oos);
            oos.writeByte(myCommand);
            oos.writeByte(myTypeFlag);
            // myEntries must not be null here, and the count is truncated to a short.
            oos.writeShort((short)myEntries.Length);
            for (int i = 0; i < myEntries.Length; i++)
            {
                // Group subjects are rebuilt as plain fAclGroup entries with the same name and
                // privileges before writing. Note that this replaces the caller's array elements
                // in place.
                if (myEntries[i].getSubject().isGroup())
                {
                    myEntries[i] = new fAclEntry(new fAclGroup(myEntries[i].getSubject().getName()), myEntries[i].getPriv());
                }
                myEntries[i].writeExternal(oos);
            }
            // A null node array is written as count 0, so null and empty arrays cannot be told
            // apart after a round trip.
            if (myNodes == null)
            {
                oos.writeShort((short)0);
            }
            else
            {
                oos.writeShort((short)myNodes.Length);
                for (int i = 0; i < myNodes.Length; i++)
                {
                    oos.writeString(myNodes[i]);
                }
            }
        }
    }
}
