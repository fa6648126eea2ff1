/*
 * Fans each logged message out to the registered nLogListener objects and keeps the last 20
 * messages so a listener added later is sent them first. report appends to the history and
 * forwards to every current listener, while addListener and delListener change the list under a
 * lock on it.
 */
using System;
using System.Collections;
namespace com.lanritro.nirvana.nAdminAPI
{
	/// <summary> Package Level
	/// </summary>
	sealed class nPkgLogListener:com.lanritro.foundation.fbase.fLoggerListener
	{
		private System.Collections.ArrayList myListeners;
		private System.Collections.ArrayList myHistory;

		/// <summary> Constructor
		/// 
		/// </summary>
		public nPkgLogListener()
		{
			myListeners = new System.Collections.ArrayList();
			myHistory = new System.Collections.ArrayList();
		}

		public void  addListener(nLogListener list)
		{
			int i;
			// Replays newest first: with three stored messages it reports index 2, then 1, then 0,
			// before the listener joins.
			for (i = myHistory.Count; i > 0; i--)
			{
				list.report((System.String) myHistory[i - 1]);
			}
			lock (myListeners)
			{
				myListeners.Add(list);
			}
		}

		public int size()
		{
			return myListeners.Count;
		}

		public void  delListener(nLogListener list)
		{
			int i;
			lock (myListeners)
			{
				for (i = 0; i < myListeners.Count; i++)
				{
					// Compares by reference and removes only the first match.
					if (myListeners[i] == list)
					{
						myListeners.RemoveAt(i);
						return;
					}
				}
			}
		}

		public  void  report(System.String msg)
		{
			myHistory.Add(msg);
			// Caps the history at 20 by dropping the oldest entry when the 21st arrives.
			if (myHistory.Count > 20)
				myHistory.RemoveAt(0);

			nLogListener list;
			for (int i = 0; i < myListeners.Count; i++)
			{
				list = (nLogListener) myListeners[i];
				list.report(msg);
			}
		}
	}
}
