/*
 * Receives a realm server's status events and routes each, by its Name property, to one of six
 * handlers that update the realm node and the leaves, data groups, connections and interfaces
 * under it. The handlers are built once in the constructor and keyed by the name each passes to
 * the StatusHandler base. Handlers with a payload take the Data byte array, gunzip it when
 * Compressed is set, and read a count followed by that many serialized status records. closed
 * clears only this listener's own realm reference and detaches it, while the handlers keep their
 * own reference.
 */
using System;
using System.Collections;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nbase;
using com.lanritro.foundation.io;
namespace com.lanritro.nirvana.nAdminAPI
{
	/// <summary> Package Level
	/// </summary>
	sealed class nPkgStatusListener : com.lanritro.nirvana.nAdmin.nStatusListener, nPkgCloseListener, nDataStreamListener
	{
		private nRealmNode myRealm;
		/// <summary> The status handlers, keyed by the name of the status update they process
		/// 
		/// </summary>
		private readonly com.lanritro.foundation.collections.fSortedList<string, StatusHandler> myHandlers;

		/// <summary> Called by the nRealmNode when it closes itself so it no longer
		/// receives any updates.
		/// </summary>
		public void  closed(nRealmNode node)
		{
			//We have to compare realmnodes using the equals method as there may be no other
			//reference to the node
			if (node.Equals(myRealm))
			{
				// Detaches before dropping the reference, because detaching goes through the
				// realm.
				myRealm.delCloseListener(this);
				myRealm=null;
			}
		}

		/// <summary> Constructor
		/// 
		/// </summary>
		/// <param name="node">The nRealmNode that is using a global instance of this class to receive updates.
		/// </param>
		public nPkgStatusListener(nRealmNode node)
		{
			myRealm = node;
			myRealm.addCloseListener(this);
			myHandlers=new com.lanritro.foundation.collections.fSortedList<string, StatusHandler>();
			// If a handler fails to build, the ones after it are not registered and the message
			// only goes to the console.
			try
			{
				StatusHandler rh = new RealmStatusHandler(myRealm);
				myHandlers.Add(rh.getKey(), rh);
				StatusHandler tph = new ThreadPoolStatusHandler(myRealm);
				myHandlers.Add(tph.getKey(), tph);
				StatusHandler chs = new StoreStatusHandler(myRealm);
				myHandlers.Add(chs.getKey(), chs);
				StatusHandler dgh = new DataGroupStatusHandler(myRealm);
				myHandlers.Add(dgh.getKey(), dgh);
				StatusHandler conh = new ConnectionStatusHandler(myRealm);
				myHandlers.Add(conh.getKey(), conh);
				StatusHandler inth = new InterfaceStatusHandler(myRealm);
				myHandlers.Add(inth.getKey(), inth);
			}
			catch (System.Exception e)
			{
                System.Console.WriteLine(e.Message);
			}
		}

		/// <summary> The server status interface method, this is not used by the AdminAPI
		/// but is required for interface compatibility with the nirvana.nAdmin.nStatusListener interface
		/// </summary>
		/// <param name="status">A server status object that is never used.
		/// </param>
		public void  go(nServerStatus status)
		{
		}

		/// <summary> The nDataStreamListener Interface method, This is called when an update is received from the Event Channel.
		/// This method checks for the objects that have been added to it's handler list and routes the messages to the handler
		/// that matches the name specified in the event properties.
		/// </summary>
		public void  onMessage(nConsumeEvent evt)
		{
			if (evt.getProperties() != null)
			{
				// Events without properties or without a Name are ignored.
				System.String name = evt.getProperties().getString("Name");
				if (name != null)
				{
					StatusHandler sh = myHandlers.find(name);
					try
					{
						if (sh != null)
						{
							sh.processEvent(evt);
						}
						else
						{
                            // An unknown name is printed with its channel and properties rather
                            // than dropped silently.
                            System.Console.WriteLine("Received evt from server " + evt.getChannelName() + "\n" + evt.getProperties().ToString());
						}
					}
					catch (System.Exception e)
					{
						// Handler exceptions are printed here and are not passed on to the caller
						// of onMessage.
						System.Console.WriteLine(e.StackTrace);
					}
				}
			}
		}

		#region Inner Classes

		/// <summary>
		/// Base for the handlers: holds the routing key and realm and provides processData to
		/// decode the Data payload. The sbaos and tmp buffers belong to the instance and are reused
		/// by every call.
		/// </summary>
		public abstract class StatusHandler
		{
            public abstract void processEvent(nConsumeEvent evt);
			private String myKey;
			protected nRealmNode myRealm;
			private System.IO.MemoryStream sbaos;
			private byte[] tmp = new byte[10 * 1024];
			
			public StatusHandler(String key, nRealmNode node)
			{
				myKey = key;
				myRealm = node;
				sbaos = new System.IO.MemoryStream(1024);
			}
			
			public String getKey()
			{
					return myKey;
			}

			public byte[] processData(nEventProperties props)
			{
				// When Compressed is false the Data array is returned as it arrived.
				byte[] s = props.getByteArray("Data");
				if(props.getBoolean("Compressed"))
                {
                    try
                    {
                        System.IO.MemoryStream ms = new System.IO.MemoryStream(10 * 1024);
                        ms.Position = 0;
                        ms.Write(s, 0, s.Length);
                        ms.Position = 0;
                        System.IO.Compression.GZipStream z = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Decompress);  
                        int len;
                        // Reads in chunks the size of tmp until Read returns 0; the final
                        // zero-length write adds nothing.
                        do
                        {
                            len = z.Read(tmp, 0, tmp.Length);
                            sbaos.Write(tmp, 0, len);
                        } while (len > 0);
                        z.Close();
                        sbaos.Flush();
                        s = sbaos.ToArray();
                        // Empties the reused buffer for the next call; ToArray has already copied
                        // the bytes out.
                        sbaos.SetLength(0);
                        sbaos.Position = 0;
                    }
                    catch (System.IO.IOException e)
                    {
                        System.Console.WriteLine(e.StackTrace);
                    }
                }
                return s;
			}
		}

		public class RealmStatusHandler : StatusHandler
		{
			public RealmStatusHandler(nRealmNode node) : base("RealmStatus", node)
			{ 
			}
			
			/// <summary>
			/// Copies the counters and times from the properties onto the realm, then triggers its
			/// updates once, after all fields are set.
			/// </summary>
			public override void  processEvent(nConsumeEvent evt)
			{
				if (myRealm == null)
					return ;
				nEventProperties p = evt.getProperties();
				if (p != null)
				{
					myRealm.myTotalSubscribed = p.getLong("Consumed");
					myRealm.myTotalPublished = p.getLong("Published");
					myRealm.myTotalMemory = p.getLong("Total");
					myRealm.myTotalConnection = p.getLong("Connections");
					myRealm.myCurrentConnections = p.getLong("Current");
					myRealm.myFreeMemory = p.getLong("Free");
					myRealm.myNoThreads = p.getInt("Threads");
					myRealm.isPublishPaused = p.getBoolean("PausedPublishing");
					myRealm.myStartTime = com.lanritro.nirvana.client.nConstants.milliToDateTime(p.getLong("Start"));
					myRealm.myServerTime = com.lanritro.nirvana.client.nConstants.milliToDateTime(p.getLong("Now"));
					// updateRealms runs only when the count changes and before the new value is
					// stored: with 3 stored and 4 received it runs once, and the next event
					// carrying 4 does not call it.
					if (myRealm.myNoOfRealms != p.getInt("Realms"))
					{
						myRealm.updateRealms();
						myRealm.myNoOfRealms = p.getInt("Realms");
					}
					myRealm.gc_count = p.getLong("GCCount");
					myRealm.gc_time = p.getLong("GCTime");
					
					myRealm.triggerUpdates(null, false);
				}
			}
		}

		public class ThreadPoolStatusHandler : StatusHandler
		{
			public ThreadPoolStatusHandler(nRealmNode node) : base("ThreadPool", node)
			{
			}
			
			public override void  processEvent(nConsumeEvent evt)
			{
				if (myRealm == null)
					return ;
				nEventProperties p = evt.getProperties();
				if (p != null)
				{
					// Keeps the whole property set rather than single fields.
					myRealm.myThreadDetails = p;
				}
			}
		}

		public class DataGroupStatusHandler : StatusHandler
		{
            /// <summary>
            /// One stream and reader per handler are reused for every event.
            /// </summary>
            private readonly System.IO.MemoryStream bais;
            private readonly fEventInputStream myInputStream; 

			public DataGroupStatusHandler(nRealmNode node) : base("DataGroupStatus", node)
			{
                bais = new System.IO.MemoryStream(1024);
				myInputStream = new fEventInputStream(bais, 1024*1024, true);
			}

			public override void  processEvent(nConsumeEvent evt)
			{
				if (myRealm == null)
					return ;
				nEventProperties p = evt.getProperties();
				if (p != null)
				{
					byte[] s = processData(p);
					
					// Overwrites from the start and rewinds. The stream never shrinks, so bytes
					// from a longer earlier payload stay past the new end, and only the leading
					// count limits reading.
					bais.Position = 0;
					bais.Write(s, 0, s.Length);
					bais.Position = 0;
					
					// Layout: an int count, then that many records, each read by its readExternal.
					int len = myInputStream.readInt();
					for (int i = 0; i < len; i++)
					{
						nDataGroupStatus dgs = new nDataGroupStatus();
						dgs.readExternal(myInputStream);
						// A status for an unknown data group is still read in full, so the next
						// record starts at the right place, and is then ignored.
						nDataGroupNode dgn = myRealm.myDataGroupListener.getDataGroup(dgs.getUniqueId());
						if (dgn != null)
						{
							dgn.statusUpdate(dgs);
						}
					}
				}
			}
		}

		public class ConnectionStatusHandler : StatusHandler
		{
			private System.IO.MemoryStream bais;
            private readonly fEventInputStream myInputStream; 

			public ConnectionStatusHandler(nRealmNode node) : base("ConnectionStatus", node)
			{
					bais = new System.IO.MemoryStream(1024);
					myInputStream = new fEventInputStream(bais, 1024 * 1024, true);
			}

			public override void  processEvent(nConsumeEvent evt)
			{
				if (myRealm == null)
					return ;
				
				nEventProperties p = evt.getProperties();
				if (p != null)
				{
					byte[] s = processData(p);
					
					bais.Position = 0;
					bais.Write(s, 0, s.Length);
					bais.Position = 0; 
					
					int len = myInputStream.readInt();
					for (int i = 0; i < len; i++)
					{
						nConnectionStatus cs = new nConnectionStatus();
						cs.readExternal(myInputStream);
						// Looked up by connection id in the realm's table. After a disconnect the
						// reconnect handler replaces that table with an empty one, so statuses for
						// earlier connections find nothing and are skipped.
						nConnectionDetails cd = (nConnectionDetails) myRealm.myConnections[cs.getId()];
						if (cd != null)
						{
							cd.myData.update(cs);
						}
					}
				}
			}
		}

		public class InterfaceStatusHandler : StatusHandler
		{
			private System.IO.MemoryStream bais;
            private readonly fEventInputStream myInputStream;

			public InterfaceStatusHandler(nRealmNode node) : base("InterfaceStatus", node)
			{
					bais = new System.IO.MemoryStream(1024);
					myInputStream = new fEventInputStream(bais, 1024 * 1024, true);
			}
			
			public override void processEvent(nConsumeEvent evt)
			{
				if (myRealm == null)
					return ;
				
				nEventProperties p = evt.getProperties();
				if (p != null)
				{
                    byte[] s = processData(p);
                    
                    bais.Position = 0;
                    bais.Write(s, 0, s.Length);
                    bais.Position = 0;

                    // Every record is decoded before the flag is checked, so the stream is
                    // consumed even when the list goes nowhere.
                    int noOfInterfaces = myInputStream.readInt();
				    System.Collections.ArrayList t = new System.Collections.ArrayList();
				    for (int c = 0; c < noOfInterfaces; c++)
				    {
					    com.lanritro.nirvana.nbase.nInterfaceStatus l = new com.lanritro.nirvana.nbase.nInterfaceStatus();
					    l.readExternal(myInputStream);
					    t.Add(l);
				    }
				    // The list is handed over only if the realm has an interface manager and async
				    // updates are on; otherwise it is discarded.
				    if (myRealm.myInterfaceManager != null && nRealmNode.getAsyncUpdateFlag())
				    {
				        myRealm.myInterfaceManager.update(t);
				    }
                }
			}
		}

		public class StoreStatusHandler : StatusHandler
		{
			private System.IO.MemoryStream bais;
            private readonly fEventInputStream myInputStream;

			public StoreStatusHandler(nRealmNode node) : base("ChannelStatus", node)
			{
				bais = new System.IO.MemoryStream(1024);
				myInputStream = new fEventInputStream(bais, 1024*1024, true);
			}
			
			public override void  processEvent(nConsumeEvent evt)
			{
				if (myRealm == null)
					return ;
				nEventProperties p = evt.getProperties();
				if (p != null)
				{
					byte[] s = processData(p);
					
					bais.Position = 0;
					bais.Write(s, 0, s.Length);
					bais.Position = 0;
					
					int noOfStatus = myInputStream.readInt();
					for (int i = 0; i < noOfStatus; i++)
					{
						nChannelStatus l = new nChannelStatus();
						l.readExternal(myInputStream);

                        nNode ln = null;
                        // The leaf is found by unique id through the realm's leaf index; a missing
                        // entry, a null node or a node that is not a leaf is skipped.
                        nPkgLeafNodeIndex c = (nPkgLeafNodeIndex)myRealm.myLeafNodeIndex.find(l.getUniqueId());
                        if (c != null)
                        {
                            ln = c.myNode;
                            if (ln != null && ln is nLeafNode)
                            {
                                nLeafNode eln = (nLeafNode)ln;
                                eln.statusUpdate(l);
                            }
                        }
					}
				}
			}
		}
		#endregion
	}
}
