using System;
using System.IO;
using System.Text;

namespace com.lanritro.foundation.io
{
	/// <summary>
	/// Serialization reader passed to every performRead/readExternal: reads what fEventOutputStream
	/// writes. It reads straight from the underlying stream without reading ahead, so a caller may
	/// reposition and refill that stream between records. A short read throws EndOfStreamException.
	/// </summary>
	public class fEventInputStream
	{
		private static readonly UTF8Encoding sEncoding = new UTF8Encoding(false);
		private readonly Stream myStream;
		private readonly int myMaxLength;
		private readonly bool myCheckLength;
		private readonly byte[] myScratch = new byte[8];

		/// <summary>
		/// Reads from the given stream; no limit on the length of a string or byte array.
		/// </summary>
		public fEventInputStream(Stream stream) : this(stream, int.MaxValue, false)
		{
		}

		/// <summary>
		/// Reads from the given stream. bufferSize is the largest string or byte array accepted;
		/// when flag is set a longer length read from the stream is refused with an IOException
		/// instead of being allocated.
		/// </summary>
		public fEventInputStream(Stream stream, int bufferSize, bool flag)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			myStream = stream;
			myMaxLength = bufferSize;
			myCheckLength = flag;
		}

		public virtual byte readByte()
		{
			int b = myStream.ReadByte();
			if (b < 0)
			{
				throw new EndOfStreamException("End of stream reading a byte");
			}
			return (byte)b;
		}

		public virtual bool readBoolean()
		{
			return readByte() != 0;
		}

		public virtual short readShort()
		{
			return (short)readBigEndian(2);
		}

		public virtual int readInt()
		{
			return (int)readBigEndian(4);
		}

		public virtual long readLong()
		{
			return readBigEndian(8);
		}

		/// <summary>
		/// Reads an int byte length (-1 = null) and that many UTF-8 bytes.
		/// </summary>
		public virtual string readString()
		{
			byte[] data = readByteArray();
			return data == null ? null : sEncoding.GetString(data);
		}

		/// <summary>
		/// Reads an int length (-1 = null) and that many bytes.
		/// </summary>
		public virtual byte[] readByteArray()
		{
			int len = readInt();
			if (len == -1)
			{
				return null;
			}
			if (len < 0 || (myCheckLength && len > myMaxLength))
			{
				throw new IOException("Invalid length read from stream: " + len);
			}
			byte[] data = new byte[len];
			readFully(data, len);
			return data;
		}

		/// <summary>
		/// Reads an int count (negative = null) and that many strings.
		/// </summary>
		public virtual string[] readStringArray()
		{
			int count = readInt();
			if (count < 0)
			{
				return null;
			}
			string[] values = new string[count];
			for (int i = 0; i < count; i++)
			{
				values[i] = readString();
			}
			return values;
		}

		/// <summary>
		/// Reads an event id (-1 = null), builds the empty event with the current factory and fills it
		/// from the stream.
		/// </summary>
		public virtual fBaseEvent readEvent()
		{
			int id = readInt();
			if (id == -1)
			{
				return null;
			}
			fBaseEventFactory factory = fBaseEventFactory.sCurrent;
			if (factory == null)
			{
				throw new IOException("No event factory installed to decode event " + id);
			}
			fBaseEvent evt = factory.getEvent(id);
			if (evt == null)
			{
				throw new IOException("Unknown event id " + id);
			}
			evt.readExternal(this);
			return evt;
		}

		private long readBigEndian(int size)
		{
			readFully(myScratch, size);
			long value = 0;
			for (int i = 0; i < size; i++)
			{
				value = (value << 8) | myScratch[i];
			}
			if (size < 8)
			{
				// sign-extend from the top bit of the value read
				int shift = 64 - size * 8;
				value = (value << shift) >> shift;
			}
			return value;
		}

		private void readFully(byte[] buffer, int count)
		{
			int offset = 0;
			while (offset < count)
			{
				int read = myStream.Read(buffer, offset, count - offset);
				if (read <= 0)
				{
					throw new EndOfStreamException("End of stream: read " + offset + " of " + count + " bytes");
				}
				offset += read;
			}
		}
	}
}
