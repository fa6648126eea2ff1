/*
 * Channel that delivers server status snapshots to nStatusListener callbacks. Each listener is
 * wrapped in an nEventMapping, which is added to the local list and the channel list before a user
 * subscribe request is written. The registration is undone when the reply is not a subscribe.
 * Incoming consume events reach the mapping's go, which rebuilds the event data into an
 * nServerStatus, joining fragments where present, and hands it to the listener.
 */
using System;
using System.IO;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nbase;
using com.lanritro.nirvana.nbase.events;

namespace com.lanritro.nirvana.nAdmin
{
    public class nStatusChannel : nChannel
    {
        private System.Collections.ArrayList myListenerList = new System.Collections.ArrayList();

        public nStatusChannel(nChannelImpl channel) : base(channel)
        {
        }

        /// <summary>
        /// Listen for status events on this channel from the beginning of the channel.
        /// The channel must exist, this method will not create a channel.
        /// </summary>
        /// <param name="nel">event listener</param>
        public virtual void addSubscriber(nStatusListener nel)
        {
            // Null selects the string overload, which subscribes from event id 0.
            addSubscriber(nel, null);
        }

        public virtual void addSubscriber(nStatusListener nel, long eid)
        {
            // Subscribes from the given event id with no selector.
            addSubscriber(nel, null, eid);
        }

        public virtual void addSubscriber(nStatusListener nel, string selector)
        {
            addSubscriber(nel, selector, 0);
        }

        /// <summary>
        /// Matches by reference and removes only the first mapping for the listener, unsubscribing
        /// it through the removeSubscriber overload that takes the mapping. A listener added twice
        /// needs two calls.
        /// </summary>
        public virtual void removeSubscriber(nStatusListener nel)
        {
            for (int i = 0; i < myListenerList.Count; i++)
            {
                nEventMapping em = (nEventMapping) myListenerList[i];
                nStatusListener l = em.getStatusListener();
                if (nel == l)
                {
                    removeSubscriber(em);
                    myListenerList.RemoveAt(i);
                    return;
                }
            }
        }

        public virtual void addSubscriber(nStatusListener nel, string selector,
            long eid)
        {
            var myChannelList = getChannelList();
            nEventMapping em = new nEventMapping(nel);
            myListenerList.Add(em);
            myChannelList.addSub(em, (nChannelQueue)myChannel);
            nEvent evt = new nUserSubscribe(getAttributes(), eid, selector, -1, -1, false);
            nEvent resp = writeEvent(evt);
            // A reply that is not a subscribe drops the listener from the local list and the
            // channel list.
            if (!(resp is nUserSubscribe))
            {
                myListenerList.Remove(em);
                myChannelList.removeSub(em);
            }
        }

        public virtual nServerStatus getFullStatus()
        {
            return null;
        }

        protected internal class nEventMapping : nEventListener
        {
            private nStatusListener myListener;
            /// <summary>
            /// Accumulates fragment data between go calls, and is null when no fragmented message
            /// is in progress.
            /// </summary>
            private MemoryStream baos;

            protected internal nEventMapping(nStatusListener listener)
            {
                myListener = listener;
            }

            protected internal virtual nStatusListener getStatusListener()
            {
                return myListener;
            }

            /// <summary>
            /// Fragments carry nirvanaStatusFragment as a zero-based index and nirvanaStatusTotal
            /// as the count. With a total of 3, fragment 0 starts a new buffer, fragments 0 and 1
            /// append and return null, and fragment 2 appends and completes the message. A later
            /// fragment that arrives with no buffer, as when fragment 0 was not seen, returns null.
            /// </summary>
            protected internal virtual nServerStatus convert(nConsumeEvent evt)
            {
                MemoryStream bais;
                bool fragmentedMessage = false;
                if (evt.getProperties().containsKey("nirvanaStatusFragment"))
                {
                    // NEED TO COMBINE THE STATUS MESSAGE FRAGMENTS
                    if (evt.getProperties().getInt("nirvanaStatusFragment") == 0)
                    {
                        baos = new MemoryStream();
                    }

                    if (baos != null)
                    {
                        baos.Write(evt.getEventData(), 0, evt.getEventData().Length);
                    }
                    else
                    {
                        return (null);
                    }

                    // if this isn't the last fragment
                    if (evt.getProperties().getInt("nirvanaStatusFragment") + 1 !=
                        evt.getProperties().getInt("nirvanaStatusTotal")) 
                    {
                        return (null);
                    }

                    fragmentedMessage = true;
                }

                if (!fragmentedMessage)
                {
                    bais = new MemoryStream(evt.getEventData());
                }
                else
                {
                    baos.Flush();
                    // The buffer is dropped after use, so the next fragmented message must start
                    // again at fragment 0.
                    bais = new MemoryStream(baos.GetBuffer());
                    baos = null;
                }

                var ois = new fEventInputStream(bais);
                var retMe = new nServerStatus();
                retMe.readExternal(ois);

                return (retMe);
            }

            /// <summary>
            /// Null results from incomplete fragments are not passed on. Exceptions from conversion
            /// or from the listener are logged as warnings instead of propagating.
            /// </summary>
            public virtual void go(nConsumeEvent evt)
            {
                try
                {
                    nServerStatus ns = convert(evt);
                    if (ns != null)
                    {
                        myListener.go(ns);
                    }
                }
                catch (Exception e)
                {
                    fLogger.log.report(fLog.WARN, e);
                }
            }
        }
    }
}
