using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase.events;
using nbaseAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// A connection to a realm server. init connects (TCP) to the first reachable URL of the
	/// attributes, logs in and starts a thread that reads what the server sends. writeEvent sends a
	/// request; for a synchronous one it waits for the reply carrying the same request id. Every other
	/// event the server sends goes, on a separate thread, to handleAsynchronousEvents: data-stream
	/// events to the nDataStreamListener given to init, channel events to the channel's subscribers,
	/// connection updates to channel connection listeners, data-group changes to the group listener.
	/// When the connection drops (not through close) the session tells its nReconnectHandlers and
	/// reconnects to the same attributes until it succeeds or is closed.
	/// The session also keeps a record (nClientChannelList) of each channel it has a handle on, by
	/// unique id and by name.
	/// </summary>
	public class nSession
	{
		/// <summary>
		/// The master realm of the cluster the server is in, when asked for (_getMasterRealm).
		/// </summary>
		protected internal string currentMaster;
		/// <summary>
		/// Whether the session asks the server for its cluster master at each login.
		/// </summary>
		protected internal bool _getMasterRealm;
		/// <summary>
		/// Set by sessions made for administration.
		/// </summary>
		protected internal bool isAdmin;
		/// <summary>
		/// Told of data-group changes once getDataGroups has been called with it.
		/// </summary>
		protected internal nDataGroupListener myGroupListener;
		/// <summary>
		/// The event factory a subclass decodes with (the session itself reads with the factory
		/// installed by nEventFactory.setInstance).
		/// </summary>
		protected internal nEventFactory sMyFactory;
		/// <summary>
		/// The current connection to the server (null before init; replaced on each reconnect).
		/// </summary>
		protected internal fBaseConnection connection;

		private readonly nSessionAttributes myAttributes;
		private readonly NetworkCredential myCredential;
		private readonly List<nReconnectHandler> myReconnectHandlers = new List<nReconnectHandler>();
		private nDataStreamListener myDataStreamListener;
		private bool myReconnect = true;

		private readonly object myStateLock = new object();
		private readonly object myConnectLock = new object();
		private readonly object myGroupLock = new object();
		private volatile bool myConnected;
		private volatile bool myClosed;
		private bool myInitialised;
		private bool myReconnecting;
		private string myRealmName;
		private string myRemoteId;
		private int myLastRequestId;
		private readonly Dictionary<int, PendingRequest> myPending = new Dictionary<int, PendingRequest>();

		private fProcessThreadedQueue myAsyncEvents;

		private readonly Dictionary<long, nClientChannelList> myChannelsById = new Dictionary<long, nClientChannelList>();
		private readonly Dictionary<string, nClientChannelList> myChannelsByName = new Dictionary<string, nClientChannelList>();
		private readonly Dictionary<string, nRealm> myRealms = new Dictionary<string, nRealm>(StringComparer.OrdinalIgnoreCase);
		private Dictionary<long, nDataGroup> myDataGroups;
		private long myDefaultGroupId;

		/// <summary>
		/// A request waiting for its reply.
		/// </summary>
		private class PendingRequest
		{
			internal fBaseConnection myConnection;
			internal nEvent myReply;
			internal bool myDone;
		}

		public nSession(nSessionAttributes attr, NetworkCredential creds) : this(attr, null, creds)
		{
		}

		/// <param name="attr">the server's URLs</param>
		/// <param name="handler">told when the connection drops and comes back (may be null)</param>
		/// <param name="creds">the user to log in as (null: the user running the process)</param>
		public nSession(nSessionAttributes attr, nReconnectHandler handler, NetworkCredential creds)
		{
			if (attr == null)
			{
				throw new nIllegalArgumentException("Null nSessionAttributes supplied");
			}
			myAttributes = attr;
			myCredential = creds;
			if (handler != null)
			{
				myReconnectHandlers.Add(handler);
			}
		}

		public virtual nSessionAttributes getAttributes()
		{
			return myAttributes;
		}

		public virtual void addReconnectHandler(nReconnectHandler handler)
		{
			if (handler == null)
			{
				return;
			}
			lock (myReconnectHandlers)
			{
				if (!myReconnectHandlers.Contains(handler))
				{
					myReconnectHandlers.Add(handler);
				}
			}
		}

		/// <summary>
		/// Connects and logs in; the server's data-stream events then go to listener. The session
		/// reconnects by itself after a drop.
		/// </summary>
		public virtual void init(nDataStreamListener listener)
		{
			myDataStreamListener = listener;
			init(true);
		}

		/// <summary>
		/// Connects to the first URL that answers and logs in. With reconnect false a dropped
		/// connection is reported to the reconnect handlers but not re-established. Throws
		/// nSecurityException when the server refuses the login, nRealmUnreachableException when no URL
		/// can be connected to.
		/// </summary>
		public virtual void init(bool reconnect)
		{
			lock (myConnectLock)
			{
				if (myClosed)
				{
					throw new nSessionNotConnectedException("The session has been closed");
				}
				if (myInitialised)
				{
					return;
				}
				myReconnect = reconnect;
				startAsyncThread();
				connect();
				myInitialised = true;
			}
		}

		/// <summary>
		/// Opens a connection to the first URL that answers, starts its reader and logs in on it.
		/// </summary>
		private void connect()
		{
			Exception last = null;
			for (int i = 0; i < myAttributes.getNumberOfConnections(); i++)
			{
				if (myClosed)
				{
					throw new nSessionNotConnectedException("The session has been closed");
				}
				TcpClient client = null;
				try
				{
					client = new TcpClient();
					client.NoDelay = nConstants.getWriteHandlerType() == 1;
					client.ReceiveBufferSize = nConstants.getSocketReceiveBufferSize();
					client.SendBufferSize = nConstants.getSocketSendBufferSize();
					if (!client.ConnectAsync(myAttributes.getHost(i), myAttributes.getPort(i)).Wait((int) nConstants.getRequestTimeout()))
					{
						throw new IOException("Connecting to " + myAttributes.getConnectionDetail(i) + " timed out");
					}
				}
				catch (Exception e)
				{
					last = e is AggregateException && e.InnerException != null ? e.InnerException : e;
					if (client != null)
					{
						client.Close();
					}
					continue;
				}
				string id = myAttributes.getProtocol(i) + ":" + client.Client.LocalEndPoint + ">" + myAttributes.getHost(i) + ":" + myAttributes.getPort(i);
				fBaseConnection conn = new fBaseConnection(client, id);
				try
				{
					login(conn);
					return;
				}
				catch (nSecurityException)
				{
					throw;
				}
				catch (nBaseClientException e)
				{
					// no login reply on this URL (dropped or timed out): try the next one
					last = e;
				}
			}
			throw new nRealmUnreachableException("Unable to connect to " + myAttributes + (last == null ? "" : ": " + last.Message));
		}

		/// <summary>
		/// Starts the reader on the connection and logs in with the user name of the credential (or
		/// of the process); learns the realm name and remote id, and the cluster master when asked.
		/// </summary>
		private void login(fBaseConnection conn)
		{
			Thread reader = new Thread(delegate () { readLoop(conn); });
			reader.Name = "Session reader " + conn.getID();
			reader.IsBackground = true;
			reader.Start();

			string user = myCredential != null && !string.IsNullOrEmpty(myCredential.UserName) ? myCredential.UserName : Environment.UserName;
			nEvent reply;
			try
			{
				reply = send(conn, new nLogin(user, myDataStreamListener != null));
			}
			catch (Exception)
			{
				conn.close();
				throw;
			}
			if (reply is nSecurity)
			{
				conn.close();
				throw new nSecurityException(((nSecurity) reply).getMessage());
			}
			if (!(reply is nLogin))
			{
				conn.close();
				throw unexpected(reply);
			}
			nLogin login = (nLogin) reply;
			lock (myStateLock)
			{
				if (myClosed)
				{
					conn.close();
					throw new nSessionNotConnectedException("The session was closed while logging in");
				}
				connection = conn;
				myRealmName = login.getRealmName();
				myRemoteId = login.getRemoteId();
				string[] urls = new string[myAttributes.getNumberOfConnections()];
				for (int i = 0; i < urls.Length; i++)
				{
					urls[i] = myAttributes.getConnectionDetail(i);
				}
				lock (myRealms)
				{
					myRealms[myRealmName] = new nRealm(myRealmName, urls);
				}
				myConnected = true;
			}
			if (_getMasterRealm)
			{
				try
				{
					currentMaster = request<nMasterRealmRequest>(new nMasterRealmRequest()).getMaster();
				}
				catch (nBaseClientException e)
				{
					fLogger.log.report(fLog.WARN, "Unable to learn the master realm of " + myRealmName + ": " + e.Message);
				}
			}
		}

		/// <summary>
		/// Reads the connection's events until it drops: a reply goes to the request waiting for it,
		/// anything else to the asynchronous queue.
		/// </summary>
		private void readLoop(fBaseConnection conn)
		{
			while (true)
			{
				nEvent evt;
				try
				{
					evt = (nEvent) conn.readEvent(nEventFactory.getDefault());
				}
				catch (Exception e)
				{
					if (!conn.isAlive())
					{
						break;
					}
					// an event the factory does not know or cannot decode: skip it, the frame is read
					fLogger.log.report(fLog.WARN, "Session " + conn.getID() + " skipped an event: " + e.Message);
					continue;
				}
				if (evt is nSynchronous && completeRequest(((nSynchronous) evt).getRequestId(), evt))
				{
					continue;
				}
				myAsyncEvents.push(evt);
			}
			connectionLost(conn);
		}

		private bool completeRequest(int requestId, nEvent reply)
		{
			if (requestId == 0)
			{
				return false;
			}
			lock (myPending)
			{
				PendingRequest pending;
				if (!myPending.TryGetValue(requestId, out pending))
				{
					return false;
				}
				myPending.Remove(requestId);
				pending.myReply = reply;
				pending.myDone = true;
				Monitor.PulseAll(myPending);
				return true;
			}
		}

		/// <summary>
		/// Wakes the requests sent on the connection (all of them for null) with no reply.
		/// </summary>
		private void failPendingRequests(fBaseConnection conn)
		{
			lock (myPending)
			{
				foreach (KeyValuePair<int, PendingRequest> entry in new List<KeyValuePair<int, PendingRequest>>(myPending))
				{
					if (conn == null || entry.Value.myConnection == conn)
					{
						entry.Value.myDone = true;
						myPending.Remove(entry.Key);
					}
				}
				Monitor.PulseAll(myPending);
			}
		}

		private void startAsyncThread()
		{
			if (myAsyncEvents == null)
			{
				myAsyncEvents = new fProcessThreadedQueue(new AsyncEventHandler(this), new com.lanritro.foundation.collections.Queue<object>(), 100, 10000, "Session events " + myAttributes);
			}
		}

		/// <summary>
		/// Hands the server's asynchronous events, in order, to handleAsynchronousEvents on the
		/// session's event thread.
		/// </summary>
		private class AsyncEventHandler : fQueueHandler
		{
			private readonly nSession mySession;

			internal AsyncEventHandler(nSession session)
			{
				mySession = session;
			}

			public virtual void processObject(object obj, long queueSize, bool allowClose)
			{
				nEvent evt = (nEvent) obj;
				try
				{
					if (!mySession.handleAsynchronousEvents(evt))
					{
						fLogger.log.report(fLog.DEBUG, "Session " + mySession.myRealmName + " dropped event " + evt.getId());
					}
				}
				catch (Exception e)
				{
					fLogger.log.report(fLog.WARN, "Session " + mySession.myRealmName + " failed on event " + evt.getId() + ": " + e.ToString());
				}
			}

			public virtual void reachedHWM()
			{
				fLogger.log.report(fLog.WARN, "Session " + mySession.myRealmName + " falls behind with the server's events");
			}

			public virtual void reachedLWM()
			{
				fLogger.log.report(fLog.WARN, "Session " + mySession.myRealmName + " has caught up with the server's events");
			}
		}

		/// <summary>
		/// Sends an event. A synchronous event (nSynchronous) gets a fresh request id and the call
		/// waits for the reply with that id, which it returns; any other event is just sent and null is
		/// returned. A subscribe the server accepted is noted in the channel's record. Throws nSessionNotConnectedException when there is no connection (or it drops
		/// while waiting) and nRequestTimedOutException when no reply comes in time.
		/// </summary>
		public virtual nEvent writeEvent(nEvent evt)
		{
			if (evt == null)
			{
				throw new nIllegalArgumentException("Null event supplied");
			}
			fBaseConnection conn = connection;
			if (!myConnected || conn == null)
			{
				throw new nSessionNotConnectedException("Session to " + myAttributes + " is not connected");
			}
			nEvent reply = send(conn, evt);
			if (evt is nUserSubscribe && reply is nUserSubscribe)
			{
				// noted for every subscribe (also those a subclass writes itself), so reconnectToServer
				// can renew it
				nUserSubscribe subscribe = (nUserSubscribe) evt;
				nClientChannelList list = subscribe.getChannelAttributes() == null ? null : findChannel(subscribe.getChannelAttributes().getUniqueId());
				if (list != null)
				{
					list.setSubscription(true, subscribe.getEID(), subscribe.getSelector());
				}
			}
			return reply;
		}

		private nEvent send(fBaseConnection conn, nEvent evt)
		{
			if (!evt.isSynchronous() || !(evt is nSynchronous))
			{
				try
				{
					conn.writeEvent(evt);
				}
				catch (IOException e)
				{
					throw new nSessionNotConnectedException("Session to " + myAttributes + " lost its connection: " + e.Message);
				}
				return null;
			}
			nSynchronous request = (nSynchronous) evt;
			PendingRequest pending = new PendingRequest();
			pending.myConnection = conn;
			int requestId;
			lock (myPending)
			{
				do
				{
					myLastRequestId = myLastRequestId == int.MaxValue ? 1 : myLastRequestId + 1;
				}
				while (myPending.ContainsKey(myLastRequestId));
				requestId = myLastRequestId;
				myPending[requestId] = pending;
			}
			request.setRequestId(requestId);
			try
			{
				conn.writeEvent(request);
			}
			catch (IOException e)
			{
				removePending(requestId);
				throw new nSessionNotConnectedException("Session to " + myAttributes + " lost its connection: " + e.Message);
			}
			long deadline = nConstants.currentTimeMillis() + nConstants.getRequestTimeout();
			lock (myPending)
			{
				while (!pending.myDone)
				{
					long wait = deadline - nConstants.currentTimeMillis();
					if (wait <= 0)
					{
						myPending.Remove(requestId);
						throw new nRequestTimedOutException("No reply from " + myAttributes + " to request " + evt.GetType().Name + " within " + nConstants.getRequestTimeout() + " ms");
					}
					Monitor.Wait(myPending, (int) Math.Min(wait, int.MaxValue));
				}
			}
			if (pending.myReply == null)
			{
				throw new nSessionNotConnectedException("Session to " + myAttributes + " lost its connection while waiting for a reply");
			}
			return pending.myReply;
		}

		private void removePending(int requestId)
		{
			lock (myPending)
			{
				myPending.Remove(requestId);
			}
		}

		/// <summary>
		/// Sends a request and returns its reply as the type expected; an nSecurity reply is thrown as
		/// nSecurityException, an nExceptionEvent as the exception nExceptionFactory gives for its id,
		/// any other reply as nUnexpectedResponseException.
		/// </summary>
		public virtual T request<T>(nEvent req) where T : nEvent
		{
			nEvent reply = writeEvent(req);
			if (reply is T)
			{
				return (T) reply;
			}
			if (reply is nSecurity)
			{
				throw new nSecurityException(((nSecurity) reply).getMessage());
			}
			if (reply is nExceptionEvent)
			{
				throw nExceptionFactory.getException(((nExceptionEvent) reply).getExceptionId(), ((nExceptionEvent) reply).getMessage());
			}
			throw unexpected(reply);
		}

		private static nUnexpectedResponseException unexpected(nEvent reply)
		{
			return new nUnexpectedResponseException("Unknown response " + (reply == null ? "null" : reply.GetType().Name));
		}

		/// <summary>
		/// The connection has dropped: unless the session was closed (or the connection is an old
		/// one), tell the handlers and, when allowed, reconnect on a thread of its own.
		/// </summary>
		private void connectionLost(fBaseConnection conn)
		{
			failPendingRequests(conn);
			lock (myStateLock)
			{
				if (conn != connection || !myConnected)
				{
					return;
				}
				myConnected = false;
			}
			if (myClosed)
			{
				return;
			}
			Thread t = new Thread(reconnectLoop);
			t.Name = "Session reconnect " + myAttributes;
			t.IsBackground = true;
			t.Start();
		}

		private nReconnectHandler[] getReconnectHandlers()
		{
			lock (myReconnectHandlers)
			{
				return myReconnectHandlers.ToArray();
			}
		}

		/// <summary>
		/// Tells the handlers of the drop; then, while the session is open and every handler agrees
		/// (tryAgain), waits and tries to connect and log in again. Once back it renews the session's
		/// subscriptions (reconnectToServer) and tells the handlers.
		/// </summary>
		private void reconnectLoop()
		{
			lock (myStateLock)
			{
				if (myReconnecting)
				{
					return;
				}
				myReconnecting = true;
			}
			try
			{
				foreach (nReconnectHandler handler in getReconnectHandlers())
				{
					try
					{
						handler.disconnected(this);
					}
					catch (Exception e)
					{
						fLogger.log.report(fLog.WARN, e);
					}
				}
				while (myReconnect && !myClosed)
				{
					bool tryAgain = true;
					foreach (nReconnectHandler handler in getReconnectHandlers())
					{
						tryAgain = tryAgain && handler.tryAgain(this);
					}
					if (!tryAgain)
					{
						return;
					}
					Thread.Sleep((int) nConstants.getReconnectWait());
					if (myClosed)
					{
						return;
					}
					try
					{
						lock (myConnectLock)
						{
							if (myClosed)
							{
								return;
							}
							connect();
						}
					}
					catch (Exception e)
					{
						fLogger.log.report(fLog.DEBUG, "Reconnect to " + myAttributes + " failed: " + e.Message);
						continue;
					}
					try
					{
						reconnectToServer();
					}
					catch (Exception e)
					{
						fLogger.log.report(fLog.WARN, e);
					}
					foreach (nReconnectHandler handler in getReconnectHandlers())
					{
						try
						{
							handler.reconnected(this);
						}
						catch (Exception e)
						{
							fLogger.log.report(fLog.WARN, e);
						}
					}
					return;
				}
			}
			finally
			{
				lock (myStateLock)
				{
					myReconnecting = false;
				}
			}
		}

		/// <summary>
		/// Called once the session has logged in again after a drop: renews the subscriptions of the
		/// channels that have subscribers (from the event after the last one delivered) and of the
		/// channel connection listeners.
		/// </summary>
		protected virtual void reconnectToServer()
		{
			foreach (nClientChannelList list in getChannelLists())
			{
				try
				{
					if (list.isSubscribed() && list.hasSubscribers())
					{
						list.getChannel().subscribe(list.getNextEID(), list.getSelector());
					}
					if (list.getConnectionListener() != null)
					{
						list.getChannel().subscribeConnections(true);
					}
				}
				catch (nBaseClientException e)
				{
					fLogger.log.report(fLog.WARN, "Unable to renew the subscription to " + list.getAttributes().getName() + ": " + e.Message);
				}
			}
		}

		public virtual bool isConnected()
		{
			return myConnected && !myClosed;
		}

		/// <summary>
		/// Ends the session: closes the connection (no reconnect), wakes waiting requests and ends its
		/// threads (mainClose). A second close does nothing.
		/// </summary>
		public virtual void close()
		{
			fBaseConnection conn;
			lock (myStateLock)
			{
				if (myClosed)
				{
					return;
				}
				myClosed = true;
				myConnected = false;
				conn = connection;
			}
			if (conn != null)
			{
				conn.close();
			}
			failPendingRequests(null);
			mainClose();
		}

		/// <summary>
		/// Ends the threads that deliver events: the asynchronous event thread and the channels'
		/// delivery threads.
		/// </summary>
		protected virtual void mainClose()
		{
			if (myAsyncEvents != null)
			{
				myAsyncEvents.close();
			}
			foreach (nClientChannelList list in getChannelLists())
			{
				list.close();
			}
		}

		public virtual string getServerRealmName()
		{
			return myRealmName;
		}

		/// <summary>
		/// How the server says it was reached, "protocol:host:port" (null before init).
		/// </summary>
		public virtual string getRemoteId()
		{
			return myRemoteId;
		}

		/// <summary>
		/// The realm of that name (case ignored): the server's own realm, or, with flag set, also a
		/// realm added through this session (addRealm). Null when not known.
		/// </summary>
		public virtual nRealm getRealm(string name, bool flag)
		{
			if (name == null)
			{
				return null;
			}
			lock (myRealms)
			{
				nRealm realm;
				if (!myRealms.TryGetValue(name, out realm))
				{
					return null;
				}
				if (!flag && !string.Equals(name, myRealmName, StringComparison.OrdinalIgnoreCase))
				{
					return null;
				}
				return realm;
			}
		}

		/// <summary>
		/// Makes realm known to the server. nRealmAlreadyBoundException when it is already.
		/// </summary>
		public virtual void addRealm(nRealm realm, nSession session)
		{
			addRealm(realm, session, false, null, null);
		}

		/// <summary>
		/// Makes realm known to the server; with flag set, links the server's cluster (localClusterName)
		/// to realm's cluster (clusterName) through it. session is the caller's session to that realm.
		/// </summary>
		public virtual void addRealm(nRealm realm, nSession session, bool flag, string clusterName, string localClusterName)
		{
			if (realm == null)
			{
				throw new nIllegalArgumentException("Null realm supplied");
			}
			request<nAddRealmRequest>(new nAddRealmRequest(realm, flag, clusterName, localClusterName));
			lock (myRealms)
			{
				if (!string.Equals(realm.getName(), myRealmName, StringComparison.OrdinalIgnoreCase))
				{
					myRealms[realm.getName()] = realm;
				}
			}
		}

		/// <summary>
		/// Removes realm from the server. nRealmNotFoundException when the server does not know it.
		/// </summary>
		public virtual void deleteRealm(nRealm realm)
		{
			if (realm == null)
			{
				throw new nIllegalArgumentException("Null realm supplied");
			}
			request<nDeleteRealmRequest>(new nDeleteRealmRequest(realm));
			lock (myRealms)
			{
				if (!string.Equals(realm.getName(), myRealmName, StringComparison.OrdinalIgnoreCase))
				{
					myRealms.Remove(realm.getName());
				}
			}
		}

		//
		// Channels and queues
		//

		/// <summary>
		/// The implementation of the channel the session has a record of: by unique id when the
		/// attributes carry one, else by name. Null when there is none.
		/// </summary>
		public virtual nChannelImpl getChannelFromCache(nbaseAttributes nca)
		{
			if (nca == null)
			{
				return null;
			}
			nClientChannelList list = null;
			lock (myChannelsById)
			{
				if (nca.getUniqueId() != 0)
				{
					myChannelsById.TryGetValue(nca.getUniqueId(), out list);
				}
				else if (nca.getName() != null)
				{
					myChannelsByName.TryGetValue(nca.getName(), out list);
				}
			}
			return list == null ? null : list.getChannel();
		}

		/// <summary>
		/// A new implementation for the channel with those attributes, sending through session.
		/// </summary>
		public virtual nChannelImpl createChannelImpl(nbaseAttributes nca, nSession session)
		{
			return new nChannelQueue(nca, session);
		}

		/// <summary>
		/// Files the channel record under its unique id and name. A record the session already has
		/// for that id is kept (the new one is not filed).
		/// </summary>
		public virtual void addToChannelList(nClientChannelList l)
		{
			if (l == null || l.getAttributes() == null)
			{
				throw new nIllegalArgumentException("A channel record needs the channel's attributes");
			}
			nbaseAttributes attr = l.getAttributes();
			lock (myChannelsById)
			{
				if (myChannelsById.ContainsKey(attr.getUniqueId()))
				{
					return;
				}
				myChannelsById[attr.getUniqueId()] = l;
				if (attr.getName() != null)
				{
					myChannelsByName[attr.getName()] = l;
				}
			}
		}

		/// <summary>
		/// The record of the channel with that unique id, or null.
		/// </summary>
		public virtual nClientChannelList findChannel(long channelAttributesId)
		{
			lock (myChannelsById)
			{
				nClientChannelList list;
				myChannelsById.TryGetValue(channelAttributesId, out list);
				return list;
			}
		}

		/// <summary>
		/// The session's record of the channel the implementation stands for, filed now if it has none.
		/// </summary>
		public virtual nClientChannelList getChannelList(nChannelImpl impl)
		{
			nClientChannelList list = findChannel(impl.getUniqueId());
			if (list == null)
			{
				nClientChannelList created = new nClientChannelList(impl);
				created.setAttributes(impl.getAttributes());
				addToChannelList(created);
				list = findChannel(impl.getUniqueId());
			}
			return list;
		}

		private nClientChannelList[] getChannelLists()
		{
			lock (myChannelsById)
			{
				return new List<nClientChannelList>(myChannelsById.Values).ToArray();
			}
		}

		private void removeFromChannelList(nbaseAttributes attr)
		{
			nClientChannelList list = null;
			lock (myChannelsById)
			{
				if (attr.getUniqueId() != 0 && myChannelsById.TryGetValue(attr.getUniqueId(), out list))
				{
					myChannelsById.Remove(attr.getUniqueId());
				}
				nClientChannelList byName;
				if (attr.getName() != null && myChannelsByName.TryGetValue(attr.getName(), out byName))
				{
					myChannelsByName.Remove(attr.getName());
					if (list == null)
					{
						list = byName;
						myChannelsById.Remove(byName.getAttributes().getUniqueId());
					}
				}
			}
			if (list != null)
			{
				list.close();
			}
		}

		private nChannelImpl getOrCreateImpl(nbaseAttributes ca)
		{
			if (ca == null)
			{
				throw new nIllegalArgumentException("Null channel attributes supplied");
			}
			nChannelImpl impl = getChannelFromCache(ca);
			if (impl == null)
			{
				impl = createChannelImpl(ca, this);
				nClientChannelList list = new nClientChannelList(impl);
				list.setAttributes(ca);
				addToChannelList(list);
				impl = findChannel(ca.getUniqueId()).getChannel();
			}
			return impl;
		}

		/// <summary>
		/// A handle on the channel with these attributes (as the server gave them), sharing the
		/// session's record of it.
		/// </summary>
		public virtual nChannel constructChannel(nbaseAttributes ca)
		{
			return new nChannel(getOrCreateImpl(ca));
		}

		public virtual nQueue constructQueue(nbaseAttributes ca)
		{
			return new nQueue(getOrCreateImpl(ca));
		}

		private nbaseAttributes find(nChannelAttributes attr)
		{
			if (attr == null)
			{
				throw new nIllegalArgumentException("Null channel attributes supplied");
			}
			return request<nUserFind>(new nUserFind(attr)).getChannelAttributes();
		}

		/// <summary>
		/// A handle on the channel the server holds under the attributes' name.
		/// </summary>
		public virtual nChannel findChannel(nChannelAttributes attr)
		{
			return constructChannel(find(attr));
		}

		public virtual nQueue findQueue(nChannelAttributes attr)
		{
			return constructQueue(find(attr));
		}

		public virtual nChannel createChannel(nChannelAttributes attr)
		{
			return createChannel(attr, 0);
		}

		/// <summary>
		/// Creates a channel whose first event gets the id initialEID. nNameSpaceConflictException when
		/// the name is taken.
		/// </summary>
		public virtual nChannel createChannel(nChannelAttributes attr, long initialEID)
		{
			if (attr == null)
			{
				throw new nIllegalArgumentException("Null channel attributes supplied");
			}
			nCreateChannelRequest reply = request<nCreateChannelRequest>(new nCreateChannelRequest(attr, initialEID, false));
			return constructChannel(reply.getChannelAttributes());
		}

		/// <summary>
		/// Creates a queue (its mode is set to nChannelAttributes.QUEUE_TYPE).
		/// </summary>
		public virtual nQueue createQueue(nChannelAttributes attr)
		{
			if (attr == null)
			{
				throw new nIllegalArgumentException("Null queue attributes supplied");
			}
			nbaseAttributes queue = new nbaseAttributes();
			queue.copy(attr);
			queue.setChannelMode(nbaseAttributes.QUEUE_TYPE);
			nCreateChannelRequest reply = request<nCreateChannelRequest>(new nCreateChannelRequest(queue, 0, true));
			return constructQueue(reply.getChannelAttributes());
		}

		public virtual void deleteChannel(nChannelAttributes attr)
		{
			delete(attr, false);
		}

		public virtual void deleteQueue(nChannelAttributes attr)
		{
			delete(attr, true);
		}

		private void delete(nChannelAttributes attr, bool queue)
		{
			if (attr == null)
			{
				throw new nIllegalArgumentException("Null channel attributes supplied");
			}
			request<nDeleteChannelRequest>(new nDeleteChannelRequest(attr, queue));
			removeFromChannelList(attr);
		}

		/// <summary>
		/// The attributes of the realm's channels (not its queues).
		/// </summary>
		public virtual nChannelAttributes[] getChannels()
		{
			List<nbaseAttributes> channels = request<nChannelListRequest>(new nChannelListRequest(false)).getChannels();
			List<nChannelAttributes> result = new List<nChannelAttributes>();
			foreach (nbaseAttributes attr in channels)
			{
				if (attr.getChannelMode() != nbaseAttributes.QUEUE_TYPE)
				{
					result.Add(new nChannelAttributes(attr));
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// The consume event a published event stands for, marked with its channel's name.
		/// </summary>
		public virtual nConsumeEvent nPublishedTonConsumeEvent(nPublished evt)
		{
			string channelName = null;
			if (evt.getChannelAttributesId() != 0)
			{
				nClientChannelList list = findChannel(evt.getChannelAttributesId());
				if (list != null)
				{
					channelName = list.getAttributes().getName();
				}
			}
			return new nConsumeEvent(evt.getTag(), evt.getData(), evt.getProperties(), evt.getEID(), channelName);
		}

		/// <summary>
		/// Delivers an event the server sent on its own: an nPublished on channel id 0 to the data
		/// stream listener, on another id to the subscribers of that channel; an nConnectionUpdate to
		/// the channel's connection listener; an nDataGroupEvent to the group listener. Returns false
		/// for an event it has nowhere to send.
		/// </summary>
		protected virtual bool handleAsynchronousEvents(nEvent evt)
		{
			if (evt is nPublished)
			{
				nPublished pub = (nPublished) evt;
				if (pub.getChannelAttributesId() == 0)
				{
					nDataStreamListener listener = myDataStreamListener;
					if (listener == null)
					{
						return false;
					}
					listener.onMessage(nPublishedTonConsumeEvent(pub));
					return true;
				}
				nClientChannelList list = findChannel(pub.getChannelAttributesId());
				if (list == null)
				{
					return false;
				}
				list.push(nPublishedTonConsumeEvent(pub));
				return true;
			}
			if (evt is nConnectionUpdate)
			{
				nClientChannelList list = findChannel(((nConnectionUpdate) evt).getChannelAttributesId());
				if (list == null)
				{
					return false;
				}
				list.connectionUpdate((nConnectionUpdate) evt);
				return true;
			}
			if (evt is nDataGroupEvent)
			{
				return handleDataGroupEvent((nDataGroupEvent) evt);
			}
			return false;
		}

		//
		// Data groups
		//

		/// <summary>
		/// The server's data groups other than the default one (getDefaultDataGroup); listener is told of
		/// their changes from now on.
		/// </summary>
		public virtual List<nDataGroup> getDataGroups(nDataGroupListener listener)
		{
			myGroupListener = listener;
			loadDataGroups();
			lock (myGroupLock)
			{
				List<nDataGroup> groups = new List<nDataGroup>();
				foreach (nDataGroup group in myDataGroups.Values)
				{
					if (group.getID() != myDefaultGroupId)
					{
						groups.Add(group);
					}
				}
				return groups;
			}
		}

		/// <summary>
		/// The group every data stream is in.
		/// </summary>
		public virtual nDataGroup getDefaultDataGroup()
		{
			ensureDataGroups();
			lock (myGroupLock)
			{
				nDataGroup group;
				if (!myDataGroups.TryGetValue(myDefaultGroupId, out group))
				{
					throw new nDataGroupDeletedException("The server has no default data group");
				}
				return group;
			}
		}

		/// <summary>
		/// The number of data groups the session knows of.
		/// </summary>
		public virtual int getKnownGroupCount()
		{
			ensureDataGroups();
			lock (myGroupLock)
			{
				return myDataGroups.Count;
			}
		}

		private void ensureDataGroups()
		{
			bool loaded;
			lock (myGroupLock)
			{
				loaded = myDataGroups != null;
			}
			if (!loaded)
			{
				loadDataGroups();
			}
		}

		private void loadDataGroups()
		{
			nDataGroupEvent reply = request<nDataGroupEvent>(new nDataGroupEvent(nDataGroupEvent.LIST));
			Dictionary<long, nDataGroup> groups = new Dictionary<long, nDataGroup>();
			foreach (nDataGroupEvent.GroupRecord record in reply.getRecords())
			{
				groups[record.myId] = toGroup(record);
			}
			foreach (nDataGroupEvent.GroupRecord record in reply.getRecords())
			{
				linkChildren(groups, groups[record.myId], record);
			}
			lock (myGroupLock)
			{
				myDataGroups = groups;
				myDefaultGroupId = reply.getDefaultGroupId();
			}
		}

		private static nDataGroup toGroup(nDataGroupEvent.GroupRecord record)
		{
			nDataGroup group = new nDataGroup(record.myId, record.myName, record.myReadOnly);
			foreach (string stream in record.myStreams)
			{
				group.addStream(new nDataStream(stream));
			}
			return group;
		}

		private static void linkChildren(Dictionary<long, nDataGroup> groups, nDataGroup group, nDataGroupEvent.GroupRecord record)
		{
			foreach (long child in record.myGroups)
			{
				nDataGroup member;
				if (groups.TryGetValue(child, out member))
				{
					group.addGroup(member);
				}
			}
		}

		/// <summary>
		/// Applies a data-group change the server pushed to the session's groups and tells the group
		/// listener.
		/// </summary>
		private bool handleDataGroupEvent(nDataGroupEvent evt)
		{
			nDataGroupListener listener = myGroupListener;
			nDataGroup group = null;
			nDataGroup other = null;
			List<nDataGroup> created = null;
			lock (myGroupLock)
			{
				if (myDataGroups == null)
				{
					return false;
				}
				if (evt.getCommand() == nDataGroupEvent.CREATED)
				{
					created = new List<nDataGroup>();
					foreach (nDataGroupEvent.GroupRecord record in evt.getRecords())
					{
						nDataGroup made = toGroup(record);
						myDataGroups[record.myId] = made;
						linkChildren(myDataGroups, made, record);
						created.Add(made);
					}
				}
				else if (!myDataGroups.TryGetValue(evt.getGroupId(), out group))
				{
					return false;
				}
				else
				{
					myDataGroups.TryGetValue(evt.getOtherGroupId(), out other);
				}
			}
			if (created != null)
			{
				foreach (nDataGroup made in created)
				{
					if (listener != null)
					{
						listener.createdGroup(made);
					}
				}
				return true;
			}
			if (group == null)
			{
				return false;
			}
			switch (evt.getCommand())
			{

				case nDataGroupEvent.DELETED:
					lock (myGroupLock)
					{
						myDataGroups.Remove(group.getID());
					}
					// its subgroups let go of it first, and the groups it was in after the listener
					// has taken it out of them
					foreach (nDataGroup member in group.getGroups())
					{
						group.removeGroup(member);
					}
					if (listener != null)
					{
						listener.deletedGroup(group);
					}
					foreach (nDataGroup container in group.getGroupsContaining())
					{
						container.removeGroup(group);
					}
					return true;
				case nDataGroupEvent.GROUP_ADDED:
					if (other == null)
					{
						return false;
					}
					int added = group.addGroup(other);
					if (listener != null)
					{
						listener.addedGroup(group, other, added);
					}
					return true;
				case nDataGroupEvent.GROUP_REMOVED:
					if (other == null)
					{
						return false;
					}
					int left = group.removeGroup(other);
					if (listener != null)
					{
						listener.removedGroup(group, other, left);
					}
					return true;
				case nDataGroupEvent.STREAM_ADDED:
					nDataStream stream = new nDataStream(evt.getStreamName());
					int count = group.addStream(stream);
					if (listener != null)
					{
						listener.addedStream(group, stream, count);
					}
					return true;
				case nDataGroupEvent.STREAM_DELETED:
					nDataStream removed = group.removeStream(evt.getStreamName());
					if (removed == null)
					{
						return false;
					}
					if (listener != null)
					{
						listener.deletedStream(group, removed, (int) group.size(), evt.isServerRemoved());
					}
					return true;
				default:
					return false;
			}
		}
	}
}
