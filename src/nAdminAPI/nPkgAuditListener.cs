/*
 * Relays each audit event the realm reports to every nAuditListener in the realm's
 * myAuditListeners list, wrapping the event's dictionary in a new nAuditEvent for each listener.
 */
using System.Collections;

using fAuditListener = com.lanritro.foundation.fbase.fAuditListener;
using fBaseEvent = com.lanritro.foundation.io.fBaseEvent;
namespace com.lanritro.nirvana.nAdminAPI
{
	sealed class nPkgAuditListener:fAuditListener
	{
        private nRealmNode myRealm;

		public nPkgAuditListener(nRealmNode realm)
		{
			myRealm = realm;
		}
		
		public void  report(fBaseEvent audit)
		{
            ArrayList list = myRealm.myAuditListeners;
for(int x = 0; x < list.Count; x++)
{
    nAuditListener listener = (nAuditListener)list[x];
	listener.audit(new nAuditEvent(audit.getDictionary()));
}
		}
	}
}
