/*
 * Carries a zone command, optionally with a zone's name and unique identifier, as a serializable
 * event. A sender builds it from a command and either an fZone or the two strings. performWrite
 * writes the base fields, the command, and then a long flag: 1 followed by both strings, or 0 with
 * no strings. performRead reads in the same order, so the two methods must change together.
 */
using System;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase.events;

namespace com.lanritro.nirvana.nAdmin.events
{
    class nZoneEvent : nSynchronous
    {
        private int command;
        private string zoneName;
        private string uniqueIdentifier;

        public const int ZONE_GET = 0;
        public const int ZONE_SET = 1;
        public const int ZONE_REMOVE = 2;
        internal const int ZONE_REPLACE = 3;

        /// <summary>
        /// Default constructor, required for the fEventSerialization
        /// </summary>
        public nZoneEvent()
            : base(112)
        {
        }
        public nZoneEvent(int command)
            : base(112)
        {
            this.command = command;
        }
        public nZoneEvent(int command, fZone zone)
            : base(112)
        {
            this.command = command;
            // A null zone leaves the name and identifier null, so performWrite sends the 0 flag
            // and no strings.
            if (zone != null)
            {
                this.zoneName = zone.getName();
                this.uniqueIdentifier = zone.getUniqueIdentifier();
            }
        }
        public nZoneEvent(int command, string zoneName, string uniqueIdentifier)
            : base(112)
        {
            this.command = command;
            this.zoneName = zoneName;
            this.uniqueIdentifier = uniqueIdentifier;
        }
        public void setZoneName(String zoneName)
        {
            this.zoneName = zoneName;
        }
        public void setUniqueIdentifier(String uniqueIdentifier)
        {
            this.uniqueIdentifier = uniqueIdentifier;
        }
        public String getUniqueIdentifier()
        {
            return uniqueIdentifier;
        }
        public String getZoneName()
        {
            return zoneName;
        }
        public int getCommand()
        {
            return command;
        }
        override public void performWrite(fEventOutputStream oos)
        {
            base.performWrite(oos);
            oos.writeInt(command);
            // Both strings must be set for either to be sent; if only one is set, neither is
            // written.
            if (zoneName != null && uniqueIdentifier != null)
            {
                oos.writeLong(1);
                oos.writeString(zoneName);
                oos.writeString(uniqueIdentifier);
            }
            else
            {
                oos.writeLong(0);
            }
        }
        override public void performRead(fEventInputStream ois)
        {
            base.performRead(ois);
            this.command = ois.readInt();
            // Any nonzero flag means both strings follow. On 0 the fields keep their prior values,
            // which are null on an instance from createInstance.
            if (ois.readLong() != 0)
            {
                zoneName = ois.readString();
                uniqueIdentifier = ois.readString();
            }
        }
        public override nEvent createInstance()
        {
            return new nZoneEvent();
        }
    }
}
