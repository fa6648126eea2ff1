/*
 * Holds incomplete join information per leaf and, on a scheduled run, hands each back to its
 * leaf's constructJoinInfo. Scheduling uses a flag: setup(1000) on the first add, 1000 from
 * reSchedule while entries remain, otherwise the flag clears so the next add schedules again.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using fScheduledTask = com.lanritro.foundation.fbase.fScheduledTask;
using nJoinInformation = com.lanritro.nirvana.client.nJoinInformation;

namespace com.lanritro.nirvana.nAdminAPI
{
	sealed class nPkgIncompleteJoinQueue:fScheduledTask
	{
        private bool scheduled = false;

		private System.Collections.ArrayList list = new System.Collections.ArrayList();
		
		public nPkgIncompleteJoinQueue()
		{
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void  addJoin(nJoinInformation join, nLeafNode source)
		{
			list.Add(new incompleteJoin(join, source));
			if(scheduled == false)
			{
				scheduled = true;
				setup(1000);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public override long reSchedule()
		{
			if(list.Count != 0)
				return 1000;

			scheduled = false;
			return -1;
		} 

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void  execute()
		{
			// The list is swapped for a fresh one and the old one processed; the whole run holds
			// the instance monitor, so addJoin waits until it ends.
			ArrayList tmpQueue = list;
            list = new ArrayList();
			
			for(int i = 0; i < tmpQueue.Count; i++)
			{
				incompleteJoin msg = (incompleteJoin) tmpQueue[i];
				if(msg != null)
				{
					msg.source.constructJoinInfo(msg.join);
				}
			}
		} 
		
		internal sealed class incompleteJoin
		{
			internal readonly nJoinInformation join;
			internal readonly nLeafNode source;
			public incompleteJoin(nJoinInformation p_join, nLeafNode p_source)
			{
				join = p_join;
				source = p_source;
			}
		}
	}
}
