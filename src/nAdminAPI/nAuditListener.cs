/*
 * Callback invoked with each nAuditEvent through the single audit method.
 */
namespace com.lanritro.nirvana.nAdminAPI
{
    public interface nAuditListener
    {
        void audit(nAuditEvent evt);
    }
}
