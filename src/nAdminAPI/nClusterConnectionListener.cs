/*
 * Notified when connection details are added to or removed from a cluster realm node.
 */
namespace com.lanritro.nirvana.nAdminAPI
{
    public interface nClusterConnectionListener
    {
        void add(nRealmNode realm, nConnectionDetails details);
        void del(nRealmNode realm, nConnectionDetails details);
    }
}
