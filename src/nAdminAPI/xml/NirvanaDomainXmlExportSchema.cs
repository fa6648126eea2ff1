using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Diagnostics;
using System.ComponentModel;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class NirvanaRealm {
        
        private ConfigGroup[] realmConfigurationField;
        
        private RealmPermissionSet realmPermissionSetField;
        
        private ClusterEntry[] clusterSetField;
        
        private RealmEntry[] realmSetField;
        
        private ChannelEntry[] channelSetField;
        
        private QueueEntry[] queueSetField;
        
        private DataGroupEntry[] dataGroupSetField;
        
        private RealmInterfaceSet realmInterfacesField;
        
        private RealmSecurityGroup[] realmSecurityGroupSetField;
        
        private Scheduler[] realmSchedulerSetField;
        
        private string nameField;
        
        private System.DateTime exportDateField;
        
        private string commentField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ConfigGroup", IsNullable=false)]
        public ConfigGroup[] RealmConfiguration {
            get {
                return this.realmConfigurationField;
            }
            set {
                this.realmConfigurationField = value;
            }
        }
        
        /// <remarks/>
        public RealmPermissionSet RealmPermissionSet {
            get {
                return this.realmPermissionSetField;
            }
            set {
                this.realmPermissionSetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ClusterEntry", IsNullable=false)]
        public ClusterEntry[] ClusterSet {
            get {
                return this.clusterSetField;
            }
            set {
                this.clusterSetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("RealmEntry", IsNullable=false)]
        public RealmEntry[] RealmSet {
            get {
                return this.realmSetField;
            }
            set {
                this.realmSetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ChannelEntry", IsNullable=false)]
        public ChannelEntry[] ChannelSet {
            get {
                return this.channelSetField;
            }
            set {
                this.channelSetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("QueueEntry", IsNullable=false)]
        public QueueEntry[] QueueSet {
            get {
                return this.queueSetField;
            }
            set {
                this.queueSetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("DataGroupEntry", IsNullable=false)]
        public DataGroupEntry[] DataGroupSet {
            get {
                return this.dataGroupSetField;
            }
            set {
                this.dataGroupSetField = value;
            }
        }
        
        /// <remarks/>
        public RealmInterfaceSet RealmInterfaces {
            get {
                return this.realmInterfacesField;
            }
            set {
                this.realmInterfacesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("RealmSecurityGroup", IsNullable=false)]
        public RealmSecurityGroup[] RealmSecurityGroupSet {
            get {
                return this.realmSecurityGroupSetField;
            }
            set {
                this.realmSecurityGroupSetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Scheduler", IsNullable=false)]
        public Scheduler[] RealmSchedulerSet {
            get {
                return this.realmSchedulerSetField;
            }
            set {
                this.realmSchedulerSetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime exportDate {
            get {
                return this.exportDateField;
            }
            set {
                this.exportDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
    }
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class ConfigGroup {
        
        private ConfigItem[] configItemField;
        
        private string nameField;
        
        private string descriptionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElement("ConfigItem")]
        public ConfigItem[] ConfigItem {
            get {
                return this.configItemField;
            }
            set {
                this.configItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class ConfigItem {
        
        private string nameField;
        
        private string valueField;
        
        private string descriptionField;

        private string warningField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string warning {
            get {
                return this.warningField;
            }
            set {
                this.warningField = value;
            }
        }
    }

	/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RealmMulticastAdvancedConfigurationEntry {
        
        private RealmMulticastAdvancedConfigurationEntryACKmode aCKmodeField;
        
        private long keepAliveIntervalField;
        
        private long packetTTLField;
        
        private long trafficClassField;
        
        private long flusherIntervalField;
        
        private long ackWindowsizeField;
        
        private long unackedWindowsizeField;
        
        private long packetSizeField;
        
        private long receiverOutstandingPacketSizeField;
        
        private long senderOutstandingPacketSizeField;
        
        private long peakDetectionRateField;
        
        public RealmMulticastAdvancedConfigurationEntry() {
            this.aCKmodeField = RealmMulticastAdvancedConfigurationEntryACKmode.ACKWINDOW;
            this.keepAliveIntervalField = 1000L;
            this.packetTTLField = 1L;
            this.trafficClassField = 16L;
            this.flusherIntervalField = 10L;
            this.ackWindowsizeField = 500L;
            this.unackedWindowsizeField = 9000L;
            this.packetSizeField = 1450L;
            this.receiverOutstandingPacketSizeField = 20000L;
            this.senderOutstandingPacketSizeField = 20000L;
            this.peakDetectionRateField = 100L;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(RealmMulticastAdvancedConfigurationEntryACKmode.ACKWINDOW)]
        public RealmMulticastAdvancedConfigurationEntryACKmode ACKmode {
            get {
                return this.aCKmodeField;
            }
            set {
                this.aCKmodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "1000")]
        public long KeepAliveInterval {
            get {
                return this.keepAliveIntervalField;
            }
            set {
                this.keepAliveIntervalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "1")]
        public long PacketTTL {
            get {
                return this.packetTTLField;
            }
            set {
                this.packetTTLField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "16")]
        public long TrafficClass {
            get {
                return this.trafficClassField;
            }
            set {
                this.trafficClassField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "10")]
        public long FlusherInterval {
            get {
                return this.flusherIntervalField;
            }
            set {
                this.flusherIntervalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "500")]
        public long AckWindowsize {
            get {
                return this.ackWindowsizeField;
            }
            set {
                this.ackWindowsizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "9000")]
        public long UnackedWindowsize {
            get {
                return this.unackedWindowsizeField;
            }
            set {
                this.unackedWindowsizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "1450")]
        public long PacketSize {
            get {
                return this.packetSizeField;
            }
            set {
                this.packetSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "20000")]
        public long ReceiverOutstandingPacketSize {
            get {
                return this.receiverOutstandingPacketSizeField;
            }
            set {
                this.receiverOutstandingPacketSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "20000")]
        public long SenderOutstandingPacketSize {
            get {
                return this.senderOutstandingPacketSizeField;
            }
            set {
                this.senderOutstandingPacketSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "100")]
        public long PeakDetectionRate {
            get {
                return this.peakDetectionRateField;
            }
            set {
                this.peakDetectionRateField = value;
            }
        }
	}
	
	/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RealmMulticastSecurityConfigurationEntry {
        
        private RealmMulticastSecurityConfigurationEntryCRCtype cRCtypeField;
        
        private RealmMulticastSecurityConfigurationEntryEncryptionlevel encryptionlevelField;
        
        private long rotateEnryptionKeyWaitField;
        
        private long rotateEncryptionKeyTimeField;
        
        private long sessionIDSizeField;
        
        public RealmMulticastSecurityConfigurationEntry() {
            this.cRCtypeField = RealmMulticastSecurityConfigurationEntryCRCtype.NONE;
            this.encryptionlevelField = RealmMulticastSecurityConfigurationEntryEncryptionlevel.NONE;
            this.rotateEnryptionKeyWaitField = 5000L;
            this.rotateEncryptionKeyTimeField = 600000L;
            this.sessionIDSizeField = 10L;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(RealmMulticastSecurityConfigurationEntryCRCtype.NONE)]
        public RealmMulticastSecurityConfigurationEntryCRCtype CRCtype {
            get {
                return this.cRCtypeField;
            }
            set {
                this.cRCtypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(RealmMulticastSecurityConfigurationEntryEncryptionlevel.NONE)]
        public RealmMulticastSecurityConfigurationEntryEncryptionlevel encryptionlevel {
            get {
                return this.encryptionlevelField;
            }
            set {
                this.encryptionlevelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "5000")]
        public long RotateEnryptionKeyWait {
            get {
                return this.rotateEnryptionKeyWaitField;
            }
            set {
                this.rotateEnryptionKeyWaitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "600000")]
        public long RotateEncryptionKeyTime {
            get {
                return this.rotateEncryptionKeyTimeField;
            }
            set {
                this.rotateEncryptionKeyTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "10")]
        public long SessionIDSize {
            get {
                return this.sessionIDSizeField;
            }
            set {
                this.sessionIDSizeField = value;
            }
        }
	}
	
	/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RealmMulticastBasicConfigurationEntry {
        
        private string nameField;
        
        private string multicastAddressField;
        
        private string adapterAddressField;
        
        private long adapterBufferSizeField;
        
        private long clientestablishmenttimeoutField;
        
        private bool useforClustersField;
        
        private bool useforDatagroupsField;
        
        private bool useforStatusUpdatesField;
        
        public RealmMulticastBasicConfigurationEntry() {
            this.adapterBufferSizeField = 1450000L;
            this.clientestablishmenttimeoutField = 60000L;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MulticastAddress {
            get {
                return this.multicastAddressField;
            }
            set {
                this.multicastAddressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AdapterAddress {
            get {
                return this.adapterAddressField;
            }
            set {
                this.adapterAddressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "1450000")]
        public long AdapterBufferSize {
            get {
                return this.adapterBufferSizeField;
            }
            set {
                this.adapterBufferSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(long), "60000")]
        public long Clientestablishmenttimeout {
            get {
                return this.clientestablishmenttimeoutField;
            }
            set {
                this.clientestablishmenttimeoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool useforClusters {
            get {
                return this.useforClustersField;
            }
            set {
                this.useforClustersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool useforDatagroups {
            get {
                return this.useforDatagroupsField;
            }
            set {
                this.useforDatagroupsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool useforStatusUpdates {
            get {
                return this.useforStatusUpdatesField;
            }
            set {
                this.useforStatusUpdatesField = value;
            }
        }
	}

	/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RealmMulticastConfigurationEntry {
        
        private RealmMulticastBasicConfigurationEntry realmMulticastBasicConfigurationEntryField;
        
        private RealmMulticastSecurityConfigurationEntry realmMulticastSecurityConfigurationEntryField;
        
        private RealmMulticastAdvancedConfigurationEntry realmMulticastAdvancedConfigurationEntryField;
        
        /// <remarks/>
        public RealmMulticastBasicConfigurationEntry RealmMulticastBasicConfigurationEntry {
            get {
                return this.realmMulticastBasicConfigurationEntryField;
            }
            set {
                this.realmMulticastBasicConfigurationEntryField = value;
            }
        }
        
        /// <remarks/>
        public RealmMulticastSecurityConfigurationEntry RealmMulticastSecurityConfigurationEntry {
            get {
                return this.realmMulticastSecurityConfigurationEntryField;
            }
            set {
                this.realmMulticastSecurityConfigurationEntryField = value;
            }
        }
        
        /// <remarks/>
        public RealmMulticastAdvancedConfigurationEntry RealmMulticastAdvancedConfigurationEntry {
            get {
                return this.realmMulticastAdvancedConfigurationEntryField;
            }
            set {
                this.realmMulticastAdvancedConfigurationEntryField = value;
            }
        }
	}
	
	/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RealmSHMConfigurationEntry {
        
        private string nameField;
        
        private string directoryField;
        
        private long buffersizeField;
        
        private long timeoutField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string directory {
            get {
                return this.directoryField;
            }
            set {
                this.directoryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long buffersize {
            get {
                return this.buffersizeField;
            }
            set {
                this.buffersizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long timeout {
            get {
                return this.timeoutField;
            }
            set {
                this.timeoutField = value;
            }
        }
    }
}
