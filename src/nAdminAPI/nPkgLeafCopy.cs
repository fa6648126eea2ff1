/*
 * Copies a channel's stored events into a new channel, possibly in another realm. The constructors
 * find the source channel through the source leaf's realm; with no stored events they create the
 * destination at once, otherwise they subscribe and go receives each event, creates the
 * destination on the first one, publishes batches in transactions and covers gaps in the ID
 * sequence with filler events that it then purges. go marks the copy finished once an event at or
 * past the last stored ID seen at start arrives, or when the command status asks to stop, and
 * wakes any caller blocked in waitForComplete.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using com.lanritro.foundation.collections;
using com.lanritro.foundation.fbase;
using com.lanritro.nirvana.client;
using nChannel = com.lanritro.nirvana.client.nChannel;
using nChannelAttributes = com.lanritro.nirvana.client.nChannelAttributes;
using nConsumeEvent = com.lanritro.nirvana.client.nConsumeEvent;
using nEventListener = com.lanritro.nirvana.client.nEventListener;
using nSessionNotConnectedException = com.lanritro.nirvana.client.nSessionNotConnectedException;
namespace com.lanritro.nirvana.nAdminAPI
{
	
	
	sealed class nPkgLeafCopy:nEventListener, IObserver
	{
		/// <summary>
		/// ID of the previous event handled; -1 until the first event, which go treats as the cue
		/// to create the destination.
		/// </summary>
		private long lastEid = - 1;
        private long currentEid;
        private long lastKnownChanEid;
        private readonly List<nConsumeEvent> events = new List<nConsumeEvent>();
        /// <summary>
        /// Size of the current ID gap, set by go and reset to 0 once filler events have covered it.
        /// </summary>
        private long missedEvents = 0;
        private bool abort = true;
		private readonly Object waitObject = new System.Object();
		/// <summary>
		/// finished and failure are shared between go's thread and a caller in waitForComplete;
		/// finished is read and written under waitObject.
		/// </summary>
		private bool finished;
		/// <summary>
		/// First failure from creating, publishing or filling the destination; later failures do
		/// not replace it.
		/// </summary>
		private Exception failure;
		private readonly nCommandStatus myCommandStatus;
		private nRealmNode toRealm;
		private readonly nACL myACL;
        private readonly nLeafNode mySource;
        private nChannel srcChannel;
        private nChannel destChannel;
        private nChannelAttributes attr;
        private com.lanritro.nirvana.client.nTransactionAttributes TXAttrib;
        private com.lanritro.nirvana.client.nTransaction tx;
        private com.lanritro.nirvana.client.nChannelAttributes newAttr;
        /// <summary>
        /// totalPublished counts real and filler events published; totalHandled counts only source
        /// events and drives the progress percentage.
        /// </summary>
        private int totalPublished;
        private long totalHandled;
        
		/// <summary>
		/// A failure while setting up the copy, or one the copy meets while the caller waits for it,
		/// reaches the caller as an nBaseAdminException.
		/// </summary>
		public nPkgLeafCopy(nRealmNode p_toRealm, nLeafNode source, string p_destChan, bool p_waitForComplete, nACL acl, nCommandStatus cmdStatus)
		{
			myCommandStatus = cmdStatus;
			mySource = source;
			myACL = acl;
			try 
			{
				toRealm = p_toRealm;
				nNode node = mySource.getParent();
                // Walks up from the leaf's parent to the enclosing realm node, whose session is
                // where the source channel is looked up.
                while (!(node is nRealmNode))
                {
                    node = node.getParent();

                }
				nRealmNode thisRealm = (nRealmNode) node;
                srcChannel = thisRealm.getSession().findChannel(mySource.getAttributes());
				
				attr = mySource.getAttributes();
				newAttr = new nChannelAttributes();
				// The destination takes the source's TTL, max events, type and mode, under the new
				// name.
				newAttr = setAttributes(attr, newAttr);
				newAttr.setName(p_destChan);
                // The last stored ID at start marks where the copy ends; events published later
                // are not waited for.
                lastKnownChanEid = srcChannel.getLastStoredEID();
                // With stored events, the destination is created by go on the first delivered
                // event; with none, it is created here, starting at the last stored ID when one
                // exists, else at 0.
                if (mySource.myCurrentNumberOfEvents > 0)
                {
                    // Subscribes with start ID 0; events then arrive through go.
                    srcChannel.addSubscriber(this, 0);
                    if (p_waitForComplete)
                        waitForComplete();
                }
                else if (lastKnownChanEid > -1)
                {
                    nLeafNode tmpLeaf = toRealm.createChannel(newAttr, lastKnownChanEid, acl);
                    destChannel = tmpLeaf.myClientChannel;
                }
                else
                {
                    nLeafNode tmpLeaf = toRealm.createChannel(newAttr, 0, acl);
                    destChannel = tmpLeaf.myClientChannel;
                }
			}
			catch (Exception e)
			{
				// Only the message survives the wrap, also for a failure thrown by
				// waitForComplete.
				throw new nBaseAdminException(e.Message);
			}
		}
		
		/// <summary>
		/// Works as the other constructor, except the given attributes are used as they are;
		/// setName renames the caller's attributes object itself.
		/// </summary>
		public nPkgLeafCopy(nRealmNode p_toRealm, nLeafNode source, string p_destChan, nChannelAttributes p_attr, bool p_waitForComplete, nACL acl, nCommandStatus cmdStatus)
		{
            myCommandStatus = cmdStatus;
            mySource = source;
            myACL = acl;
            try
            {
                toRealm = p_toRealm;
                nNode node = mySource.getParent();
                while (!(node is nRealmNode))
                {
                    node = node.getParent();

                }
                nRealmNode thisRealm = (nRealmNode)node;
                srcChannel = thisRealm.getSession().findChannel(mySource.getAttributes());

                p_attr.setName(p_destChan);
                newAttr = p_attr;
                // The last stored ID is the end marker, as in the other constructor.
                lastKnownChanEid = srcChannel.getLastStoredEID();
                if (mySource.myCurrentNumberOfEvents > 0)
                {
                    srcChannel.addSubscriber(this, 0);
                    if (p_waitForComplete)
                        waitForComplete();
                }
                else if (lastKnownChanEid > -1)
                {
                    nLeafNode tmpLeaf = toRealm.createChannel(p_attr, lastKnownChanEid, acl);
                    destChannel = tmpLeaf.myClientChannel;
                }
                else
                {
                    nLeafNode tmpLeaf = toRealm.createChannel(p_attr, 0, acl);
                    destChannel = tmpLeaf.myClientChannel;
                }
            }
            catch (Exception e)
            {
                throw new nBaseAdminException(e.Message);
            }
        }
		
		/// <summary>
		/// Copies four settings one by one; an nBaseClientException stops the copy and leaves the
		/// remaining settings at the new object's defaults. Returns p_dest itself.
		/// </summary>
		private static nChannelAttributes setAttributes(nChannelAttributes p_src, nChannelAttributes p_dest)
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
		/// Tells the source leaf it has updated and stops observing it, so this runs once per
		/// registration; errors are ignored.
		/// </summary>
		public void  update(Observable p_node, System.Object p_object)
		{
			try
			{
                mySource.hasUpdated();
				mySource.deleteObserver(this);
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Blocks until go has marked the copy finished (on completion or abort), also when that
        /// came before this wait; if it never comes, the caller waits without limit. A failure the
        /// copy met is then thrown to the caller.
        /// </summary>
        private void waitForComplete()
        {
            try
            {
                lock (waitObject)
                {
                    while (!finished)
                        System.Threading.Monitor.Wait(waitObject);
                }
            }
            catch (Exception)
            {

            }
            if (failure != null)
                throw failure;
        }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void  go(nConsumeEvent evt)
		{
			currentEid = evt.getEventID();
            // The first event creates the destination with its own ID as the start, e.g. event 5
            // gives a destination starting at 5; a creation failure is kept in failure for the
            // waiting caller.
            if (lastEid == -1)
            { // First event
                try
                {
                    destChannel = toRealm.createChannel(newAttr, currentEid, myACL).myClientChannel;
                }
                catch (nBaseClientException e)
                {
                    failure = e;
                }
                missedEvents = 0;
            }
            else if (((currentEid - lastEid) > 1))
            {
                if (events.Count > 0)
                {
                    fLogger.log.report(fLog.DEBUG, "Missed events, publishing " + events.Count
                                       + " events to channel, eid " + events[0].getEventID() + " to "
                                       + events[events.Count - 1].getEventID());
                    totalPublished += events.Count;
                    publishEvents(events);
                    events.Clear();
                }
                missedEvents = (currentEid - (lastEid + 1));
            }
            // After the flush above the buffer is already empty here, so normally only the filler
            // and purge steps below run.
            if (missedEvents > 0)
            {
                if (events.Count > 0)
                {
                    // We have events and we have missed events, thats not good
                    try
                    {
                        fLogger.log.report(fLog.DEBUG, "Missed events, publishing " + events.Count
                                       + " events to channel, eid " + (destChannel.getLastEID() + 1) + " to "
                                       + (destChannel.getLastEID() + missedEvents));
                    }
                    catch (Exception)
                    {
                    }
                    totalPublished += events.Count;
                    publishEvents(events);
                    events.Clear();
                }
                // Filler events are published for the gap and the range lastEid + 1 to currentEid
                // - 1, 7 to 8 in the example, is then purged from the destination; failures in
                // logging or fillers do not stop the purge.
                try
                {
                    fLogger.log.report(fLog.DEBUG, "Missed events, publishing " + missedEvents
                                   + " events to channel, eid " + (destChannel.getLastEID() + 1) + " to "
                                   + (destChannel.getLastEID() + missedEvents));
                    totalPublished += (int) missedEvents;
                    publishPurgedEvents(missedEvents);
                    fLogger.log.report(fLog.DEBUG, "Purging " + missedEvents + " events from channel, eid "
                                       + (lastEid + 1) + " to " + destChannel.getLastEID());
                }
                catch (Exception)
                {
                }
                purgeEvents(lastEid + 1, (currentEid - 1));
                missedEvents = 0;
            }
            events.Add(evt);
            // Flushes every ten events, or at once when the last known ID (or, that one gone, a
            // later one) arrives so the tail is not left behind.
            if (events.Count == 10 || currentEid >= lastKnownChanEid)
            {
                try
                {
                    fLogger.log.report(fLog.DEBUG, "Publishing " + events.Count
                                   + " events to channel, eid " + (destChannel.getLastEID() + 1) + " to "
                                   + (destChannel.getLastEID() + events.Count));
                }
                catch (Exception)
                {
                }
                totalPublished += events.Count;
                publishEvents(events);
                events.Clear();
                // Completion stops the subscription and wakes waiters; an error while removing the
                // subscriber skips the wake-up.
                if (currentEid >= lastKnownChanEid)
                { // We have completed copying recorded data
                    try
                    {
                        fLogger.log.report(fLog.DEBUG, "Finished copying channel, removing subscriber");
                        srcChannel.removeSubscriber(this);
                        
                        lock (waitObject)
                        {
                            finished = true;
                            try
                            {
                                System.Threading.Monitor.PulseAll(waitObject);
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            // lastEid moves forward even after completion or abort, so a later event is measured
            // against this one.
            lastEid = currentEid;
            totalHandled++;
            
            // Progress is an integer percent of the source's event count, e.g. 25 handled of 200
            // gives 12; a status call returning false aborts.
            long perc = (totalHandled * 100 / mySource.myCurrentNumberOfEvents);
            if (myCommandStatus != null)
            {
                abort = !myCommandStatus.status((int)perc, evt.getEventID());
                // Abort stops the subscription and wakes waiters; events still in the buffer stay
                // unpublished and the destination keeps what was already committed.
                if (abort)
                {
                    try
                    {
                        fLogger.log.report(fLog.DEBUG, "Aborting copy channel, removing subscriber");
                        srcChannel.removeSubscriber(this);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.StackTrace);
                    }
                    lock (waitObject)
                    {
                        finished = true;
                        try
                        {
                            System.Threading.Monitor.PulseAll(waitObject);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
        }

		/// <summary>
		/// Errors from the destination's purge are ignored.
		/// </summary>
		private void  purgeEvents(long startEid, long endEid)
		{
			try
			{
				destChannel.purgeEvents(startEid, endEid);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// One transaction per batch; a failure drops that batch and is kept for a waiting caller.
		/// </summary>
		private void  publishEvents(List<nConsumeEvent> p_events)
		{
			try
			{
				// Transaction attributes and the transaction are rebuilt per call and kept in
				// fields shared with publishPurgedEvents.
				TXAttrib = new nTransactionAttributes(destChannel);
				tx = nTransactionFactory.create(TXAttrib);
				
				// And lets publish them
				tx.publish(p_events);

				tx.commit();
			}
			catch (Exception e)
			{
				if (failure == null)
					failure = e;
			}
		}
		
		/// <summary>
		/// Publishes numEvents one-byte filler events named TX-0 upward in transactions of up to
		/// ten. Example: 23 gives batches of 10 and 10, then the list trimmed to 3 for the last
		/// one; 4 gives one batch of 4. go calls it only with a positive count.
		/// </summary>
		private void  publishPurgedEvents(long numEvents)
		{
			try
			{
				TXAttrib = new nTransactionAttributes(destChannel);
				
				// we create an event with 1 byte of data
				byte[] myData = new byte[1];
				{
					
					int i;
					for (i = 0; i < 1; i++)
					{
						myData[i] = (byte) ((i % 90) + 32);
					}
				}
				
				// and build a transaction with 10 of them
				int numberOfEvents = 10;
				
				List<nConsumeEvent> events = new List<nConsumeEvent>();
				
				if (numEvents <= 10)
					numberOfEvents = (int)numEvents;
				
				int q;
				for (q = 0; q < numberOfEvents; q++)
				{
                    nConsumeEvent triggerEvent = new nConsumeEvent("TX-" + q , myData);
					events.Add(triggerEvent);
				}
				
				// see how many batches we have to do (aka publish again and again)
				int numberOfBatches = (int) (numEvents / numberOfEvents);
				
				// see how many events are left to published after we've done all the batches,
				// and create a publish transaction for them
				int remainderEvents = (int) (numEvents - (numberOfBatches * numberOfEvents));
				
				for (int i = numberOfBatches; i != 0; i--)
				{
					tx = nTransactionFactory.create(TXAttrib);
					
					// Add our event to the transaction and commit it to the channel
					tx.publish(events);
					
					tx.commit();
				}
				if (remainderEvents > 0)
				{
					tx = nTransactionFactory.create(TXAttrib);
					
					// Trimming reuses the ten fillers already built: a remainder of 3 keeps TX-0
					// to TX-2.
					events.RemoveRange(remainderEvents, events.Count - remainderEvents);
					
					// Add our event to the transaction and commit it to the channel
					tx.publish(events);
					
					tx.commit();
				}
			}
			catch (Exception e)
			{
				if (failure == null)
					failure = e;
			}
		}
	}
}
