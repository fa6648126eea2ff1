/*
 * Notified of new connections with their subject, filter and protocol, and of removed connections
 * with a client-close flag.
 */
using com.lanritro.foundation.security;

namespace com.lanritro.nirvana.nAdmin
{
	
	public interface nConnectionListener
	{
		void newConnection(string connectionId, fSubject subject, string filter, string protocol);
		void delConnection(string connectionId, bool clientClose);
	}
}
