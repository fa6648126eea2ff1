// A stand-in for the realm server: the server itself (listening socket, sessions, start and stop).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase.events;

namespace stubs.RealmServer
{
	/// <summary>
	/// A stand-in for a realm server: it listens on 127.0.0.1, speaks the library's wire form and
	/// serves one realm whose state (RealmState) it keeps in memory. Tests start it in-process;
	/// Program starts it from the command line. Stopping it drops every session; starting it again
	/// listens on the same port and keeps the realm's state, as a restarted server would.
	/// </summary>
	public class RealmServer
	{
		/// <summary>The address the stand-in listens on.</summary>
		public const string sHost = "127.0.0.1";

		private readonly string myRealmName;
		private int myPort;
		private RealmState myState;
		private RequestHandlers myHandlers;
		private StatusBroadcaster myBroadcaster;
		private TcpListener myListener;
		private Thread myAcceptThread;
		private readonly List<ServerConnection> myConnections = new List<ServerConnection>();
		private long myNextConnectionId;
		private long myStartTime;
		private long myAccepted;
		private long myRefused;
		private long myBytesReceived;
		private long myBytesSent;

		/// <summary>
		/// A stand-in for the realm realmName on port (0: any free port, chosen at start).
		/// </summary>
		public RealmServer(string realmName, int port)
		{
			myRealmName = realmName;
			myPort = port;
		}

		/// <summary>
		/// Binds the port, then accepts sessions and sends the status stream until stop.
		/// </summary>
		public virtual void start()
		{
			lock (this)
			{
				if (myListener != null)
				{
					throw new InvalidOperationException("The realm server " + myRealmName + " is already running");
				}
				if (!(nEventFactory.getDefault() is nAdminEventFactory))
				{
					nEventFactory.setInstance(new nAdminEventFactory(), nEventFactory.MainVersion);
				}
				TcpListener listener = new TcpListener(IPAddress.Parse(sHost), myPort);
				// a restart binds the same port again while old connections linger in TIME_WAIT
				listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				listener.Start();
				myPort = ((IPEndPoint) listener.LocalEndpoint).Port;
				if (myState == null)
				{
					myState = new RealmState(myRealmName, sHost, myPort);
				}
				myStartTime = now();
				myHandlers = new RequestHandlers(this, myState);
				myListener = listener;
				myAcceptThread = new Thread(acceptLoop);
				myAcceptThread.IsBackground = true;
				myAcceptThread.Name = "RealmServer " + myRealmName + " accept";
				myAcceptThread.Start(listener);
				myBroadcaster = new StatusBroadcaster(this, myState);
				myBroadcaster.start();
			}
		}

		/// <summary>
		/// Closes the listening socket and every session; the realm's state is kept.
		/// </summary>
		public virtual void stop()
		{
			TcpListener listener;
			Thread acceptThread;
			List<ServerConnection> connections;
			lock (this)
			{
				listener = myListener;
				acceptThread = myAcceptThread;
				myListener = null;
				myAcceptThread = null;
				if (myBroadcaster != null)
				{
					myBroadcaster.stop();
					myBroadcaster = null;
				}
				if (myHandlers != null)
				{
					myHandlers.close();
				}
			}
			if (listener != null)
			{
				listener.Stop();
			}
			if (acceptThread != null)
			{
				acceptThread.Join();
			}
			lock (myConnections)
			{
				connections = new List<ServerConnection>(myConnections);
			}
			foreach (ServerConnection con in connections)
			{
				con.close();
			}
		}

		/// <summary>
		/// The port it listens on (the one chosen when it was started on port 0).
		/// </summary>
		public virtual int getPort()
		{
			return myPort;
		}

		/// <summary>
		/// The address a session connects to: "nsp://127.0.0.1:port".
		/// </summary>
		public virtual string getAddress()
		{
			return "nsp://" + sHost + ":" + myPort;
		}

		public virtual string getRealmName()
		{
			return myRealmName;
		}

		/// <summary>
		/// The realm's state (null before the first start).
		/// </summary>
		public virtual RealmState getState()
		{
			return myState;
		}

		/// <summary>
		/// When it was last started (ms since 1970).
		/// </summary>
		public virtual long getStartTime()
		{
			return myStartTime;
		}

		/// <summary>
		/// The open connections (a copy), logged in or not.
		/// </summary>
		public virtual List<ServerConnection> getConnections()
		{
			lock (myConnections)
			{
				return new List<ServerConnection>(myConnections);
			}
		}

		/// <summary>
		/// The connections that have logged in (a copy).
		/// </summary>
		public virtual List<ServerConnection> getSessions()
		{
			lock (myConnections)
			{
				return myConnections.FindAll(delegate (ServerConnection con) { return con.isLoggedIn(); });
			}
		}

		/// <summary>
		/// Adds bytes received and sent to the nsp interface's counters.
		/// </summary>
		internal virtual void countTraffic(long received, long sent)
		{
			Interlocked.Add(ref myBytesReceived, received);
			Interlocked.Add(ref myBytesSent, sent);
		}

		/// <summary>
		/// Counts a login that was refused.
		/// </summary>
		internal virtual void countRefused()
		{
			Interlocked.Increment(ref myRefused);
		}

		/// <summary>
		/// Bytes received on the nsp interface since the server was made.
		/// </summary>
		public virtual long getBytesReceived()
		{
			return Interlocked.Read(ref myBytesReceived);
		}

		/// <summary>
		/// Bytes sent on the nsp interface since the server was made.
		/// </summary>
		public virtual long getBytesSent()
		{
			return Interlocked.Read(ref myBytesSent);
		}

		/// <summary>
		/// The nsp interface's counters as one "InterfaceStatus" record: bytes received and sent,
		/// connections accepted and refused, events received and sent by the open sessions, and the
		/// bandwidths (bytes/s) the caller measured.
		/// </summary>
		public virtual com.lanritro.nirvana.nbase.nInterfaceStatus getInterfaceStatus(string interfaceName, int readBW, int writeBW)
		{
			long reads = 0;
			long writes = 0;
			foreach (ServerConnection con in getConnections())
			{
				com.lanritro.nirvana.nbase.nConnectionStatus status = con.getStatus();
				reads += status.getReceivedCount();
				writes += status.getSentCount();
			}
			// one accept thread, idle between connections
			return new com.lanritro.nirvana.nbase.nInterfaceStatus(interfaceName, getBytesReceived(), getBytesSent(),
				Interlocked.Read(ref myAccepted), Interlocked.Read(ref myRefused), 0, 0, 0, 1, readBW, writeBW, reads, writes);
		}

		/// <summary>
		/// The time now, in ms since 1970 (as the status stream and connection counters give it).
		/// </summary>
		internal static long now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		internal virtual RequestHandlers getHandlers()
		{
			return myHandlers;
		}

		/// <summary>
		/// Called by a session when its socket closes.
		/// </summary>
		internal virtual void connectionClosed(ServerConnection con)
		{
			lock (myConnections)
			{
				myConnections.Remove(con);
			}
			myHandlers.sessionClosed(con);
		}

		private void acceptLoop(object state)
		{
			TcpListener listener = (TcpListener) state;
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (SocketException)
				{
					return;
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				client.NoDelay = true;
				Interlocked.Increment(ref myAccepted);
				ServerConnection con = new ServerConnection(this, client, Interlocked.Increment(ref myNextConnectionId));
				lock (myConnections)
				{
					myConnections.Add(con);
				}
				con.start();
			}
		}
	}
}
