using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// Told by a session when its connection drops and when it has logged in again.
	/// </summary>
	public interface nReconnectHandler
	{
		void disconnected(nSession anSession);

		void reconnected(nSession anSession);

		/// <summary>
		/// Asked before each reconnect attempt; false stops the session trying (it then stays
		/// disconnected). A handler without its own tryAgain lets the session keep trying.
		/// </summary>
		bool tryAgain(nSession anSession)
		{
			return true;
		}
	}
}
