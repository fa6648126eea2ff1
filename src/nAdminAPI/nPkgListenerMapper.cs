/*
 * Keeps the realm's table of live connections and fans connection changes out to registered
 * listeners. newConnection builds the details and adds them to myRealm.myConnections before
 * notifying listeners; delConnection notifies them and then removes the entry; a listener added
 * later is first given every current connection. Changes to the table are made under a lock on it,
 * and in newConnection and delConnection a listener that throws is skipped without stopping the
 * others.
 */
using System;
using System.Collections;
using fPrincipal = com.lanritro.foundation.security.fPrincipal;
using fSubject = com.lanritro.foundation.security.fSubject;

namespace com.lanritro.nirvana.nAdminAPI
{
	
	
	sealed class nPkgListenerMapper:com.lanritro.nirvana.nAdmin.nConnectionListener
	{
		private readonly System.Collections.ArrayList myListener;
		protected internal readonly nRealmNode myRealm;

		
		public nPkgListenerMapper(nRealmNode realm)
		{
			myListener = new System.Collections.ArrayList();
			myRealm = realm;
		}
		
		public void  addListener(nConnectionListener listener)
		{
			myListener.Add(listener);
			// The count is checked before locking; the replay itself runs under the table lock so
			// it does not interleave with the other locked updates.
			if (myRealm.myConnections.Count != 0)
			{
				lock (myRealm.myConnections)
				{
					IEnumerator it = myRealm.myConnections.Values.GetEnumerator();
					while (it.MoveNext())
					{
						nConnectionDetails details = (nConnectionDetails) it.Current;
						listener.add(details);
					}
				}
			}
		}
		
		public int size()
		{
			return (myListener.Count);
		}
		
		public void  delListener(nConnectionListener listener)
		{
			myListener.Remove(listener);			
		}
		
		public void  delConnection(string str, bool clientClose)
		{
            nConnectionDetails details;
            // Listeners are notified while the table lock is held and before the entry is removed.
            lock (myRealm.myConnections)
            {
                details = (nConnectionDetails) myRealm.myConnections[str];
                if (myListener != null && details != null)
                {
                    // Records whether the client closed the connection before listeners read the
                    // details.
                    details.myData.wasClosedByClient = clientClose;
                    for (int x = 0; x < myListener.Count; x++)
                    {
                        nConnectionListener tmpList = (nConnectionListener) myListener[x];
                        try
                        {
                            tmpList.del(details);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                if (details != null)
                    myRealm.myConnections.Remove(str);
            }

		}
		
        public void newConnection(string str, fSubject sub, string unused, string protocol)
        {
            // Principals are converted to strings in enumeration order.
            String[] list = new String[sub.getPrincipals().Count];
            for (int x = 0; x < list.Length; x++)
            {
                list[x] = System.Linq.Enumerable.ElementAt(sub.getPrincipals(), x).ToString();
            }
            nConnectionDataContainer nData = new nConnectionDataContainer(str, list, protocol, myRealm);
			nConnectionDetails details = new nConnectionDetails(nData);
            lock (myRealm.myConnections)
            {
                myRealm.myConnections.Add(str, details);
            }
			// Listeners are notified after the table lock is released.
			if(myListener != null)
			{
				for(int x = 0; x < myListener.Count; x++)
				{
						   nConnectionListener tmpList = (nConnectionListener) myListener[x];
						   try
                           {
						   		tmpList.add(details);
						   }
		 				   catch(Exception)
						   {
						   }
		 		}
		   }
	    }
	}
}
