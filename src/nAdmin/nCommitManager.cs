/*
 * Commits subscriber acknowledgements and counts usage; nNamedSubscriber calls all three methods.
 */
namespace com.lanritro.nirvana.nAdmin
{
    public interface nCommitManager
    {
        void commitSubscriber(long myFilePos, long eid);
        void incrementUsage();
        void decrementUsage();
    }
}
