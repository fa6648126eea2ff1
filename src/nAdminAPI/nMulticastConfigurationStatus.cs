/*
 * Holds a point-in-time copy of one multicast interface's counters, taken from an nMulticastStatus
 * when constructed; later changes reach it only through the protected internal setters.
 * nMulticastConfiguration keeps these in its myInstances array, appending with putInstance and
 * looking one up by getMulticastName in findInstance, so the multicast name is the key that
 * identifies an instance.
 */
using System;

using com.lanritro.nirvana.nbase;

namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// Class that contains the status of a Multicast Configuration
    /// </summary>
    public class nMulticastConfigurationStatus
    {
        private int myBytesSent;
        private String myMulticastName;
        private int myResetsSent;
        private int myRetransmittedPackets;
        private int myTotalPacketsSent;
        private int myUnAckedPacketQueueSize;
        /// <summary>
        /// Filled from getConnectedClients and exposed as getCurrentClientCount, so the field,
        /// getter and source names differ.
        /// </summary>
        private int myCurrentCount;
        /// <summary>
        /// Has no setter; it changes only when a new instance is built from a fresh
        /// nMulticastStatus.
        /// </summary>
        private String myResourceName;

        /// <summary>
        /// Copies each value once; the object keeps no reference to ms, so it does not follow later
        /// changes to the source status.
        /// </summary>
        protected internal nMulticastConfigurationStatus(nMulticastStatus ms) 
        {
            myBytesSent = ms.getBytesSent();
            myMulticastName = ms.getMulticastName();
            myResetsSent = ms.getResetsSent();
            myRetransmittedPackets = ms.getRetransmittedPackets();
            myTotalPacketsSent = ms.getTotalPacketsSent();
            myUnAckedPacketQueueSize = ms.getUnackedPacketQueueSize();
            myCurrentCount = ms.getConnectedClients();
            myResourceName = ms.getResourceName();
        }

        public int getBytesSent() {
            return myBytesSent;
        }
        protected internal void setBytesSent(int myBytesSent) 
        {
            this.myBytesSent = myBytesSent;
        }

        public String getMulticastName() {
            return myMulticastName;
        }
        /// <summary>
        /// findInstance matches on this name, so changing it changes which lookup finds this
        /// instance.
        /// </summary>
        protected internal void setMulticastName(String myMulticastName) 
        {
            this.myMulticastName = myMulticastName;
        }

        public int getResetsSent() {
            return myResetsSent;
        }
        protected internal void setResetsSent(int myResetsSent) 
        {
            this.myResetsSent = myResetsSent;
        }

        public int getRetransmittedPackets() {
            return myRetransmittedPackets;
        }
        protected internal void setRetransmittedPackets(int myRetransmittedPackets)
        {
            this.myRetransmittedPackets = myRetransmittedPackets;
        }

        public int getTotalPacketsSent() {
            return myTotalPacketsSent;
        }
        protected internal void setTotalPacketsSent(int myTotalPacketsSent) 
        {
            this.myTotalPacketsSent = myTotalPacketsSent;
        }

        public int getUnAckedPacketQueueSize() {
            return myUnAckedPacketQueueSize;
        }
        protected internal void setUnAckedPacketQueueSize(int myUnAckedPacketQueueSize) 
        {
            this.myUnAckedPacketQueueSize = myUnAckedPacketQueueSize;
        }

        public String getResourceName() 
        {
            return myResourceName;
        }

        public int getCurrentClientCount() {
            return myCurrentCount;
        }
        protected internal void setCurrentClientCount(int connectedClients) 
        {
            this.myCurrentCount = connectedClients;
        }
    }
}
