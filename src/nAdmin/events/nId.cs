using System;

namespace com.lanritro.nirvana.nAdmin.events
{
	/// <summary>
	/// Ids of the admin events, as their event classes pass them to the base constructor; the admin
	/// listener switches on them for events the server pushes inside an nAdminContainer.
	/// </summary>
	public static class nId
	{
		/// <summary>nACLEntryRequests: add/modify/delete ACL entries on named nodes.</summary>
		public const int SECURITY_REQUEST_NODE_ID = 49;
		/// <summary>nSecurityEvent on a channel or queue (by unique id).</summary>
		public const int CHANNEL_SET_ACL_ID = 50;
		/// <summary>nSecurityEvent on the realm.</summary>
		public const int REALM_SET_ACL_ID = 51;
		/// <summary>nSecurityEvent on an interface's via list.</summary>
		public const int INTERFACE_VIAS_SET_ACL_ID = 62;
		/// <summary>nSecurityEvent on a container (folder).</summary>
		public const int CONTAINER_SET_ACL_ID = 63;
		/// <summary>nGroupEvent: security groups.</summary>
		public const int GROUPS_EVENT_ID = 64;
		/// <summary>nManageAdapters: add/delete/modify an interface.</summary>
		public const int ADAPTER_MANAGEMENT_ID = 80;
		/// <summary>nControlAdapters: start/stop an interface.</summary>
		public const int ADAPTER_CONTROL_ID = 81;
		/// <summary>nClusterEvent.</summary>
		public const int CLUSTER_EVENT_ID = 101;
		/// <summary>nClusterRequest.</summary>
		public const int CLUSTER_REQUEST_EVENT_ID = 102;
		/// <summary>nSchedulerRequest.</summary>
		public const int SCHEDULER_REQUEST_EVENT_ID = 103;
		/// <summary>nRemoteInterestEvent.</summary>
		public const int REMOTE_INTEREST_EVENT_ID = 111;
		/// <summary>nZoneEvent.</summary>
		public const int ZONE_EVENT_ID = 112;
	}
}
