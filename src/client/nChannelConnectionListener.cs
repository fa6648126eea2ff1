using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// Told when a connection starts or stops using a channel (see nChannel.addConnectionListener).
	/// </summary>
	public interface nChannelConnectionListener
	{
		/// <param name="connectionId">the connection's id</param>
		/// <param name="subject">the names of the connection's subject (user@host first)</param>
		/// <param name="filter">the selector the connection subscribed with ("" for none)</param>
		/// <param name="protocol">the protocol the connection came in on</param>
		/// <param name="name">the connection's subject name</param>
		void newConnection(string connectionId, string[] subject, string filter, string protocol, string name);

		void delConnection(string connectionId);
	}
}
