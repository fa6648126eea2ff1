/*
 * Progress callback that reports the current store, the event position, the total events and the
 * stores remaining.
 */
namespace com.lanritro.nirvana.nAdminAPI
{
    public interface nClusterConversionStatus
    {
        void status(string storeName, long currentEvent, long totalEvents, int storesRemaining);
    }
}
