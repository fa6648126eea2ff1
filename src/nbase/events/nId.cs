using System;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Ids of the client-library events that nEventFactory builds. The admin events (nAdmin.events.nId)
	/// use other ids. The requests the client library's channel, queue, realm and data-group handles
	/// send (ids 20-26 and 29-37; 27, 28 and 43 on are admin events) are each an nSynchronous the server
	/// answers with the same event (with its result fields set) or with nSecurity / nExceptionEvent.
	/// </summary>
	public static class nId
	{
		/// <summary>nLogin: log in (request: user; reply: realm name and remote id).</summary>
		public const int LOGIN_ID = 1;
		/// <summary>nSecurity: a request was refused for lack of permission.</summary>
		public const int SECURITY_ID = 2;
		/// <summary>nExceptionEvent: a request failed (exception id and message).</summary>
		public const int EXCEPTION_ID = 3;
		/// <summary>nUserFind: look up a channel's attributes by name.</summary>
		public const int USER_FIND_ID = 4;
		/// <summary>nUserSubscribe: subscribe to a channel.</summary>
		public const int USER_SUBSCRIBE_ID = 5;
		/// <summary>nAdmin.events.nChangeAttributes: a channel's attributes changed.</summary>
		public const int CHANNEL_CHANGE_ATTRIBUTES_ID = 6;
		/// <summary>nConnectionSubscribe: (un)subscribe to connection updates.</summary>
		public const int CONNECTION_SUBSCRIBE_ID = 7;
		/// <summary>nTimeOutUpdate: the session's timeouts and limits.</summary>
		public const int TIMEOUT_UPDATE_ID = 8;
		/// <summary>nMakeChannel: a channel or queue was created.</summary>
		public const int CHANNEL_CREATED_ID = 9;
		/// <summary>nDeleteChannel: a channel or queue was deleted.</summary>
		public const int CHANNEL_DELETED_ID = 10;
		/// <summary>nAddJoin: a join was added.</summary>
		public const int NEW_JOIN_ID = 11;
		/// <summary>nDelJoin: a join was deleted.</summary>
		public const int DELETE_JOIN_ID = 12;
		/// <summary>nRealmSubscriber: a realm was added to this realm.</summary>
		public const int CREATE_REALM_SUBSCRIBER_ID = 13;
		/// <summary>nRealmSubscriber: a realm was removed from this realm.</summary>
		public const int DELETE_REALM_SUBSCRIBER_ID = 14;
		/// <summary>nPublished: an event on a channel (or, with channel id 0, on the data stream).</summary>
		public const int PUBLISHED_ID = 15;
		/// <summary>nPublishedJoin: an event that arrived through a join.</summary>
		public const int PUBLISHED_JOIN_ID = 16;
		/// <summary>nCreateChannelRequest: create a channel or queue.</summary>
		public const int CREATE_CHANNEL_ID = 20;
		/// <summary>nDeleteChannelRequest: delete a channel or queue.</summary>
		public const int DELETE_CHANNEL_ID = 21;
		/// <summary>nChannelListRequest: the attributes of the realm's channels.</summary>
		public const int CHANNEL_LIST_ID = 22;
		/// <summary>nPublishRequest: publish events to a channel.</summary>
		public const int PUBLISH_ID = 23;
		/// <summary>nPurgeRequest: purge a range of events from a channel.</summary>
		public const int PURGE_ID = 24;
		/// <summary>nLastEIDRequest: a channel's last event id and last stored event id.</summary>
		public const int LAST_EID_ID = 25;
		/// <summary>nUnsubscribeRequest: end the session's subscription to a channel.</summary>
		public const int UNSUBSCRIBE_ID = 26;
		/// <summary>nJoinRequest: join a channel to a channel or queue.</summary>
		public const int JOIN_ID = 29;
		/// <summary>nDeleteJoinRequest: delete a join.</summary>
		public const int DELETE_JOIN_REQUEST_ID = 30;
		/// <summary>nJoinInfoRequest: the joins from a channel.</summary>
		public const int JOIN_INFO_ID = 31;
		/// <summary>nQueuePushRequest: push events onto a queue.</summary>
		public const int QUEUE_PUSH_ID = 32;
		/// <summary>nQueuePeekRequest: read a queue's events without taking them.</summary>
		public const int QUEUE_PEEK_ID = 33;
		/// <summary>nAddRealmRequest: make another realm known to the server.</summary>
		public const int ADD_REALM_ID = 34;
		/// <summary>nDeleteRealmRequest: remove a realm the server knows.</summary>
		public const int DELETE_REALM_ID = 35;
		/// <summary>nDataGroupEvent: list the data groups (request) or a data-group change (push).</summary>
		public const int DATA_GROUP_ID = 36;
		/// <summary>nMasterRealmRequest: the name of the realm's cluster master.</summary>
		public const int MASTER_REALM_ID = 37;
		/// <summary>nConnectionUpdate: a connection to a channel or the realm came or went.</summary>
		public const int CONNECTION_UPDATE_ID = 76;
	}
}
