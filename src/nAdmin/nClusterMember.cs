/*
 * Describes one realm in a cluster: its name, an optional site name, whether it can be master,
 * whether it is the prime site, and a one-byte unique realm id. Members compare and are equal by
 * realm name, either against another member or against a plain string, so lists can be searched by
 * name. writeExternal and readExternal share one wire layout: the name, then a flag byte, then
 * only the optional fields that the flags announce, read back in the same order.
 */
using System;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nAdmin
{
    public sealed class nClusterMember : fBaseTransportObject
    {
        private string myRealmName;
        private string mySiteName;
        private bool _canBeMaster;
        private bool _isPrimeSite;
        private byte myUniqueRealmId;

        public nClusterMember()
        {
		
        }

        public nClusterMember(string name, bool canMaster)
        {
            myRealmName = name;
            _canBeMaster = canMaster;
        }

        public nClusterMember(string name, bool canMaster, byte uniqueRealmId)
        {
            myRealmName = name;
            _canBeMaster = canMaster;
            myUniqueRealmId = uniqueRealmId;
        }

        public string Name => myRealmName;

        public string getSiteName()
        {
            return mySiteName;
        }

        public void setSiteName(string siteName)
        {
            mySiteName = siteName;
        }

        public bool canBeMaster()
        {
            return _canBeMaster;
        }

        public byte getUniqueRealmId()
        {
            return myUniqueRealmId;
        }

        public void setUniqueRealmId(byte myUniqueRealmId)
        {
            this.myUniqueRealmId = myUniqueRealmId;
        }

        public bool isPrimeSite()
        {
            return _isPrimeSite;
        }

        public void setPrimeSite(bool primeSite)
        {
            _isPrimeSite = primeSite;
        }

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

        /// <summary>
        /// Another member is compared through its name string, using string.CompareTo on this
        /// member's name. Any other type gives -1, so Equals is false for it and lessThan is true.
        /// </summary>
        private int compare(object item)
        {
            if (item is nClusterMember cMbr)
            {
                return compare(cMbr.myRealmName);
            }
            if (item is string str)
            {
                return myRealmName.CompareTo(str);
            }
            return -1;
        }

        /// <summary>
        /// Flag bits are 1 for can be master, 2 for a site name that follows, 4 for prime site and
        /// 8 for a unique id that follows; the id is written only when it is not 0xFF. Example:
        /// master-capable, site set, not prime, id 5 gives 1+2+8 = 11, so the output is the name,
        /// byte 11, the site, then byte 5. The Synchronized attribute locks on this instance while
        /// it writes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void writeExternal(fEventOutputStream oos)
        {
            oos.writeString(myRealmName);
            byte flag = 0;
            if (_canBeMaster)
                flag = 1;
            if (mySiteName != null)
                flag += 2;
            if (_isPrimeSite)
                flag += 4;
            if (myUniqueRealmId != 0xFF)
                flag += 8;
            oos.writeByte(flag);
            if (mySiteName != null)
                oos.writeString(mySiteName);
            if (myUniqueRealmId != 0xFF)
                oos.writeByte(myUniqueRealmId);
        }

        /// <summary>
        /// Reads in the order writeExternal wrote. When bit 8 is clear the unique id is left as it
        /// was, which is 0 on a freshly constructed member.
        /// </summary>
        public void readExternal(fEventInputStream ois)
        {
            myRealmName = ois.readString();
            byte flags = ois.readByte();
            _canBeMaster = ((flags & 1) != 0);
            if ((flags & 2) != 0)
                mySiteName = ois.readString();
            else
                mySiteName = null;
            _isPrimeSite = ((flags & 4) != 0);
            if ((flags & 8) != 0)
                myUniqueRealmId = ois.readByte();
        }
    }
}
