using System;
using System.Linq;
using System.Threading;

using com.lanritro.foundation.drivers.configuration;
using com.lanritro.nirvana.client;
using com.lanritro.foundation.fbase;

using com.lanritro.nirvana.nbase;

namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// Admin view of one multicast interface; changes made through the setters take effect only
    /// after convert() sends them to the server.
    /// </summary>
    public class nMulticastConfiguration : nBaseInterface
    {
        public static String[] DigestNames = fMulticastConfig.sDigestNames;
        public static String[] EncryptionLevel = fMulticastConfig.sEncryptionName;

        private String myMulticastAddress;

        private int myOutstandingPacketsQueueSize;

        private int myAckWindowSize;

        private long myClientEstablishmentTimeout;

        private int myServerUnAckedWindowSize;
        private int myRotateEncryptionKeyCount;
        private int myRotateEncryptionKeyTime;
        private byte myCRCType;
        private byte myEncryptionLevel;

        private int myFlusherInterval;
        private int myKeepAliveInterval;
        private int maxOutstandingPackets;


        private int myPeakTime;
        private int myPeakTimeIntervals;
        private int myPeakTimeDelay;
        private int myPeakTimeThreshold;
        private byte myMulticastUse;
        private byte myMode;

        protected internal nMulticastConfigurationStatus[] myInstances;

        private int myPacketSize;
        private byte myQOS;
        private int myAdapterBufferSize;
        private int myUniqueSessionIDSize;
        private short myTTL;

        public nMulticastConfiguration(String multicastAddress, String adapter)
            : this(multicastAddress, adapter, true)
        {
        }

        public nMulticastConfiguration(String multicastAddress, String adapter, bool enabled)
            : this("unassigned", "multicast", adapter, multicastAddress, enabled)
        {
        }

        /// <summary>
        /// Autostart maps onto the base autostart flag; adapter and address are trimmed, so a null
        /// adapter throws here.
        /// </summary>
        protected internal nMulticastConfiguration(String name, String protocol, String adapter, String multicastAddress, bool autoStart)
        {
            // IsNullOrEmpty already covers null; whitespace-only addresses pass this check and
            // become empty after trimming.
            if (String.ReferenceEquals(multicastAddress, null) || String.IsNullOrEmpty(multicastAddress) ) {
                throw new nAdminIllegalArgumentException("Multicast address can not be " + multicastAddress);
            }

            _Name = name;
            myProtocol = protocol;
            myAutoStart = autoStart;
            myPort = 0;
            myAdapter = adapter.Trim();
            myMulticastAddress = multicastAddress.Trim();
            // setup() runs last and overwrites the port set above with 1.
            setup();
        }

        /// <summary>
        /// Built from a server notification; setup() is not called, so every value comes from the
        /// server config.
        /// </summary>
        protected internal nMulticastConfiguration(fMulticastConfig cfg, nInterfaceManager im) : base(cfg, im) 
        {
            this.myAdapter = cfg.getAdapter();

            updateInfo(cfg);

            // Status instances start empty here and are filled in later through putInstance.
            myInstances = new nMulticastConfigurationStatus[0]; 
        }

        /// <summary>
        /// Represents that state of an object after a notify
        /// </summary>
        /// <param name="cfg"></param>
        protected internal void updateInfo(fMulticastConfig cfg) 
        {
            this._Name = cfg.Name;
            this.myProtocol = cfg.getProtocol();
            this.myAdapter = cfg.getAdapter();
            this.myPort = cfg.getPort();
            // The address is not checked here, unlike in the constructor and setter.
            this.myMulticastAddress = cfg.getMulticastAddress();
            this.myAckWindowSize = cfg.getAckWindowSize();
            this.myServerUnAckedWindowSize = cfg.getUnAckedWindowSize();
            this.myRotateEncryptionKeyCount = cfg.getRotateEncryptionKeyCount();
            this.myRotateEncryptionKeyTime = cfg.getRotateEncryptionKeyTime();
            this.myCRCType = cfg.getSignatureType();
            this.myEncryptionLevel = cfg.getEncryptionLevel();
            this.myFlusherInterval = cfg.getFlushInterval();
            this.myKeepAliveInterval = cfg.getKeepAliveTime();
            this.maxOutstandingPackets = cfg.getMaxOutstandingPackets();
            this.myPeakTime = cfg.getPeakTime();
            this.myPeakTimeIntervals = cfg.getPeakTimeIntervals();
            this.myPeakTimeDelay = cfg.getPeakTimeDelay();
            this.myMulticastUse = cfg.getMulticastUse();
            this.myPeakTimeThreshold = cfg.getPeakTimeThreshold();
            this.myPacketSize = cfg.getPacketSize();
            this.myQOS = cfg.getQOS();
            this.myAdapterBufferSize = cfg.getAdapeterBufferSize();
            this.myUniqueSessionIDSize = cfg.getUniqueSessionIdSize();
            this.myClientEstablishmentTimeout = cfg.getClientEstablishmentTimeout();
            this.myOutstandingPacketsQueueSize = cfg.getOutstandingPacketsQueueSize();
            this.myTTL = cfg.getTTL();
            this.myAutoStart = cfg.getAutoStart();
            this.myMode = cfg.getMode();
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name; returns null when nothing matches.
        /// </summary>
        internal nMulticastConfigurationStatus findInstance(String name)
        {
            for (int i = 0; i < myInstances.Length; i++) {
                if (myInstances[i].getMulticastName().Equals(name)) {
                    return myInstances[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Grows the array by one each time, copying it every call; duplicate names are not
        /// checked.
        /// </summary>
        internal void putInstance(nMulticastConfigurationStatus status) 
        {
            nMulticastConfigurationStatus[] newR = new nMulticastConfigurationStatus[myInstances.Length + 1];
            System.Array.Copy(myInstances, newR, myInstances.Length);
            newR[newR.Length - 1] = status;
            myInstances = newR;
        }

        /// <summary>
        /// Gets the Multicast Addres
        /// </summary>
        public String getMulticastAddress() {
            return myMulticastAddress;
        }

        /// <summary>
        /// Sets the Multicast Address
        /// </summary>
        /// <param name="multicastAddress">The Multicast Address</param>
        public void setMulticastAddress(String multicastAddress) 
        {
            if (String.ReferenceEquals(multicastAddress, null) || String.IsNullOrEmpty(multicastAddress) ) {
                throw new nAdminIllegalArgumentException("Multicast address can not be " + multicastAddress);
            }

            // Unlike the constructor, this setter does not trim the value.
            myMulticastAddress = multicastAddress;
        }

        /// <summary>
        /// Gets the Multicast Mode - Nack or Ack
        /// </summary>
        public byte getMode() 
        {
            return myMode;
        }

        /// <summary>
        /// Sets the Multicast Mode - Nack or Ack
        /// </summary>
        /// <param name="mode">Multicast Mode</param>
        public void setMode(byte mode)
        {
            // Accepts any value from the Ack constant through the broadcast constant inclusive, so
            // the modes must stay in consecutive order.
            if (mode < fMulticastConfig.sAckMode || mode > fMulticastConfig.sBroadcast) {
                throw new nIllegalArgumentException("Multicast mode must be either Ack, Nack or broadcast mode");
            }
            this.myMode = mode;
        }

        /// <summary>
        /// Gets the outstandingPacketsQueueSize.
        /// </summary>
        public int getOutstandingPacketsQueueSize()
        {
            return this.myOutstandingPacketsQueueSize;
        }

        /// <summary>
        /// Sets the outstandingPacketsQueueSize.
        /// </summary>
        /// <param name="outstandingPacketsQueueSize">outstandingPacketsQueueSize</param>
        public void setOutstandingPacketsQueueSize(int outstandingPacketsQueueSize) 
        {
            this.myOutstandingPacketsQueueSize = outstandingPacketsQueueSize;
        }

        /// <summary>
        /// Gets the ackWindowSize.
        /// </summary>
        public int getAckWindowSize() 
        {
            return myAckWindowSize;
        }

        /// <summary>
        /// Sets the ackWindowSize.
        /// </summary>
        /// <param name="ackWindowSize">ackWindowSize</param>
        public void setAckWindowSize(int ackWindowSize)
        {
            myAckWindowSize = ackWindowSize;
        }

        /// <summary>
        /// Gets the unAckedWindowSize.
        /// /// </summary>
        public int getUnAckedWindowSize() {
            return myServerUnAckedWindowSize;
        }

        /// <summary>
        /// Sets the unAckedWindowSize.
        /// </summary>
        /// <param name="unAckedWindowSize">unAckedWindowSize</param>
        public void setUnAckedWindowSize(int unAckedWindowSize) 
        {
            myServerUnAckedWindowSize = unAckedWindowSize;
        }

        /// <summary>
        /// Gets the rotateEncryptionKeyCount.
        /// /// </summary>
        public int getRotateEncryptionKeyCount()
        {
            return this.myRotateEncryptionKeyCount;
        }

        /// <summary>
        /// Sets the rotateEncryptionKeyCount.
        /// </summary>
        /// <param name="rotateEncryptionKeyCount">rotateEncryptionKeyCount</param>
        public void setRotateEncryptionKeyCount(int rotateEncryptionKeyCount) 
        {
            this.myRotateEncryptionKeyCount = rotateEncryptionKeyCount;
        }

        /// <summary>
        /// Gets the rotateEncryptionKeyTime.
        /// /// </summary>
        public int getRotateEncryptionKeyTime() 
        {
            return this.myRotateEncryptionKeyTime;
        }

        /// <summary>
        /// Sets the rotateEncryptionKeyTime.
        /// </summary>
        /// <param name="rotateEncryptionKeyTime">rotateEncryptionKeyTime</param>
        public void setRotateEncryptionKeyTime(int rotateEncryptionKeyTime) 
        {
            this.myRotateEncryptionKeyTime = rotateEncryptionKeyTime;
        }

        /// <summary>
        /// Gets the CRC type.  This value is the index into the nMulticastConfiguration.DigestNames[] array 
        /// </summary>
        public byte getCRCType() {
            return myCRCType;
        }

        /// <summary>
        /// Set the CRC Type from the possible values of nMulticastConfiguration.DigestNames[]
        /// </summary>
        /// <param name="CRCType">CRC Type to use</param>
        public void setCRCType(byte CRCType)
        {
            // A byte is never negative, so only the upper bound matters; the message says 3 but
            // the real limit is the length of DigestNames.
            if ((CRCType < nMulticastConfiguration.DigestNames.Length) && (CRCType >= 0) ) {
                myCRCType = CRCType;
            } else {
                throw new nAdminIllegalArgumentException("Must be between 0 and 3 not " + CRCType);
            }
        }

        /// <summary>
        /// Gets the encryptionLevel.  This value is the index into the nMulticastConfiguration.EncryptionLevel[] array 
        /// </summary>
        public byte getEncryptionLevel() {
            return myEncryptionLevel;
        }

        /// <summary>
        /// Set the encryption model to use, must be from nMulticastConfiguration.EncryptionLevel[] array value of which is set into encryptionLevel
        /// </summary>
        /// <param name="encryptionLevel">encryption level to use</param>
        public void setEncryptionLevel(byte encryptionLevel) 
        {
            // Valid values are indexes into EncryptionLevel; the lower bound always holds for a
            // byte.
            if ((encryptionLevel < nMulticastConfiguration.EncryptionLevel.Length) && (encryptionLevel >= 0) ) {
                this.myEncryptionLevel = encryptionLevel;
            } else {
                throw new nAdminIllegalArgumentException("encryptionLevel outside of possible values");
            }
        }

        /// <summary>
        /// Gets the flusherInterval.
        /// </summary>
        public int getFlusherInterval() {
            return myFlusherInterval;
        }

        /// <summary>
        /// Sets the flusherInterval.
        /// </summary>
        /// <param name="flusherInterval">flusherInterval</param>
        public void setFlusherInterval(int flusherInterval) {
            if (flusherInterval < 1) {
                throw new nAdminIllegalArgumentException("Flusher Interval must be 1 or greater");
            }
            myFlusherInterval = flusherInterval;
        }

        /// <summary>
        /// Gets the keepAliveInterval.
        /// </summary>
        public int getKeepAliveInterval() {
            return myKeepAliveInterval;
        }

        /// <summary>
        /// Sets the keepAliveInterval.
        /// </summary>
        /// <param name="keepAliveInterval">keepAliveInterval</param>
        public void setKeepAliveInterval(int keepAliveInterval) 
        {
            if (keepAliveInterval < 1) {
                throw new nAdminIllegalArgumentException("Keep alive interval to low, must be higher than 0");
            }
            myKeepAliveInterval = keepAliveInterval;
        }

        /// <summary>
        /// Gets the maxOutstandingPackets.
        /// </summary>
        public int getMaxOutstandingPackets()
        {
            return maxOutstandingPackets;
        }

        /// <summary>
        /// Sets the maxOutstandingPackets.
        /// </summary>
        /// <param name="maximumOutstandingPackets">maxOutstandingPackets</param>
        public void setMaxOutstandingPackets(int maximumOutstandingPackets) 
        {
            this.maxOutstandingPackets = maximumOutstandingPackets;
        }

        /// <summary>
        /// Gets Peak rate selected by the Operator for this Interface
        /// </summary>
        public int getPeakRate() {
            // The peak rate is stored in the peak time threshold field.
            return myPeakTimeThreshold;
        }

        /// <summary>
        /// Sets the Peak Rate that this Multicast Interface must be the preferred dispatcher at
        /// </summary>
        /// <param name="messagesPerSecond">Messages Per Second Threshold</param>
        public void setPeakRate(int messagesPerSecond) 
        {
            myPeakTimeThreshold = messagesPerSecond;
        }

        /// <summary>
        /// Is this Multicast Interface being used for cluster communication between nodes
        /// </summary>
        /// <returns>True if this interface is being used for cluster communication</returns>
        public bool isUseForCluster() 
        {
            return ((myMulticastUse & fMulticastConfig.sClusterUse) != 0);
        }

        /// <summary>
        /// Set whether this Multicast Interface should be used for Cluster communication
        /// </summary>
        /// <param name="useForCluster">Enable or Disable</param>
        public void setUseForCluster(bool useForCluster) 
        {
            setMulticastUseFlag(useForCluster, fMulticastConfig.sClusterUse);
        }

        /// <summary>
        /// Is this Multicast Interface being used to send data-group heartbeats
        /// </summary>
        /// <returns>True if this interface is being used for sending data-group information</returns>
        public bool isUseForDataGroups() 
        {
            return ((myMulticastUse & fMulticastConfig.sDataGroupUse) != 0);
        }

        /// <summary>
        /// Set whether this Multicast Interface should be used to send data-group heartbeats
        /// </summary>
        /// <param name="useForDataGroups">Enable or Disable</param>
        public void setUseForDataGroups(bool useForDataGroups) 
        {
            setMulticastUseFlag(useForDataGroups, fMulticastConfig.sDataGroupUse);
        }

        /// <summary>
        /// Is this Multicast Interface being used to send data-group status updates
        /// </summary>
        /// <returns>True if this interface is being used for sending data-group status updates</returns>
        public bool isUseForStatusUpdate() 
        {
            return ((myMulticastUse & fMulticastConfig.sStatusUpdateUse) != 0);
        }

        /// <summary>
        /// Set whether this Multicast Interface should be used to send data-group status updates
        /// </summary>
        /// <param name="useForStatusUpdates">Enable or Disable</param>
        public void setUseForStatusUpdae(bool useForStatusUpdates) 
        {
            setMulticastUseFlag(useForStatusUpdates, fMulticastConfig.sStatusUpdateUse);
        }

        /// <summary>
        /// Is this Multicast Interface being used to send channel information to other nodes in the cluster
        /// </summary>
        /// <returns>True if this interface is being used for sending channel information</returns>
        public bool isUseForChannels() {
            return ((myMulticastUse & fMulticastConfig.sChannelUse) != 0);
        }

        /// <summary>
        /// Set whether this Multicast Interface should be used to send channel information to other nodes in the cluster
        /// </summary>
        /// <param name="useForChannel">Enable or Disable</param>
        public void setUseForChannel(bool useForChannel) 
        {
            setMulticastUseFlag(useForChannel, fMulticastConfig.sChannelUse);
        }

        /// <summary>
        /// Get the client establishment timeout value
        /// </summary>
        public long getClientEstablishmentTimeout() 
        {
            return myClientEstablishmentTimeout;
        }

        /// <summary>
        /// Set the client establishment timeout value
        /// </summary>
        /// <param name="clientEstablishmentTimeout">Timeout to wait from receving a NAK until the client has been established</param>
        public void setClientEstablishmentTimeout(long clientEstablishmentTimeout) 
        {
            this.myClientEstablishmentTimeout = clientEstablishmentTimeout;
        }

        /// <summary>
        /// The Adapter this Interface is bound to
        /// </summary>
        public override String getAdapter() 
        {
            return myAdapter;
        }

        /// <summary>
        /// Set the adapter name that this Interface can bind to
        /// </summary>
        /// <param name="adapter">Network Interface</param>
        /// <exception cref="nAdminIllegalArgumentException">If adapter name is null or empty</exception>
        public void setAdapter(String adapter) 
        {
            if (String.ReferenceEquals(adapter, null) || String.IsNullOrEmpty(adapter) ) {
                throw new nAdminIllegalArgumentException("Adapter address can not be " + adapter);
            }

            myAdapter = adapter;
        }

        /// <summary>
        /// Gets the buffer size of the network interface. -1 Represents the OS default.
        /// </summary>
        /// <returns>Buffer size of the network interface.</returns>
        public int getAdapterBufferSize() 
        {
            return myAdapterBufferSize;
        }

        /// <summary>
        /// Sets the buffer size of the network interface in bytes. -1 to use the OS default.
        /// </summary>
        /// <param name="adapterBufferSize">Buffer size of the network interface in bytes.</param>
        public void setAdapterBufferSize(int adapterBufferSize) 
        {
            this.myAdapterBufferSize = adapterBufferSize;
        }

        /// <summary>
        /// The TrafficClass that will be used for this interface
        /// </summary>
        public byte getTrafficClass() 
        {
            return myQOS;
        }

        /// <summary>
        /// Sets the TrafficClass that will be used for this interface
        /// </summary>
        /// <param name="QOS">TrafficClass that will be used for this interface.</param>
        public void setTrafficClass(byte QOS) 
        {
            myQOS = QOS;
        }

        /// <summary>
        /// The size of the UDP packet that will be sent.
        /// </summary>
        /// <returns>The size of the UDP packet that will be sent.</returns>
        public int getPacketSize() {
            return myPacketSize;
        }

        /// <summary>
        /// Sets the size of the UDP packet that will be sent.
        /// </summary>
        /// <param name="PacketSize">The size of the UDP packet that will be sent.</param>
        public void setPacketSize(int PacketSize) 
        {
            myPacketSize = PacketSize;
        }

        /// <summary>
        /// The size of the Unique Session ID.
        /// </summary>
        /// <returns>The size of the Unique Session ID.</returns>
        public int getUniqueSessionIDSize() 
        {
            return myUniqueSessionIDSize;
        }

        /// <summary>
        /// Sets the size of the Unique Session ID.
        /// </summary>
        /// <param name="UniqueSessionIDSize">The size of the Unique Session ID.</param>
        public void setUniqueSessionIDSize(int UniqueSessionIDSize) 
        {
            myUniqueSessionIDSize = UniqueSessionIDSize;
        }

        /// <summary>
        /// Gets the Time To Live (TTL) of the outgoing datagram packets.
        /// </summary>
        /// <returns>Time To Live (TTL) of the outgoing datagram packets.</returns>
        public short getTTL() 
        {
            return myTTL;
        }

        /// <summary>
        /// Sets the Time To Live (TTL) of the outgoing datagram packets.
        /// </summary>
        /// <param name="TTL">Time To Live (TTL) of the outgoing datagram packets.</param>
        public void setTTL(short TTL) 
        {
            myTTL = TTL;
        }

        private void setMulticastUseFlag(bool useFor, byte bit)
        {
            if (useFor) {
                if ((myMulticastUse & bit) == 0) {
                    // Adding or subtracting the bit only when its state changes makes this act as
                    // a bitwise set or clear; bit should be a single flag.
                    myMulticastUse += bit;
                }
            } else {
                if ((myMulticastUse & bit) != 0) {
                    myMulticastUse -= bit;
                }
            }
        }

        internal override com.lanritro.foundation.drivers.configuration.fDriverConfig convert()
        {
            // Port goes into the config constructor; everything else is copied by convert(cfg).
            fMulticastConfig cfg = new fMulticastConfig(Name, getAdapter(), getPort());
            convert(cfg);
            return cfg;
        }

        /// <summary>
        /// Converts this object to a kdrivers Configuration object 
        /// </summary>
        /// <param name="cfg"></param>
        internal void convert(fMulticastConfig cfg)
        {
            // The base fields are written first, then overwritten where this class holds its own
            // values.
            base.convert(cfg);
            cfg.Name = this.Name;
            cfg.setMulticastAddress(myMulticastAddress);
            cfg.setOutstandingPacketsQueueSize(myOutstandingPacketsQueueSize);
            cfg.setAckWindowSize(myAckWindowSize);
            cfg.setUnAckedWindowSize(myServerUnAckedWindowSize);
            cfg.setRotateEncryptionKeyCount(myRotateEncryptionKeyCount);
            cfg.setRotateEncryptionKeyTime(myRotateEncryptionKeyTime);
            cfg.setSignatureType(myCRCType);
            cfg.setsEncryptionLevel(myEncryptionLevel);
            cfg.setFlushInterval(myFlusherInterval);
            cfg.setKeepAliveTime(myKeepAliveInterval);
            cfg.setMaxOutstandingPackets(maxOutstandingPackets);
            cfg.setPeakTime(myPeakTime);
            cfg.setPeakTimeIntervals(myPeakTimeIntervals);
            cfg.setPeakTimeDelay(myPeakTimeDelay);
            cfg.setPeakTimeThreshold(myPeakTimeThreshold);
            cfg.setMulticastUse(myMulticastUse);
            cfg.setPacketSize(myPacketSize);
            cfg.setQOS(myQOS);
            cfg.setAdapterBufferSize(myAdapterBufferSize);
            cfg.setUniqueSessionIdSize(myUniqueSessionIDSize);
            cfg.setClientEstablishmentTimeout(myClientEstablishmentTimeout);
            cfg.setTTL(myTTL);
            // The adapter is set again after the base copy, so this class's adapter value always
            // wins.
            cfg.setAdapter(this.myAdapter);
            cfg.setMode(this.myMode);
        }

        /// <summary>
        /// Convenience method to sets the default values for new objects 
        /// </summary>
        private void setup()
        {
            // Defaults for an interface created on the client side, not yet known to the server.
            myPort = 1;
            myServerUnAckedWindowSize = 9000;
            myRotateEncryptionKeyCount = 5000;
            myRotateEncryptionKeyTime = 600000;
            myCRCType = 0;
            myFlusherInterval = 10;
            myKeepAliveInterval = 10000;
            myPeakTime = 100;
            myPeakTimeIntervals = 10;
            myPeakTimeDelay = 1000;
            myPeakTimeThreshold = 100;
            myOutstandingPacketsQueueSize = 10000;
            maxOutstandingPackets = 20000;
            myAckWindowSize = 500;
            myInstances = new nMulticastConfigurationStatus[0];

            myPacketSize = 1450;
            myQOS = 16; 
            // 1450 * 1000 = 1,450,000 bytes; this is computed only once, so a later setPacketSize
            // does not change it.
            myAdapterBufferSize = myPacketSize * 1000; // Cope with 1000 of these.
            myUniqueSessionIDSize = 10;
            myClientEstablishmentTimeout = 60000;
            myTTL = 1;
            // The mode defaults to Nack.
            myMode = fMulticastConfig.sNackMode;
        }

    }
}
