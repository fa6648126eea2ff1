/*
 * Keeps a realm's StatusBroadcast interval and its config groups in step with configuration
 * changes. Construction registers the listener to hear when its realm closes, and on that close it
 * drops the realm reference. Bulk updates arrive through go and single entry changes through
 * update.
 */
using System;
using fSubject = com.lanritro.foundation.security.fSubject;

namespace com.lanritro.nirvana.nAdminAPI
{
	
	
	sealed class nPkgConfigListener:com.lanritro.nirvana.nAdmin.nConfigListener, com.lanritro.nirvana.client.IObserver, nPkgCloseListener
	{
		private nRealmNode myRealm;

		public nPkgConfigListener(nRealmNode realm)
		{
			myRealm = realm;
			realm.addCloseListener(this);
		}
		
		public void  go(System.Collections.ArrayList newConfig)
		{
			configUpdate(newConfig);
		}
		
		public void  closed(nRealmNode node)
		{
			if (node.Equals(myRealm))
			{
				myRealm = null;
			}
		}

		private void  configUpdate(System.Collections.ArrayList newConfig)
		{
            for (int i = 0; i < newConfig.Count; i++)
            {
                com.lanritro.foundation.configuration.fConfigObject fco = (com.lanritro.foundation.configuration.fConfigObject)newConfig[i];

                nConfigGroup group = (nConfigGroup)myRealm.myConfigObjects.find(fco.getGroupName());
                if (group.Name.Equals("GlobalValues"))
                {
                    // A StatusBroadcast value that fails to convert is printed and skipped;
                    // group.update still runs for the object.
                    try
                    {
                        myRealm.updateInterval = (long)System.Convert.ToInt64(fco.getValue("StatusBroadcast"));
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.StackTrace);
                    }
                }
				group.update(fco);
			}
		} 

		public void  update(com.lanritro.nirvana.client.Observable obs, System.Object obj)
		{
			if(obs is nConfigEntry)
			{
				nConfigEntry item = (nConfigEntry)obs;
				// Only the StatusBroadcast entry is acted on; changes to other entries are ignored
				// here.
				if (item.Name.Equals("StatusBroadcast")) 
				{
					try 
					{
						myRealm.updateInterval = System.Convert.ToInt64(item.Value);
					} 
					catch (Exception e) 
					{
						Console.WriteLine(e.StackTrace);
					}
				}
			}
		}
	}
}
