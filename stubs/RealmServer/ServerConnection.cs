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
		private Thread myReader;
		private volatile bool isClosed;
		private volatile bool hasLoggedIn;
		private volatile bool isConnectionListener;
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
			myConnectTime = now();
		}

		/// <summary>
		/// Starts the reader thread.
		/// </summary>
		public virtual void start()
		{
			myReader = new Thread(readLoop);
			myReader.IsBackground = true;
			myReader.Name = "RealmServer " + myServer.getRealmName() + " session " + myId;
			myReader.Start();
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
		/// Sends one event. A failed write closes the connection (the reader then ends).
		/// </summary>
		public virtual void send(nEvent evt)
		{
			try
			{
				myConnection.writeEvent(evt);
				Interlocked.Increment(ref mySentCount);
				Interlocked.Exchange(ref mySentTime, now());
				mySentEventId = evt.getId();
			}
			catch (IOException)
			{
				close();
			}
		}

		/// <summary>
		/// The connection's traffic counters as one "ConnectionStatus" record.
		/// </summary>
		public virtual nConnectionStatus getStatus()
		{
			return new nConnectionStatus(myId, 0, now() - myConnectTime, Interlocked.Read(ref mySentBytes), Interlocked.Read(ref mySentTime),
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
			while (!isClosed)
			{
				nEvent evt;
				try
				{
					evt = (nEvent) myConnection.readEvent(nEventFactory.getDefault());
				}
				catch (Exception e)
				{
					if (!myConnection.isAlive())
					{
						break;
					}
					// the frame was read whole but could not be decoded: say so and go on
					fLogger.log.report(3, "RealmServer " + myServer.getRealmName() + ": undecodable event from " + myId + ": " + e.Message);
					send(new nExceptionEvent(0, e.Message));
					continue;
				}
				Interlocked.Increment(ref myReceivedCount);
				Interlocked.Exchange(ref myReceivedTime, now());
				myReceivedEventId = evt.getId();
				myServer.getHandlers().handle(this, evt);
			}
			close();
		}

		private static long now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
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
