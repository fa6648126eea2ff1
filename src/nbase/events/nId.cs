using System;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Ids of the client-library events that nEventFactory builds. The admin events (nAdmin.events.nId)
	/// use other ids.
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
		/// <summary>nConnectionUpdate: a connection to a channel or the realm came or went.</summary>
		public const int CONNECTION_UPDATE_ID = 76;
	}
}
