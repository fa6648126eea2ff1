/*
 * Progress callback that takes a percent complete and an event id and returns a bool.
 */
namespace com.lanritro.nirvana.nAdminAPI
{
    public interface nCommandStatus
    {
        bool status(int percentComplete, long eid);
    }
}
