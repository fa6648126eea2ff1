using System;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Ids of the requests the client library's channel, queue, realm and data-group handles send
	/// (ids 20-26 and 29-42; 27, 28 and 43 on are admin events). Each is an nSynchronous the server
	/// answers with the same event (with its result fields set) or with nSecurity / nExceptionEvent.
	/// </summary>
	public static class nClientRequestId
	{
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
		public const int DELETE_JOIN_ID = 30;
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
	}
}
