/*
 * Batches requests to fetch join details for leaf nodes and runs them as a scheduled task. Queuing
 * a leaf calls setup(1000) only when no run is pending; reSchedule returns 1000 while requests
 * remain and otherwise clears the flag, so the next request schedules afresh.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using fScheduledTask = com.lanritro.foundation.fbase.fScheduledTask;

namespace com.lanritro.nirvana.nAdminAPI
{
	
	
	sealed class nPkgGetJoins:fScheduledTask
	{
        private bool scheduled = false;

        private IList<Joins> list = new List<Joins>();

		public nPkgGetJoins()
		{
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void  getJoinsForLeaf(nLeafNode leaf)
		{
			list.Add(new Joins(leaf));

			if(scheduled == false)
			{
				scheduled = true;
				setup(1000);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void  close()
		{
            list.Clear();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override long reSchedule()
		{
            if (list.Count != 0)
				return 1000;

			scheduled = false;
			return -1;
		} 

		public override void  execute()
		{
            com.lanritro.foundation.collections.Queue<Object> tmpQueue = new com.lanritro.foundation.collections.Queue<Object>();
			
			lock(this)
			{
				
				int x;
				// At most 300 requests are moved per run, under the lock, so the rest wait for a
				// later run.
				for (x = 0; x < 300; x++)
				{
					try
					{
                        if (list.Count != 0)
						{
                            tmpQueue.put(list[0]);
                            list.RemoveAt(0);
						}
					}
					catch (Exception)
					{
						break;
					}
				}
			}      
						
			while(tmpQueue.size() != 0)
			{
				// Each request is handled under the same monitor as the synchronized methods;
				// leaves of a closed realm are skipped and nBaseAdminException from the server
				// call is ignored.
				lock(this)
				{
					Joins msg = (Joins) tmpQueue.pop();
					if(msg != null)
					{
						try
						{
							if(msg.source.getRealm().isClosed == false)
							{
								msg.source.getJoinDetailsFromServer();
							}
						}
						catch(nBaseAdminException)
						{

						}
					}
				}
			}
		} 
		
		internal sealed class Joins
		{
			internal readonly nLeafNode source;

			public Joins(nLeafNode p_source)
			{
				source = p_source;
			}
		}
	}
}
