/*
 * Callback interface that receives each admin nEvent through one method.
 */
namespace com.lanritro.nirvana.nAdmin
{
    public interface nAdminEventListener
    {
        void adminEvent(com.lanritro.nirvana.nbase.events.nEvent evt);
    }
}
