using System;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// Settings and helpers shared by the client library: clock conversions, socket buffer sizes, and
	/// the times a session and its callers wait.
	/// </summary>
	public static class nConstants
	{
		private static int sWriteHandlerType;
		private const long sEventWait = 5000;
		private const long sRequestTimeout = 60000;
		private const long sReconnectWait = 1000;
		private const int sSocketReceiveBufferSize = 64 * 1024;
		private const int sSocketSendBufferSize = 64 * 1024;

		/// <summary>
		/// How sessions write to their socket: 1 sends each request at once (no Nagle delay), which
		/// suits request/reply traffic such as an admin session's; 0 lets the socket coalesce small
		/// writes. Applies to connections opened afterwards.
		/// </summary>
		public static void setWriteHandlerType(int type)
		{
			sWriteHandlerType = type;
		}

		public static int getWriteHandlerType()
		{
			return sWriteHandlerType;
		}

		/// <summary>
		/// Milliseconds since 1970-01-01 UTC.
		/// </summary>
		public static long currentTimeMillis()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		/// <summary>
		/// The local time of a time in milliseconds since 1970-01-01 UTC.
		/// </summary>
		public static DateTime milliToDateTime(long ms)
		{
			return DateTimeOffset.FromUnixTimeMilliseconds(ms).LocalDateTime;
		}

		public static int getSocketReceiveBufferSize()
		{
			return sSocketReceiveBufferSize;
		}

		public static int getSocketSendBufferSize()
		{
			return sSocketSendBufferSize;
		}

		/// <summary>
		/// Milliseconds a caller waits for the server's notice of a change it asked for (for example
		/// a channel created) before carrying on.
		/// </summary>
		public static long getEVENTWAIT()
		{
			return sEventWait;
		}

		/// <summary>
		/// Milliseconds a session waits for the reply to a request before nRequestTimedOutException.
		/// </summary>
		public static long getRequestTimeout()
		{
			return sRequestTimeout;
		}

		/// <summary>
		/// Milliseconds a session that lost its connection waits between reconnect attempts.
		/// </summary>
		public static long getReconnectWait()
		{
			return sReconnectWait;
		}

		/// <summary>
		/// The culture names are compared and lower-cased in, the same on every machine.
		/// </summary>
		public static CultureInfo getDefaultCulture()
		{
			return CultureInfo.InvariantCulture;
		}
	}
}
