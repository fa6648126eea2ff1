using System;
using System.Collections;

using com.lanritro.nirvana.client;

namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// <para>
    /// This class encapsulates details about a connection to the server. These details
    /// are relevant to all Realm based connections
    /// </para>
    /// </summary>
    public class nConnectionDetails : Observable
    {
        /// <summary>
        /// Every getter reads this container live, so values reflect its latest update, not a
        /// snapshot.
        /// </summary>
        internal nConnectionDataContainer myData;
        /// <summary>
        /// Gets the last received event
        /// </summary>
        /// <returns>The last received event</returns>
        public virtual String getLastReceivedEvent()
        {
            return myData.myLastRxEvent;
        }
        /// <summary>
        /// Gets the last send event
        /// </summary>
        /// <returns>The last transmitted event</returns>
        public virtual String getLastTransmittedEvent()
        {
            return myData.myLastTxEvent;
        }

        /// <summary>
        /// Gets the transmit byte count
        /// </summary>
        /// <returns>The total number of bytes transmitted</returns>
        public virtual long getTransimittedByteCount()
        {
            return myData.myByteTx;
        }

        /// <summary>
        /// Gets the receive byte count
        /// </summary>
        /// <returns>The total number of bytes received</returns>
        public virtual long getReceivedByteCount()
        {
            return myData.myByteRx;
        }
        /// <summary>
        /// Gets the total number of received events
        /// </summary>
        /// <returns>The total number of received events</returns>
        public virtual long getEventsReceived()
        {
            return myData.myEventRx;
        }
        /// <summary>Gets the time last received</summary>
        /// <returns>The timestamp of the last received event</returns>
        public virtual long getTimeOfLastReceive()
        {
            return myData.myLastRxTime;
        }

        /// <summary>
        /// Gets the total number of transmitted events
        /// </summary>
        /// <returns>The total number of transmitted events</returns>
        public virtual long getEventsTransmitted()
        {
            return myData.myEventTx;
        }

        /// <summary>
        /// Gets the time last sent
        /// </summary>
        /// <returns>The timestamp of the last transmitt event</returns>
        public virtual long getTimeOfLastTransmitt()
        {
            return myData.myLastTxTime;
        }

        /// <summary>
        /// Gets the current number of events in the connections output queue
        /// </summary>
        /// <returns>The current number of events in the queue</returns>
        public virtual int getQueueSize()
        {
            return myData.myQueueSize;
        }

        /// <summary>
        /// Gets the protocol of the connection
        /// </summary>
        /// <returns>The protocol of the connection</returns>
        public virtual String getProtocol()
        {
            return myData.myProtocol;
        }

        /// <summary>
        /// Gets the subject the connection is running under
        /// </summary>
        /// <returns>The subject the connection is running under</returns>
        public virtual String[] getSubject()
        {
            return myData.mySubject;
        }

        /// <summary>
        /// Gets the ID of the Connection
        /// </summary>
        /// <returns>The id of the connection</returns>
        public virtual String getId()
        {
            return myData.myId;
        }

        /// <summary>
        /// Gets the number of seconds up on the connection
        /// </summary>
        /// <returns>The number of seconds the connection has been up for</returns>
        public virtual long getUpTime()
        {
            return myData.myUpTime;
        }

        /// <summary>
        /// Gets the latency of the connection
        /// </summary>
        /// <returns>The latency of the connection</returns>
        /// <seealso cref="nSession.pingNode()" />
        public virtual int getLatency()
        {
            return myData.myLatency;
        }

        /// <summary>
        /// Gets the enumerator of node l (leaf node) that the client is connected to.
        /// This list will have from 1 to a mulitle of nSessions.
        /// </summary>
        /// <returns>An enumeration of leaf nodes</returns>
        public virtual System.Collections.IEnumerator getBoundNodes()
        {
            // Returns the leaf nodes keyed in myUsers; the value for each key is its selector.
            return myData.myUsers.Keys.GetEnumerator();
        }

        /// <summary>
        /// Gets the selector of node l from getBounds().
        /// </summary>
        /// <param name="leafNode">
        /// A leaf node from the enumeration
        /// </param>
        /// <returns>the selector used</returns>
        public virtual String getSelector(nLeafNode leafNode)
        {
            if (leafNode == null)
            {
                throw new nAdminIllegalArgumentException("Invalid leaf node. object is null");
            }
            // A leaf node not in the map yields null rather than an exception.
            return (String)myData.myUsers[leafNode];
        }
        /// <summary>
        /// Gets if a connection has been closed by the Server at the clients request. If this
        /// connection was terminated due to an error this will return false.
        /// </summary>
        /// <returns>true if the connection has been closed by the server.</returns>
        public virtual bool wasClosedByClient()
        {
            return myData.wasClosedByClient;
        }

        /// <summary>
        /// Returns the Realm name this server is connected to.
        /// </summary>
        /// <returns>the connected realm name as a String</returns>
        public virtual String getRealmName()
        {
            // Throws NullReferenceException if the container has no realm.
            return myData.myRealm.Name;
        }

        internal nConnectionDetails(nConnectionDataContainer data)
        {
            this.myData = data;
            // The mapping registers itself with the container, which keeps it alive, so the result
            // need not be stored.
            new nObservableMapping(this);
        }
        /// <summary>
        /// Each container change is passed to this object's observers with the same argument.
        /// </summary>
        internal virtual void update(Observable obs, Object obj)
        {
            setChanged();
            notifyObservers(obj);
        }
        class nObservableMapping : IObserver
        {
            nConnectionDetails myDetails;
            public nObservableMapping(nConnectionDetails det)
            {
                myDetails = det;
                myDetails.myData.addObserver(this);
            }
            public virtual void update(Observable obs, Object obj)
            {
                myDetails.update(obs, obj);
            }
        }


    }
}
