// A stand-in for the realm server: one session's connection (reading, sending, traffic counters).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase;
using com.lanritro.nirvana.nbase.events;

namespace stubs.RealmServer
{
	/// <summary>
	/// One session's socket, carried by the library's fBaseConnection (frames: int length, event id,
	/// body). A reader thread hands each event to the request handlers; replies and pushed events go
	/// out through send. The connection counts its traffic for the status stream.
	/// </summary>
	public class ServerConnection
	{
		private readonly RealmServer myServer;
		private readonly fBaseConnection myConnection;
		private readonly string myId;
		private readonly string myHost;
		private readonly long myConnectTime;
		private volatile bool isClosed;
		private volatile bool hasLoggedIn;
		private volatile bool isConnectionListener;
		private volatile bool isDataGroupListener;
		private volatile bool isHandling;
		private string mySubject;
		private long mySentBytes;
		private long mySentCount;
		private long mySentTime;
		private int mySentEventId;
		private long myReceivedBytes;
		private long myReceivedCount;
		private long myReceivedTime;
		private int myReceivedEventId;

		public ServerConnection(RealmServer server, TcpClient client, long number)
		{
			myServer = server;
			IPEndPoint remote = (IPEndPoint) client.Client.RemoteEndPoint;
			myHost = remote.Address.ToString();
			myId = myHost + ":" + remote.Port + "/" + number;
			myConnection = new fBaseConnection(new CountingStream(client, this), myId);
			myConnectTime = RealmServer.now();
		}

		/// <summary>
		/// Starts the reader thread.
		/// </summary>
		public virtual void start()
		{
			Thread reader = new Thread(readLoop);
			reader.IsBackground = true;
			reader.Name = "RealmServer " + myServer.getRealmName() + " session " + myId;
			reader.Start();
		}

		/// <summary>
		/// The connection's id, as connection updates and the status stream name it.
		/// </summary>
		public virtual string getId()
		{
			return myId;
		}

		/// <summary>
		/// The client's address.
		/// </summary>
		public virtual string getHost()
		{
			return myHost;
		}

		/// <summary>
		/// The subject ("user@host") the session logged in as, or null before login.
		/// </summary>
		public virtual string getSubject()
		{
			return mySubject;
		}

		public virtual bool isLoggedIn()
		{
			return hasLoggedIn;
		}

		/// <summary>
		/// Records a successful login as the subject.
		/// </summary>
		public virtual void loggedIn(string subject)
		{
			mySubject = subject;
			hasLoggedIn = true;
		}

		/// <summary>
		/// Whether the session asked for realm-wide connection updates (nConnectionSubscribe).
		/// </summary>
		public virtual bool getConnectionListener()
		{
			return isConnectionListener;
		}

		public virtual void setConnectionListener(bool listener)
		{
			isConnectionListener = listener;
		}

		/// <summary>
		/// Whether the reader thread is handling a request now (else it waits for one).
		/// </summary>
		public virtual bool getHandling()
		{
			return isHandling;
		}

		/// <summary>
		/// Whether the session listed the data groups (it is then told of their changes).
		/// </summary>
		public virtual bool getDataGroupListener()
		{
			return isDataGroupListener;
		}

		public virtual void setDataGroupListener(bool listener)
		{
			isDataGroupListener = listener;
		}

		/// <summary>
		/// Sends one event. A failed write closes the socket; the reader thread then ends and
		/// forgets the session (not the sender, which may hold a channel's lock).
		/// </summary>
		public virtual void send(nEvent evt)
		{
			try
			{
				myConnection.writeEvent(evt);
				Interlocked.Increment(ref mySentCount);
				Interlocked.Exchange(ref mySentTime, RealmServer.now());
				mySentEventId = evt.getId();
			}
			catch (IOException e)
			{
				fLogger.log.report(fLog.DEBUG, "RealmServer " + myServer.getRealmName() + ": sending to " + myId + " failed: " + e.Message);
			}
		}

		/// <summary>
		/// The connection's traffic counters as one "ConnectionStatus" record. Events are written as
		/// they are sent, so none wait in a queue; the round-trip latency is not measured (0).
		/// </summary>
		public virtual nConnectionStatus getStatus()
		{
			return new nConnectionStatus(myId, 0, RealmServer.now() - myConnectTime, Interlocked.Read(ref mySentBytes), Interlocked.Read(ref mySentTime),
				Interlocked.Read(ref mySentCount), mySentEventId, Interlocked.Read(ref myReceivedBytes), Interlocked.Read(ref myReceivedTime),
				Interlocked.Read(ref myReceivedCount), myReceivedEventId, 0);
		}

		/// <summary>
		/// Closes the socket; the server forgets the session.
		/// </summary>
		public virtual void close()
		{
			lock (this)
			{
				if (isClosed)
				{
					return;
				}
				isClosed = true;
			}
			myConnection.close();
			myServer.connectionClosed(this);
		}

		private void readLoop()
		{
			DecodingFactory factory = new DecodingFactory();
			while (!isClosed)
			{
				nEvent evt;
				try
				{
					factory.forget();
					evt = (nEvent) myConnection.readEvent(factory);
				}
				catch (Exception e)
				{
					if (!myConnection.isAlive())
					{
						break;
					}
					// The frame was read whole but its event failed to decode: the error reply carries
					// the request id when that much was read, so the caller's wait ends.
					fLogger.log.report(fLog.DEBUG, "RealmServer " + myServer.getRealmName() + ": event from " + myId + " failed to decode: " + e.Message);
					nExceptionEvent failed = new nExceptionEvent(RequestHandlers.sUnsupported, e.Message);
					nSynchronous request = factory.takeLast() as nSynchronous;
					if (request != null)
					{
						failed.setRequestId(request.getRequestId());
					}
					send(failed);
					continue;
				}
				Interlocked.Increment(ref myReceivedCount);
				Interlocked.Exchange(ref myReceivedTime, RealmServer.now());
				myReceivedEventId = evt.getId();
				isHandling = true;
				myServer.getHandlers().handle(this, evt);
				isHandling = false;
			}
			close();
		}

		/// <summary>
		/// Decodes with the installed event factory and keeps the last event it made, so that an
		/// event whose body failed to decode can still be looked at.
		/// </summary>
		private sealed class DecodingFactory : fBaseEventFactory
		{
			private fBaseEvent myLast;

			public override fBaseEvent getEvent(int typeId)
			{
				myLast = nEventFactory.getDefault().getEvent(typeId);
				return myLast;
			}

			/// <summary>
			/// The event made for the current frame, or null.
			/// </summary>
			internal nEvent takeLast()
			{
				return (nEvent) myLast;
			}

			/// <summary>
			/// Called before each frame.
			/// </summary>
			internal void forget()
			{
				myLast = null;
			}
		}

		/// <summary>
		/// The socket's stream, counting the bytes that pass for the connection and the interface.
		/// </summary>
		private sealed class CountingStream : Stream
		{
			private readonly TcpClient myClient;
			private readonly NetworkStream myStream;
			private readonly ServerConnection myOwner;

			internal CountingStream(TcpClient client, ServerConnection owner)
			{
				myClient = client;
				myStream = client.GetStream();
				myOwner = owner;
			}

			public override bool CanRead
			{
				get { return true; }
			}

			public override bool CanWrite
			{
				get { return true; }
			}

			public override bool CanSeek
			{
				get { return false; }
			}

			public override long Length
			{
				get { throw new NotSupportedException(); }
			}

			public override long Position
			{
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			public override int Read(byte[] buffer, int offset, int count)
			{
				int read = myStream.Read(buffer, offset, count);
				Interlocked.Add(ref myOwner.myReceivedBytes, read);
				myOwner.myServer.countTraffic(read, 0);
				return read;
			}

			public override void Write(byte[] buffer, int offset, int count)
			{
				myStream.Write(buffer, offset, count);
				Interlocked.Add(ref myOwner.mySentBytes, count);
				myOwner.myServer.countTraffic(0, count);
			}

			public override void Flush()
			{
				myStream.Flush();
			}

			public override long Seek(long offset, SeekOrigin origin)
			{
				throw new NotSupportedException();
			}

			public override void SetLength(long value)
			{
				throw new NotSupportedException();
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					myStream.Dispose();
					myClient.Close();
				}
				base.Dispose(disposing);
			}
		}
	}
}
