// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nAdmin.events
{
	public static class nId
	{
		public const int CHANNEL_SET_ACL_ID = 50;
		public const int CONTAINER_SET_ACL_ID = 63;
		public const int REALM_SET_ACL_ID = 51;
		public const int SECURITY_REQUEST_NODE_ID = 49;
		public const int INTERFACE_VIAS_SET_ACL_ID = 62;
		public const int ADAPTER_CONTROL_ID = 81;
		public const int ADAPTER_MANAGEMENT_ID = 80;
		public const int GROUPS_EVENT_ID = 64;
		public const int CLUSTER_EVENT_ID = 101;
		public const int CLUSTER_REQUEST_EVENT_ID = 102;
		public const int SCHEDULER_REQUEST_EVENT_ID = 103;
		public const int ZONE_EVENT_ID = 112;
		public const int REMOTE_INTEREST_EVENT_ID = 111;
	}
}
