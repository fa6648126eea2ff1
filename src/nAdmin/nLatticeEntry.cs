/*
 * Records one realm name with an online flag, as held in a lattice member's entry list. Entries
 * compare and match by name, against another entry or a plain string, using string.CompareTo; any
 * other type compares as -1. The flag changes only through setOnline and setOffline. Serialization
 * writes the name and then the flag, and reads them back in that order.
 */
using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nAdmin
{
    public sealed class nLatticeEntry
    {
        private string myName;
        private bool online;

        public nLatticeEntry()
        {
		
        }

        public nLatticeEntry(string name,bool state)
        {
            online = state;
            myName = name;
        }

        public string Name => myName;

        public bool isOnline()
        {
            return online;
        }

        /// <summary>
        /// Comparisons against a long always report not-less and not-equal.
        /// </summary>
        public bool lessThan(long aLong)
        {
            return false;
        }

        public new bool Equals(long aLong)
        {
            return false;
        }

        public bool lessThan(object item)
        {
            return compare(item) < 0;
        }

        public override bool Equals(object item)
        {
            return 0 == compare(item);
        }

        private int compare(object item)
        {
            if (item is nLatticeEntry lEnt)
            {
                return myName.CompareTo(lEnt.Name);
            }
            if (item is string str)
            {
                return myName.CompareTo(str);
            }
            return -1;
        }

        public void setOnline()
        {
            online = true;
        }

        public void setOffline()
        {
            online = false;
        }

        public void writeExternal(fEventOutputStream oss)
        {
            oss.writeString(myName);
            oss.writeBoolean(online);
        }

        public void readExternal(fEventInputStream iss)
        {
            myName = iss.readString();
            online = iss.readBoolean();
        }
    }
}
