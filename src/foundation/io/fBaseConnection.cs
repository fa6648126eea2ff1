using System;
using System.IO;
using System.Net.Sockets;

namespace com.lanritro.foundation.io
{
	/// <summary>
	/// A connection that carries events as frames over a stream (normally a TCP socket): int length
	/// of what follows, int event id, then the event's writeExternal. Writes are serialised, so
	/// several threads may send on one connection; one thread reads.
	/// </summary>
	public class fBaseConnection
	{
		private readonly string myId;
		private readonly Stream myStream;
		private readonly TcpClient myClient;
		private readonly object myWriteLock = new object();
		private volatile bool isClosed;

		/// <summary>
		/// A connection over a connected TCP client.
		/// </summary>
		public fBaseConnection(TcpClient client, string id) : this(client.GetStream(), id, client)
		{
		}

		/// <summary>
		/// A connection over any duplex stream.
		/// </summary>
		public fBaseConnection(Stream stream, string id) : this(stream, id, null)
		{
		}

		private fBaseConnection(Stream stream, string id, TcpClient client)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			myStream = stream;
			myId = id;
			myClient = client;
		}

		/// <summary>
		/// The connection's identifier.
		/// </summary>
		public virtual string getID()
		{
			return myId;
		}

		/// <summary>
		/// True until the connection is closed or its socket drops.
		/// </summary>
		public virtual bool isAlive()
		{
			if (isClosed)
			{
				return false;
			}
			if (myClient != null)
			{
				try
				{
					return myClient.Connected;
				}
				catch (ObjectDisposedException)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Sends the event as one frame. Throws IOException when the connection is closed.
		/// </summary>
		public virtual void writeEvent(fBaseEvent evt)
		{
			if (evt == null)
			{
				throw new ArgumentNullException("evt");
			}
			MemoryStream body = new MemoryStream();
			fEventOutputStream eos = new fEventOutputStream(body);
			eos.writeEvent(evt);
			MemoryStream frame = new MemoryStream((int)body.Length + 4);
			new fEventOutputStream(frame).writeByteArray(body.ToArray());
			lock (myWriteLock)
			{
				if (isClosed)
				{
					throw new IOException("Connection " + myId + " is closed");
				}
				try
				{
					frame.WriteTo(myStream);
					myStream.Flush();
				}
				catch (Exception e)
				{
					close();
					throw e as IOException ?? new IOException("Write failed on connection " + myId, e);
				}
			}
		}

		/// <summary>
		/// Blocks for the next frame and decodes it with the factory. Throws EndOfStreamException when
		/// the peer closes the connection. An unknown event id throws IOException after the whole
		/// frame is consumed, so the caller may go on reading.
		/// </summary>
		public virtual fBaseEvent readEvent(fBaseEventFactory factory)
		{
			byte[] payload;
			try
			{
				// A frame is a length-prefixed byte array: int length, then id and body.
				payload = new fEventInputStream(myStream).readByteArray();
				if (payload == null || payload.Length < 4)
				{
					throw new IOException("Invalid frame on connection " + myId);
				}
			}
			catch (Exception)
			{
				close();
				throw;
			}
			fEventInputStream eis = new fEventInputStream(new MemoryStream(payload, false));
			int id = eis.readInt();
			fBaseEvent evt = factory.getEvent(id);
			if (evt == null)
			{
				throw new IOException("Unknown event id " + id + " on connection " + myId);
			}
			evt.readExternal(eis);
			return evt;
		}

		/// <summary>
		/// Closes the stream (and socket); a blocked readEvent then ends with an exception.
		/// </summary>
		public virtual void close()
		{
			if (isClosed)
			{
				return;
			}
			isClosed = true;
			try
			{
				myStream.Dispose();
			}
			catch (Exception)
			{
			}
			if (myClient != null)
			{
				try
				{
					myClient.Close();
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
