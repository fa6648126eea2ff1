using System;
using System.Collections.Generic;
using com.lanritro.foundation.io;
using nChangeAttributes = com.lanritro.nirvana.nAdmin.events.nChangeAttributes;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Builds the client-library events from their ids. One generator event per id is made at
	/// construction (getObject); getEvent returns a fresh instance of it. A subclass (nAdminEventFactory)
	/// adds its own ids by overriding getObject and is installed with setInstance, after which every
	/// reader decodes with it.
	/// </summary>
	public class nEventFactory : fBaseEventFactory
	{
		/// <summary>
		/// The protocol version this library speaks; factories are installed per version.
		/// </summary>
		public static int MainVersion = 1;

		/// <summary>
		/// Bit added to an event id on the wire to mark the event as traced (see nEvent.setMarked).
		/// </summary>
		public static int sTracerMask = 0x10000;

		private static readonly Dictionary<int, nEventFactory> sInstances = new Dictionary<int, nEventFactory>();
		private static nEventFactory sBase;

		/// <summary>
		/// One generator per id; the length is the range of ids a factory serves.
		/// </summary>
		protected internal nEvent[] myEventGenerator;

		public nEventFactory()
		{
			myEventGenerator = new nEvent[256];
			for (int i = 0; i < myEventGenerator.Length; i++)
			{
				myEventGenerator[i] = getObject(i);
			}
		}

		/// <summary>
		/// Installs the factory for a protocol version; for MainVersion it also becomes the factory
		/// fEventInputStream.readEvent decodes with.
		/// </summary>
		public static void setInstance(nEventFactory factory, int version)
		{
			lock (sInstances)
			{
				sInstances[version] = factory;
				if (version == MainVersion)
				{
					fBaseEventFactory.sCurrent = factory;
				}
			}
		}

		/// <summary>
		/// The factory installed for the version, else the default one.
		/// </summary>
		public static nEventFactory getInstance(int version)
		{
			lock (sInstances)
			{
				nEventFactory factory;
				if (sInstances.TryGetValue(version, out factory))
				{
					return factory;
				}
			}
			return getDefault();
		}

		/// <summary>
		/// The factory installed for MainVersion, else a base factory that knows only the client-library
		/// events (which then also decodes nested events, unless another factory is current).
		/// </summary>
		public static nEventFactory getDefault()
		{
			lock (sInstances)
			{
				nEventFactory factory;
				if (sInstances.TryGetValue(MainVersion, out factory))
				{
					return factory;
				}
				if (sBase == null)
				{
					sBase = new nEventFactory();
				}
				if (fBaseEventFactory.sCurrent == null)
				{
					fBaseEventFactory.sCurrent = sBase;
				}
				return sBase;
			}
		}

		/// <summary>
		/// A new, empty event for the id (its id set), or null if this factory has none for it.
		/// </summary>
		public override fBaseEvent getEvent(int id)
		{
			if (id < 0 || id >= myEventGenerator.Length || myEventGenerator[id] == null)
			{
				return null;
			}
			nEvent evt = myEventGenerator[id].createInstance();
			evt.setId(id);
			return evt;
		}

		/// <summary>
		/// A human readable name for a client-library event id, null for any other id.
		/// </summary>
		public virtual string getName(int id)
		{
			switch (id)
			{
				case nId.LOGIN_ID:
					return "Login";
				case nId.SECURITY_ID:
					return "Security Exception";
				case nId.EXCEPTION_ID:
					return "Exception";
				case nId.USER_FIND_ID:
					return "Find Channel";
				case nId.USER_SUBSCRIBE_ID:
					return "Subscribe";
				case nId.CHANNEL_CHANGE_ATTRIBUTES_ID:
					return "Change Attributes";
				case nId.CONNECTION_SUBSCRIBE_ID:
					return "Connection Subscribe";
				case nId.TIMEOUT_UPDATE_ID:
					return "Timeout Update";
				case nId.CHANNEL_CREATED_ID:
					return "Channel Created";
				case nId.CHANNEL_DELETED_ID:
					return "Channel Deleted";
				case nId.NEW_JOIN_ID:
					return "Join Added";
				case nId.DELETE_JOIN_ID:
					return "Join Deleted";
				case nId.CREATE_REALM_SUBSCRIBER_ID:
					return "Realm Added";
				case nId.DELETE_REALM_SUBSCRIBER_ID:
					return "Realm Removed";
				case nId.PUBLISHED_ID:
					return "Published";
				case nId.PUBLISHED_JOIN_ID:
					return "Published Join";
				case nId.CONNECTION_UPDATE_ID:
					return "Connection Update";
				default:
					return null;
			}
		}

		/// <summary>
		/// The generator event for an id, or null. Called once per id by the constructor.
		/// </summary>
		protected virtual nEvent getObject(int id)
		{
			switch (id)
			{
				case nId.LOGIN_ID:
					return new nLogin();
				case nId.SECURITY_ID:
					return new nSecurity();
				case nId.EXCEPTION_ID:
					return new nExceptionEvent();
				case nId.USER_FIND_ID:
					return new nUserFind();
				case nId.USER_SUBSCRIBE_ID:
					return new nUserSubscribe();
				case nId.CHANNEL_CHANGE_ATTRIBUTES_ID:
					return new nChangeAttributes();
				case nId.CONNECTION_SUBSCRIBE_ID:
					return new nConnectionSubscribe();
				case nId.TIMEOUT_UPDATE_ID:
					return new nTimeOutUpdate();
				case nId.CHANNEL_CREATED_ID:
					return new nMakeChannel();
				case nId.CHANNEL_DELETED_ID:
					return new nDeleteChannel();
				case nId.NEW_JOIN_ID:
					return new nAddJoin();
				case nId.DELETE_JOIN_ID:
					return new nDelJoin();
				case nId.CREATE_REALM_SUBSCRIBER_ID:
				case nId.DELETE_REALM_SUBSCRIBER_ID:
					return new nRealmSubscriber();
				case nId.PUBLISHED_ID:
					return new nPublished();
				case nId.PUBLISHED_JOIN_ID:
					return new nPublishedJoin();
				case nId.CONNECTION_UPDATE_ID:
					return new nConnectionUpdate();
				// client requests (ids 20-26, 29-42)
				case nId.CREATE_CHANNEL_ID:
					return new nCreateChannelRequest();
				case nId.DELETE_CHANNEL_ID:
					return new nDeleteChannelRequest();
				case nId.CHANNEL_LIST_ID:
					return new nChannelListRequest();
				case nId.PUBLISH_ID:
					return new nPublishRequest();
				case nId.PURGE_ID:
					return new nPurgeRequest();
				case nId.LAST_EID_ID:
					return new nLastEIDRequest();
				case nId.UNSUBSCRIBE_ID:
					return new nUnsubscribeRequest();
				case nId.JOIN_ID:
					return new nJoinRequest();
				case nId.DELETE_JOIN_REQUEST_ID:
					return new nDeleteJoinRequest();
				case nId.JOIN_INFO_ID:
					return new nJoinInfoRequest();
				case nId.QUEUE_PUSH_ID:
					return new nQueuePushRequest();
				case nId.QUEUE_PEEK_ID:
					return new nQueuePeekRequest();
				case nId.ADD_REALM_ID:
					return new nAddRealmRequest();
				case nId.DELETE_REALM_ID:
					return new nDeleteRealmRequest();
				case nId.DATA_GROUP_ID:
					return new nDataGroupEvent();
				case nId.MASTER_REALM_ID:
					return new nMasterRealmRequest();
				default:
					return null;
			}
		}
	}
}
