namespace com.lanritro.nirvana.nAdminAPI.xml
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class DataGroupEntry
    {

        private DataGroupAttributesEntry dataGroupAttributesEntryField;

        private ConflationAttributesEntry conflationAttributesEntryField;

        private DataGroupPublisherEntry[] dataGroupPublisherEntryField;

        private NestedGroupEntry[] nestedGroupEntryField;

        public DataGroupAttributesEntry DataGroupAttributesEntry
        {
            get
            {
                return this.dataGroupAttributesEntryField;
            }
            set
            {
                this.dataGroupAttributesEntryField = value;
            }
        }

        public ConflationAttributesEntry ConflationAttributesEntry
        {
            get
            {
                return this.conflationAttributesEntryField;
            }
            set
            {
                this.conflationAttributesEntryField = value;
            }
        }

        [XmlElementAttribute("DataGroupPublisherEntry")]
        public DataGroupPublisherEntry[] DataGroupPublisherEntry
        {
            get
            {
                return this.dataGroupPublisherEntryField;
            }
            set
            {
                this.dataGroupPublisherEntryField = value;
            }
        }

        [XmlElementAttribute("NestedGroupEntry")]
        public NestedGroupEntry[] NestedGroupEntry
        {
            get
            {
                return this.nestedGroupEntryField;
            }
            set
            {
                this.nestedGroupEntryField = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class DataGroupAttributesEntry
    {

        private string nameField;

        private long idField;

        private int priorityField;

        private bool multicastenabledField;
        
        public DataGroupAttributesEntry()
        {
            this.priorityField = 1;
            this.multicastenabledField = false;
        }

        [XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [XmlAttributeAttribute()]
        public long id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(1)]
        public int priority
        {
            get
            {
                return this.priorityField;
            }
            set
            {
                this.priorityField = value;
            }
        }

        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool multicastenabled
        {
            get
            {
                return this.multicastenabledField;
            }
            set
            {
                this.multicastenabledField = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class ConflationAttributesEntry
    {

        private long intervalField;

        private ConflationAttributesEntryType typeField;

        private bool typeFieldSpecified;

        [XmlAttributeAttribute()]
        public long interval
        {
            get
            {
                return this.intervalField;
            }
            set
            {
                this.intervalField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ConflationAttributesEntryType type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool typeSpecified
        {
            get
            {
                return this.typeFieldSpecified;
            }
            set
            {
                this.typeFieldSpecified = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class NestedGroupEntry
    {

        private string nameField;

        [XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class RealmSecurityGroup
    {

        private RealmSecurityGroupEntry realmSecurityGroupEntryField;

        private SecurityGroupSubjectEntry[] securityGroupSubjectEntryField;

        private SecurityGroupReferenceEntry[] securityGroupReferenceEntryField;

        public RealmSecurityGroupEntry RealmSecurityGroupEntry
        {
            get
            {
                return this.realmSecurityGroupEntryField;
            }
            set
            {
                this.realmSecurityGroupEntryField = value;
            }
        }

        [XmlElementAttribute("SecurityGroupSubjectEntry")]
        public SecurityGroupSubjectEntry[] SecurityGroupSubjectEntry
        {
            get
            {
                return this.securityGroupSubjectEntryField;
            }
            set
            {
                this.securityGroupSubjectEntryField = value;
            }
        }

        [XmlElementAttribute("SecurityGroupReferenceEntry")]
        public SecurityGroupReferenceEntry[] SecurityGroupReferenceEntry
        {
            get
            {
                return this.securityGroupReferenceEntryField;
            }
            set
            {
                this.securityGroupReferenceEntryField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class RealmSecurityGroupEntry
    {

        private string groupnameField;

        [XmlAttributeAttribute()]
        public string groupname
        {
            get
            {
                return this.groupnameField;
            }
            set
            {
                this.groupnameField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class SecurityGroupReferenceEntry
    {

        private string groupnameField;

        [XmlAttributeAttribute()]
        public string groupname
        {
            get
            {
                return this.groupnameField;
            }
            set
            {
                this.groupnameField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class ClusterSet
    {

        private ClusterEntry[] clusterEntryField;

        [XmlElementAttribute("ClusterEntry")]
        public ClusterEntry[] ClusterEntry
        {
            get
            {
                return this.clusterEntryField;
            }
            set
            {
                this.clusterEntryField = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class RealmSet
    {

        private RealmEntry[] realmEntryField;

        [XmlElementAttribute("RealmEntry")]
        public RealmEntry[] RealmEntry
        {
            get
            {
                return this.realmEntryField;
            }
            set
            {
                this.realmEntryField = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class RealmConfiguration
    {

        private ConfigGroup[] configGroupField;

        [XmlElementAttribute("ConfigGroup")]
        public ConfigGroup[] ConfigGroup
        {
            get
            {
                return this.configGroupField;
            }
            set
            {
                this.configGroupField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class RealmSchedulerSet
    {

        private Scheduler[] schedulerField;

        [XmlElementAttribute("Scheduler")]
        public Scheduler[] Scheduler
        {
            get
            {
                return this.schedulerField;
            }
            set
            {
                this.schedulerField = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class ChannelKeySet
    {

        private ChannelKeyEntry[] channelKeyEntryField;

        [XmlElementAttribute("ChannelKeyEntry")]
        public ChannelKeyEntry[] ChannelKeyEntry
        {
            get
            {
                return this.channelKeyEntryField;
            }
            set
            {
                this.channelKeyEntryField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class DataGroupSet
    {

        private DataGroupEntry[] dataGroupEntryField;

        [XmlElementAttribute("DataGroupEntry")]
        public DataGroupEntry[] DataGroupEntry
        {
            get
            {
                return this.dataGroupEntryField;
            }
            set
            {
                this.dataGroupEntryField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class ChannelJoinSet
    {

        private ChannelJoinEntry[] channelJoinEntryField;

        [XmlElementAttribute("ChannelJoinEntry")]
        public ChannelJoinEntry[] ChannelJoinEntry
        {
            get
            {
                return this.channelJoinEntryField;
            }
            set
            {
                this.channelJoinEntryField = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class RealmInterfaceSupportedCipherSet
    {

        private RealmInterfaceSupportedCipher[] realmInterfaceSupportedCipherField;

        [XmlElementAttribute("RealmInterfaceSupportedCipher")]
        public RealmInterfaceSupportedCipher[] RealmInterfaceSupportedCipher
        {
            get
            {
                return this.realmInterfaceSupportedCipherField;
            }
            set
            {
                this.realmInterfaceSupportedCipherField = value;
            }
        }
    }
}
