/*
 * Holds one connection's identity and latest traffic figures. update copies queue size, uptime,
 * byte and event counts, times and latency from an nConnectionStatus, then names the last sent and
 * received events through the default event factory and notifies observers. The container
 * registers as a close listener on its realm node and drops that reference when the node closes.
 */
using System;
using System.Collections;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nbase;

namespace com.lanritro.nirvana.nAdminAPI{

	/// <summary>
	/// This class is a container for basic connection node information
	/// </summary>
	internal class nConnectionDataContainer : Observable, nPkgCloseListener{
			internal String myId;
			internal String[] mySubject;
			internal String myProtocol;
			internal long myEventTx;
			internal long myEventRx;
			internal long myByteTx;
			internal long myByteRx;
			internal long myLastTxTime;
			internal long myLastRxTime;
			internal int myQueueSize;
			internal long myUpTime;
			internal int myLatency;
			internal String myLastTxEvent;
			internal String myLastRxEvent;
			internal Hashtable myUsers = new Hashtable();
			internal nRealmNode myRealm;
			internal bool wasClosedByClient;

			internal nConnectionDataContainer(String id, String[] subject, String protocol, nRealmNode realm)
			{
			myId = id;
			mySubject = subject;
			myProtocol = protocol;
			myRealm = realm;
			if (myRealm != null)
			{
				// A null realm is never registered, so closed() is only called for a real node.
				myRealm.addCloseListener(this);
			}
			}

			public virtual void closed(nRealmNode node)
			{
					// Close events from other nodes leave myRealm unchanged.
					if (node.Equals(myRealm))
					{
							myRealm = null;
					}
			}

			internal virtual void update(nConnectionStatus cs)
			{
				myQueueSize = cs.getQueueSize();
				myUpTime = cs.getUptime();
				myByteTx = cs.getSentBytes();
				myLastTxTime = cs.getSentTime();
				myEventTx = cs.getSentCount();
				myByteRx = cs.getReceivedBytes();
				myLastRxTime = cs.getReceivedTime();
				myEventRx = cs.getReceivedCount();
				 
				// If the default factory is not an nAdminEventFactory, the cast throws and the
				// counters set above are kept.
				nAdmin.events.nAdminEventFactory factory = (nAdmin.events.nAdminEventFactory) nbase.events.nEventFactory.getDefault();
				myLastTxEvent = factory.getName(cs.getSentEventId());
				myLastRxEvent = factory.getName(cs.getReceivedEventId());
				myLatency = cs.getLatency();
				setChanged();
				// An observer failure is logged as a warning, so update still returns normally.
				try
				{
					notifyObservers();
				}
				catch (Exception e)
				{
					foundation.fbase.fLogger.log.report(foundation.fbase.fLog.WARN, e);
				}
			}
	}
}
