using System;

using com.lanritro.nirvana.client;
using com.lanritro.foundation.security;
using com.lanritro.foundation.fbase;
using System.Text;

namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// <para>
    /// The nAuditEvent encapsulates details about an Audit event
    /// that the server has just produced. This event contains details
    /// such as the subject, object and operation along with various
    /// Strings such as timestamp. 
    /// </para>
    /// </summary>
    public class nAuditEvent
    {
        //timestamp
        private static readonly UTF8Encoding encoding = new UTF8Encoding();
        /// <summary>
        /// TSB holds the timestamp as milliseconds, and TS holds it as text; getTimestampDate
        /// prefers TSB.
        /// </summary>
        private static readonly byte[] TS = encoding.GetBytes("TS");
        private static readonly byte[] TSB = encoding.GetBytes("TSB");

        //subject
        private static readonly byte[] SUB = encoding.GetBytes("SUB");

        //object
        private static readonly byte[] OBJ = encoding.GetBytes("OBJ");

        //types - 'realm','channel','queue' or 'service'
        private static readonly byte[] TYPE = encoding.GetBytes("TYPE");

        //operations - 'create','delete','modify','access','start','stop'
        private static readonly byte[] OP = encoding.GetBytes("OP");

        //old value
        private static readonly byte[] OLD = encoding.GetBytes("OLD");

        //new value
        private static readonly byte[] NEW = encoding.GetBytes("NEW");

        /** Realm entry */
        public const int sRealm = 0;

        /** Channel entry */
        public const int sChannel = 1;

        /** Queue entry */
        public const int sQueue = 2;

        /** Service entry */
        public const int sService = 3;

        /** Join entry */
        public const int sJoin = 4;

        /** Realm ACL modification entry */
        public const int sRealmACL = 5;

        /** Queue ACL modification entry */
        public const int sQueueACL = 6;

        /** Channel ACL modification entry */
        public const int sChanACL = 7;

        /** Service ACL modification entry */
        public const int sServiceACL = 8;

        /** Realm Success entry */
        public const int sRealmSuccess = 9;

        /** Realm Failure entry */
        public const int sRealmFailure = 10;

        /** Channel Success entry */
        public const int sChannelSuccess = 11;

        /** Channel Failure entry */
        public const int sChannelFailure = 12;

        /** Queue Success entry */
        public const int sQueueSuccess = 13;

        /** Queue Failure entry */
        public const int sQueueFailure = 14;

        /** Service Success entry */
        public const int sServiceSuccess = 15;

        /** Service Failure entry */
        public const int sServiceFailure = 16;

        /** Join Success entry */
        public const int sJoinSuccess = 17;

        /** Join Failure entry */
        public const int sJoinFailure = 18;

        /** Interface test class type entry */
        public const int sInterface = 19;

        //Constants
        private static readonly String[] objectStrings = {
            "REALM", "CHANNEL", "QUEUE", "SERVICE", "JOIN", "REALMACL", 
            "QUEUEACL", "CHANACL", "SERVICEACL", "REALM-SUCCESS", 
            "REALM-FAILURE", "CHANNEL-SUCCESS", "CHANNEL-FAILURE", "QUEUE-SUCCESS", 
            "QUEUE-FAILURE", "SERVICE-SUCCESS", "SERVICE-FAILURE", "JOIN-SUCCESS", 
            "JOIN-FAILURE", "INTERFACE" };

        /// <summary>
        /// Indexed by the operation constants below, so their values must stay equal to the array
        /// positions.
        /// </summary>
        private static readonly String[] operationStrings = {"CREATE", "DELETE", "MODIFY", "ACCESS", "START", "STOP"};
        /** Create operation action */
        public const int sModify = 0;

        /** Delete operation action */
        public const int sDelete = 1;

        /** Change operation action */
        public const int sChange = 2;

        /** Read/View operation action */
        public const int sAccess = 3;

        /** Start operation action */
        public const int sStart = 4;

        /** Stop operation action */
        public const int sStop = 5;

        internal fEventDictionary myDictionary;

        /// <summary>
        /// <para>
        /// Gets the subject of the client who made the change to the Realm
        /// </para>
        /// </summary>
        /// <returns>
        /// A String representing the subject
        /// </returns>
        public virtual String getSubject()
        {
            return myDictionary.getString(SUB);
        }

        /// <summary>
        /// <para>
        /// Gets the timestamp of when the operation occured
        /// </para>
        /// </summary>
        /// <returns>
        /// A timestamp in string form
        /// </returns>
        public virtual String getTimestamp()
        {
            return myDictionary.getString(TS);
        }

        /// <summary>
        /// <para>
        /// Gets the timestamp of when the operation occured
        /// </para>
        /// </summary>
        /// <returns>
        /// The timestamp as a date
        /// </returns>
        public System.DateTime getTimestampDate()
        {
            // The key is checked as a string here, while it is read with the byte[] TSB key.
            if (myDictionary.containsKey("TSB"))
            {
                Int64 ms = myDictionary.getLong(nAuditEvent.TSB);
                return nConstants.milliToDateTime(ms);
            }
            try
            {
                // Text timestamps are parsed with the current culture's rules.
                return Convert.ToDateTime(myDictionary.getString(TS));
            }
            catch (Exception)
            {
            }
            // If neither form can be read, DateTime.MinValue is returned instead of throwing.
            return new DateTime();
        }

        /// <summary>
        /// <para>
        /// Gets the name of the Realm object effected.
        /// </para>
        /// </summary>
        /// <returns>
        /// A String representing the name of the object
        /// </returns>
        public virtual String getObjectName()
        {
            return myDictionary.getString(OBJ);
        }

        /// <summary>
        /// <para>
        /// Gets the type of the Realm object effected.
        /// </para>
        /// </summary>
        /// <returns>
        /// An int representing the type of the object. This
        /// can be one of the following: sQueue, sChannel, sService or
        /// sRealm
        /// </returns>
        /// <seealso cref="nAuditEvent.sRealm" />
        /// <seealso cref="nAuditEvent.sChannel" />
        /// <seealso cref="nAuditEvent.sJoin" />
        /// <seealso cref="nAuditEvent.sQueue" />
        /// <seealso cref="nAuditEvent.sService" />
        public virtual int getObjectType()
        {
            return myDictionary.getInt(TYPE);
        }

        /// <summary>
        /// <para>
        /// Gets the operation type that was performed on the Realm object
        /// </para>
        /// </summary>
        /// <returns>
        /// An int representing the operation performed. This 
        /// can be one of the following: sModify, sDelete, sChange, sAccess, sStart, sStop
        /// </returns>
        /// <seealso cref="nAuditEvent.sModify" />
        /// <seealso cref="nAuditEvent.sDelete" />
        /// <seealso cref="nAuditEvent.sAccess" />
        /// <seealso cref="nAuditEvent.sStart" />
        /// <seealso cref="nAuditEvent.sStop" />
        public virtual int getOperation()
        {
            return myDictionary.getInt(OP);
        }

        /// <summary>
        /// <para>
        /// Gets the old object if this event is just generated by a ACL change audit event.
        /// </para>
        /// </summary>
        /// <returns>
        /// An nACLEntry representing the entry before the update
        /// </returns>
        public virtual nACLEntry getOldValue()
        {
            nACLEntry ent = null; 
            int obType = myDictionary.getInt(TYPE);
            switch (obType)
            {
                case nAuditEvent.sQueueACL:
                // Queue and channel ACL changes both decode to a channel entry, so they share bit
                // layout.
                case nAuditEvent.sChanACL:
                    ent = new nChannelACLEntry();
                    break;
                case nAuditEvent.sRealmACL:
                    ent = new nRealmACLEntry();
                    break;
                case nAuditEvent.sServiceACL:
                    ent = new nServiceACLEntry();
                    break;
                // Events that are not ACL changes have no old or new permission values.
                default:
                    return null;
            }
            // The entry is anonymous@localhost; only the permission bits come from the event.
            ent.setPermissions(myDictionary.getLong(OLD));
            return ent;
        }

        /// <summary>
        /// <para>
        /// Gets the new object if this event is just generated by a ACL change audit event.
        /// </para>
        /// </summary>
        /// <returns>
        /// An nACLEntry representing the entry after the update
        /// </returns>
        public virtual nACLEntry getNewValue()
        {
            nACLEntry ent = null;
            int obType = myDictionary.getInt(TYPE);
            switch (obType)
            {
                case nAuditEvent.sQueueACL:
                case nAuditEvent.sChanACL:
                    ent = new nChannelACLEntry();
                    break;
                case nAuditEvent.sRealmACL:
                    ent = new nRealmACLEntry();
                    break;
                case nAuditEvent.sServiceACL:
                    ent = new nServiceACLEntry();
                    break;
                default:
                    return null;
            }
            ent.setPermissions(myDictionary.getLong(NEW));
            return ent;
        }

        /// <summary>
        /// <para>
        /// Returns the string that appears as
        /// the type in the audit event, for example:
        /// </para>
        /// <para>
        /// QUEUE, SERVICE, CHANNEL , REALM;
        /// </para>
        /// </summary>
        /// <returns>
        /// A String representing the type of object effected
        /// </returns>
        public virtual String getObjectString()
        {
            // A type outside 0 to 19 throws IndexOutOfRangeException.
            return objectStrings[myDictionary.getInt(nAuditEvent.TYPE)];
        }

        /// <summary>
        /// <para>
        /// Returns the string that appears as
        /// the operation in the audit event. The valid return values are:
        /// </para>
        /// <para>
        /// CREATE , DELETE,MODIFY,ACCESS,START,STOP;
        /// </para>
        /// </summary>
        /// <returns>
        /// A String representing the type of operation
        /// </returns>
        public virtual String getOperationString()
        {
            // An operation outside 0 to 5 throws IndexOutOfRangeException.
            return operationStrings[myDictionary.getInt(nAuditEvent.OP)];
        }

        internal nAuditEvent()
        {
            myDictionary = new fEventDictionary();
        }

        internal nAuditEvent(fEventDictionary dic)
        {
            this.myDictionary = dic;
        }
    }
}
