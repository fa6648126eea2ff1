/*
 * Reports an integer cluster engine state, which nLatticeMember reads for local members.
 */
namespace com.lanritro.nirvana.nAdmin
{
    public interface nClusterEngineStateMonitor
    {
        int getState();
    }
}
