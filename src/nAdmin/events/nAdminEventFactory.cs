/*
 * Builds and names the events of the admin protocol by event id, layered over the base
 * nEventFactory. The constructor fills the inherited generator array by calling getObject for each
 * index. Later, getEvent resolves an incoming id, after removing any tracing flag, through the
 * base lookup and stamps the result with that id. getName and getObject each use one switch over
 * ids: getName defers to the base first and getObject defers to it last. Callers such as
 * nAdminContainer.performRead turn a null from getEvent for an unknown id into an IOException.
 */
namespace com.lanritro.nirvana.nAdmin.events
{

    using System;
    using com.lanritro.foundation.fbase;
    using com.lanritro.foundation.io;
    using com.lanritro.nirvana.nbase.events;

    /// <summary>
    ///  Creates the default set of events that are used for client comms. More
    /// can be defined and merged into the range using a delegating event factory.
    /// </summary>
    public class nAdminEventFactory:nEventFactory
    {
        /// <summary>	Internal debug flag </summary>
        public static bool debug = false;
        /// <summary>
        /// Creates the default event factory.
        ///  
        /// </summary>
        public nAdminEventFactory()
        {
            // Each slot index is treated as an event id: slot 49 receives a new nACLEntryRequests,
            // slot 110 receives null, and any index without a case is filled by base.getObject.
            // getObject is virtual and overridden here, so this class's override is what runs
            // during construction.
            for (int i = 0; i < myEventGenerator.Length; i++)
            {
                myEventGenerator[i] = getObject(i);
            }
        }
        /// <summary>	This method returns a human readable name for an event.
        /// 
        /// </summary>
        /// <param name="id">The event id to translate
        /// </param>
        /// <returns> The event name
        /// </returns>
        public override String getName(int id)
        {
            // The base factory's name wins. The switch below is reached only when the base returns
            // null for this id, so a local case cannot rename an id the base already names.
            String res = base.getName(id);
            if (res != null)
            {
                return res;
            }
            switch (id)
            {
                case 62:
                    {
                        return "Interface Via List";
                    }
                case 50:
                    {
                        return "Channel ACL";
                    }
                case 51:
                    {
                        return "Realm ACL";
                    }
                case 63:
                    {
                        return "Container ACL";
                    }
                case 59:
                    {
                        return "Status Update";
                    }
                case 55:
                    {
                        return "Server Name";
                    }
                case 56:
                    {
                        return "Realm List";
                    }
                case 57:
                    {
                        return "Channel List";
                    }
                // Ids 52, 53 and 54 all report the same name, matching getObject, where all three
                // build an nConfiguration.
                case 52:
                case 53:
                case 54:
                    {
                        return "Configuration";
                    }
                case 28:
                    {
                        return "Join Info";
                    }
                case 77:
                    {
                        return "Log Message";
                    }
                case 78:
                    {
                        return "Audit Event";
                    }
                case 80:
                    {
                        return "Add/Del/Mod Adapter";
                    }
                case 81:
                    {
                        return "Start/Stop Adapter";
                    }
                case 82:
                    {
                        return "Get Adapters";
                    }
                case 83:
                    {
                        return "Get Plugin Configuration";
                    }
                case 100:
                    {
                        return "Admin Container";
                    }
                case 105:
                    {
                        return "Internal Diagnostic command";
                    }
                case 102:
                    {
                        return "Cluster Request";
                    }
                case 103:
                    {
                        return "Scheduler Request";
                    }
                case 106:
                    {
                        return "Delay Trigger";
                    }
                case 107:
                    {
                        return "InterRealm communications";
                    }
                case 70:
                    {
                        return "Parent Realm";
                    }
                case 44:
                    {
                        return "Channel Maintainance";
                    }
                case 27:
                    {
                        return "Join FInd";
                    }
                case 61:
                    {
                        return "Join Restart";
                    }
                case 43:
                    {
                        return "Disconnect User";
                    }
                case 49:
                    {
                        return "ACL Request";
                    }
                case 64:
                    {
                        return "Security Group";
                    }
                case 111:
                    {
                        return "Remote Interest Management Event";
                    }
                case 112:
                    {
                        return "Manage Zone Membership";
                    }
                // Ids with no case, including 60, 101, 108, 109 and 110, which getObject does
                // handle, have no admin name here and yield null.
                default:
                    {
                        return null;
                    }

            }
        }
        /// <summary>
        /// Resolves an id to an event instance, or returns null. nAdminContainer.performRead calls
        /// readExternal on the result straight after this returns.
        /// </summary>
        public override fBaseEvent getEvent(int id)
        {
            bool traceable = false;
            // A tracing flag carried in the id is removed by subtracting sTracerMask before the
            // lookup. It is remembered in traceable so the returned event is marked, while the
            // lookup and setId see the plain event id.
            if ((id & sTracerMask) != 0)
            {
                id = id - sTracerMask;
                traceable = true;
            }
            // Ids 120 and 121 return null here without reaching the base lookup or logging the
            // warning below.
            if (id == 120 || id == 121)
                return null;
            // The base result is cast to nEvent, so whatever the base returns for an id must
            // derive from nEvent, or the cast throws InvalidCastException.
            nEvent based = (nEvent)base.getEvent(id);
            if (based == null)
            {
                // An unknown id is only logged at WARN; null still flows back to the caller.
                fLogger.println(fLog.WARN, String.Concat(String.Concat("Unknown event requested, see stack trace, requesting Event ID > ", id), " result in a null"));
                if (debug)
                {
                    // With the static debug flag on, a timestamped message is printed to the
                    // console. An exception is then thrown and caught on the spot so its stack
                    // trace can be logged at CRIT and printed; nothing escapes this block.
                    try
                    {
                        DateTime now = DateTime.Now;
                        Console.WriteLine(String.Concat(new object[] { "Date->", now.ToString(), " : Unknown event requested, see stack trace, requesting Event ID > ", id, " result in a null" }));
                        throw new System.Exception(String.Concat("Unknown event requested, see stack trace, requesting Event ID > ", id));
                    }
                    catch (System.Exception exc)
                    {
                        fLogger.println(fLog.CRIT, exc);
                        Console.WriteLine(exc.StackTrace);
                    }
                }
            }
            else
            {
                // The id is set after the lookup, using the stripped value, so the event carries
                // the plain id whatever id its class passes to its base constructor.
                based.setId(id);
                if (traceable)
                    based.setMarked();
            }
            return based;
        }
        /// <summary>
        /// Returns a new object pertaining to this Event Object 
        /// </summary>
        /// <param name="id">The id of the event</param>
        /// <returns>The new event, or null if there is none for the id</returns>
        protected override nEvent getObject(int id)
        {
            // Returns a fresh instance on each call. Several ids share one class, so the class
            // alone does not tell which id the event was built for; getEvent's setId records that.
            switch (id)
            {
                case 49:
                    {
                        return new nACLEntryRequests();
                    }
                // Ids 62, 50, 51 and 63 all produce an nSecurityEvent; getName tells them apart as
                // Interface Via List, Channel ACL, Realm ACL and Container ACL.
                case 62:
                case 50:
                case 51:
                case 63:
                    {
                        return new nSecurityEvent();
                    }
                case 64:
                    {
                        return new nGroupEvent();
                    }
                case 59:
                    {
                        return new nStatusEvent();
                    }
                case 55:
                    {
                        return new nServerMap();
                    }
                case 56:
                    {
                        return new nRealmMap();
                    }
                case 57:
                    {
                        return new nChannelMap();
                    }
                case 52:
                case 53:
                case 54:
                    {
                        return new nConfiguration();
                    }
                case 28:
                    {
                        return new nGetJoin();
                    }
                case 77:
                    {
                        return new nLogEvent();
                    }
                case 78:
                    {
                        return new nAuditEvent();
                    }
                case 82:
                    {
                        return new nGetAdapters();
                    }
                case 81:
                    {
                        return new nControlAdapters();
                    }
                case 80:
                    {
                        return new nManageAdapters();
                    }
                case 83:
                    {
                        return new nPluginRequest();
                    }
                case 100:
                    {
                        return new nAdminContainer();
                    }
                case 102:
                    {
                        return new nClusterRequest();
                    }
                case 105:
                    {
                        return new nDiagEvent();
                    }
                case 103:
                    {
                        return new nSchedulerRequest();
                    }
                // Id 110 yields null here instead of reaching base.getObject, so the constructor
                // stores null in that slot.
                case 110:
                    {
                        return null;
                    }
                case 101:
                    {
                        return new nClusterEvent();
                    }
                case 106:
                    {
                        return new nDelayedPublishTrigger();
                    }
                case 107:
                    {
                        return new nServerCommsEvent();
                    }
                case 60:
                    {
                        return new nServerJoin();
                    }
                case 70:
                    {
                        return new nParentRealm();
                    }
                case 44:
                    {
                        return new nChannelMaintenance();
                    }
                case 27:
                    {
                        return new nJoinFind();
                    }
                case 61:
                    {
                        return new nJoinRestart();
                    }
                case 43:
                    {
                        return new nDisconnectionRequestEvent();
                    }
                case 108:
                    {
                        return new nClusterQueueEvent();
                    }
                case 109:
                    {
                        return new nClusterTopicRegistration();
                    }
                case 111:
                    {
                        return new nRemoteInterestEvent();
                    }
                case 112:
                    {
                        return new nZoneEvent();
                    }
                // Ids not listed here, such as 6, which nChangeAttributes passes to its base, are
                // left to the base factory.
                default:
                    {
                        return base.getObject(id);
                    }
            }
        }
    }
}
