/*
 * Copies the events of one queue into a newly created queue on a target realm. Each constructor
 * walks up from the source leaf to its realm, finds the source queue through that realm's session,
 * creates the destination queue, then starts a background thread on run and, if asked, blocks in
 * waitForComplete. run peeks events page by page and hands each to go, which buffers them and
 * publishes every ten as one transaction; run flushes any remainder at the end. Progress goes to
 * the command status, whose false reply sets abort, while finished, failure and waitObject link
 * the copy thread to a waiting caller.
 */
using System;
using System.Threading;
using System.Collections;
using System.Runtime.CompilerServices;
using com.lanritro.nirvana.client;
using com.lanritro.foundation.fbase;
namespace com.lanritro.nirvana.nAdminAPI
{
	/// <summary> Package Level
	/// </summary>
	sealed class nPkgQLeafCopy
	{
		private nRealmNode toRealm;
		//first constructor can be used to create a local queue
		//second constructor should be used to create a new 
		//queue on a remote realm
		private nQueue srcQueue;
		private nQueue destQueue;
		private nChannelAttributes attr;
		private readonly nCommandStatus myCommandStatus;
		private long totalHandled;
		private bool abort;
		private readonly nLeafNode mySource;
		private System.Collections.ArrayList events = new ArrayList();
		private readonly System.Object waitObject = new System.Object();
		private bool finished;
		private System.Exception failure;
		private nTransactionAttributes TXAttrib;
		private nTransaction tx;

		/// <summary>
		/// Copies TTL, max events, type and mode from p_src onto p_dest; a client exception part
		/// way keeps the fields already set and still returns p_dest.
		/// </summary>
		private static nChannelAttributes setAttributes(nChannelAttributes p_src,nChannelAttributes p_dest)
		{
			try
			{
				p_dest.setTTL(p_src.getTTL());
				p_dest.setMaxEvents(p_src.getMaxEvents());
				p_dest.setType(p_src.getType());
				p_dest.setChannelMode(p_src.getChannelMode());
			}
			catch (nBaseClientException)
			{
			}
			return p_dest;
		}

		/// <summary>
		/// Creates the destination queue on the target realm; a failure here, or one the copy meets
		/// while the caller waits for it, reaches the caller as an nBaseAdminException.
		/// </summary>
		public nPkgQLeafCopy(nRealmNode p_toRealm, nLeafNode source, System.String p_destQueue, bool p_waitForComplete, nACL acl, nCommandStatus cmdStatus)
		{
			// The thread is created first but started only after the destination queue exists, so
			// a failure before at.Start means no copy runs.
			System.Threading.Thread at = new System.Threading.Thread(new System.Threading.ThreadStart(run));
			at.Name="Copy "+source.Name;
			at.IsBackground = true;
			myCommandStatus = cmdStatus;
			mySource = source;
			try
			{
				nNode parent = mySource.getParent();
				// Climbs parent by parent until a realm node, whose session owns the source queue.
				while (!(parent is nRealmNode))
				{
					parent = parent.getParent();
				}
				nRealmNode rnSrc=(nRealmNode) parent;
				srcQueue = rnSrc.getSession().findQueue(mySource.getAttributes());
				attr = mySource.getAttributes();
				nChannelAttributes d=setAttributes( attr, new nChannelAttributes());
				// Set after the attribute copy, so the destination is a queue whatever mode the
				// source had.
				d.setChannelMode(nChannelAttributes.QUEUE_TYPE);
				d.setName(p_destQueue);
				nLeafNode l=p_toRealm.createQueue(d, acl);
				destQueue=l.myClientQueue;
				at.Start();
				if (p_waitForComplete)
				{
				    waitForComplete();
				}
			}
			catch (System.Exception cnfe)
			{
                // Only the message is carried over into the admin exception.
                throw new nBaseAdminException(cnfe.Message);
			}
		}

		/// <summary>
		/// Uses the caller's attributes for the destination instead of the source's, writing the
		/// name and queue mode into p_attr itself, so the caller's object is changed.
		/// </summary>
		public nPkgQLeafCopy(nRealmNode p_toRealm, nLeafNode source, System.String p_destQueue, nChannelAttributes p_attr , bool p_waitForComplete, nACL acl, nCommandStatus cmdStatus)
		{
			System.Threading.Thread at = new System.Threading.Thread(new System.Threading.ThreadStart(run));
			at.Name="Copy "+source.Name;
			at.IsBackground = true;
			myCommandStatus = cmdStatus;
			mySource = source;
			try
			{
				toRealm = p_toRealm;
				nNode parent = mySource.getParent();
				while (!(parent is nRealmNode))
				{
					parent = parent.getParent();
				}
				nRealmNode rnSrc=(nRealmNode) parent;
				srcQueue = rnSrc.getSession().findQueue(mySource.getAttributes());
				attr = mySource.getAttributes();
				p_attr.setName(p_destQueue);
				p_attr.setChannelMode(nChannelAttributes.QUEUE_TYPE);
				destQueue=toRealm.createQueue(p_attr, acl).myClientQueue;
				at.Start();
				if (p_waitForComplete)
				{
				    waitForComplete();
				}
			}
			catch (System.Exception cnfe)
			{
                throw new nBaseAdminException(cnfe.Message);
			}
		}

		/// <summary>
		/// Body of the copy thread. Before each event it checks abort and, if set, wakes waiters
		/// and returns. Only nBaseClientException is stored in failure; the finally block sets
		/// finished on every exit, so a waiter wakes after an abort or any other exception too.
		/// </summary>
		public void  run()
		{
			try
			{
				nQueueSyncReader qr;
				nQueuePeekContext pc;
				qr = srcQueue.createReader(new nQueueReaderContext());
				pc = nQueueReader.createContext(5);
				// A null first page means there is nothing to copy, and the else branch only wakes
				// waiters.
				nConsumeEvent[] nb=((nQueueReader) qr).peek(pc);
				if (nb != null)
				{
					for (int i = 0; i < nb.Length; i++)
					{
						if (abort)
						{
							lock (waitObject)
							{
                                try
                                {
                                    System.Threading.Monitor.PulseAll(waitObject);
                                }
                                catch (System.Exception)
                                {
                                }
							}
							return ;
						}
						go(nb[i]);
					}
					// Keeps paging while the context reports more and no abort has been requested.
					while (pc.hasMore() && !abort)
					{
						nb=((nQueueReader) qr).peek(pc);
						if (nb != null)
						{
							for (int i = 0; i < nb.Length; i++)
							{
								if (abort)
								{
									lock (waitObject)
									{
                                        try
                                        {
                                            System.Threading.Monitor.PulseAll(waitObject);
                                        }
                                        catch (System.Exception)
                                        {
                                        }
									}
									return ;
								}
								go(nb[i]);
							}
						}
					}
					try
					{
						// Flushes the final partial batch under the same lock go holds, since a
						// Synchronized instance method locks this.
						lock (this)
						{
							if (events.Count > 0)
							{
								publishEvents(events);
								events.Clear();
							}
						}
                        com.lanritro.foundation.fbase.fLogger.log.report(fLog.DEBUG, "Finished copying queue");
					    
						lock (waitObject)
						{
                            try
                            {
                                System.Threading.Monitor.PulseAll(waitObject);
                            }
                            catch (System.Exception)
                            {
                            }
						}
					}
					catch (System.Exception)
					{
					}
				}
				else
				{
					lock (waitObject)
					{
                        try
                        {
                            System.Threading.Monitor.PulseAll(waitObject);
                        }
                        catch (System.Exception)
                        {
                        }
					}
				}
			}
			catch (nBaseClientException e)
			{
				failure = e;
			}
			finally
			{
				lock (waitObject)
				{
					// waitForComplete loops on this flag, so the earlier PulseAll calls alone do
					// not end its wait.
					finished = true;
					System.Threading.Monitor.PulseAll(waitObject);
				}
			}
		}

		/// <summary>
		/// Blocks until run has ended, also when it ended before this wait began, then throws a
		/// failure the copy met.
		/// </summary>
		void  waitForComplete()
		{
			lock (waitObject)
			{
                try
                {
                    // The loop lets a waiter that begins after run ended return at once, and keeps
                    // waiting through pulses that come before finished is set.
                    while (!finished)
                        System.Threading.Monitor.Wait(waitObject);
                }
                catch (System.Exception)
                {
                }
			}
			// Read after the lock is released; it holds either a reader failure from run or a
			// publish failure from publishEvents.
			if (failure != null)
				throw failure;
		}

		/// <summary>
		/// Buffers the event and publishes once ten are held, so every batch but the last has
		/// exactly ten. Progress is a percentage: the 25th event of 200 gives 25 * 100 / 200 = 12.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void  go(nConsumeEvent evt)
		{
			events.Add(evt);
			if (events.Count >= 10)
			{
				com.lanritro.foundation.fbase.fLogger.log.report(fLog.DEBUG, "Publishing " + events.Count + " events to queue");
				publishEvents(events);
				events.Clear();
			}
			totalHandled++;
			int result=0;
			try
			{
				result=(int) (totalHandled * 100/mySource.myCurrentNumberOfEvents);
			}
			catch (System.Exception)
			{
				//ignore div by zero
			}
			// A false reply sets abort, which run checks before the next event.
			if (myCommandStatus != null)
				abort=!myCommandStatus.status(result, evt.getEventID());
		}

		/// <summary>
		/// Pushes the whole batch in one transaction so it commits together; a failure drops the
		/// batch and is kept for a waiting caller.
		/// </summary>
		void  publishEvents(System.Collections.ArrayList p_events)
		{
			try
			{
				TXAttrib = new nTransactionAttributes(destQueue);
				tx=nTransactionFactory.create(TXAttrib);
				// Counts the events field while indexing p_events; every caller passes that same
				// list.
				for (int i = 0; i < events.Count; i++)
				{
					tx.push((nConsumeEvent) p_events[i]);
				}
				tx.commit();
			}
			catch (System.Exception e)
			{
				failure = e;
			}
		}
	}
}
