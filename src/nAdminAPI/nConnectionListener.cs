/*
 * Notified with connection details when a connection is added or removed.
 */
namespace com.lanritro.nirvana.nAdminAPI
{
	public interface nConnectionListener
	{
		void add(nConnectionDetails details);
		void del(nConnectionDetails details);
	}
}
