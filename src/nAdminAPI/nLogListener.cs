/*
 * Receives each log message as a plain string through report.
 */
namespace com.lanritro.nirvana.nAdminAPI
{
    public interface nLogListener
    {
        void report(string message);
    }
}
