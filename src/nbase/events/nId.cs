// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase.events
{
	public static class nId
	{
		public const int CHANNEL_CREATED_ID = -1;
		public const int CHANNEL_DELETED_ID = -2;
		public const int CHANNEL_CHANGE_ATTRIBUTES_ID = 6;
		public const int NEW_JOIN_ID = -4;
		public const int DELETE_JOIN_ID = -5;
		public const int CREATE_REALM_SUBSCRIBER_ID = -6;
		public const int DELETE_REALM_SUBSCRIBER_ID = -7;
	}
}
