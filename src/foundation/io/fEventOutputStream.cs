using System;
using System.IO;
using System.Text;

namespace com.lanritro.foundation.io
{
	/// <summary>
	/// Serialization writer passed to every performWrite/writeExternal. Writes the primitives straight
	/// to the underlying stream, multi-byte values big-endian; strings and byte arrays are an int length
	/// (-1 for null) followed by the bytes (UTF-8 for strings); an event is its id (-1 for null) followed
	/// by what its writeExternal writes.
	/// </summary>
	public class fEventOutputStream
	{
		private static readonly UTF8Encoding sEncoding = new UTF8Encoding(false);
		private readonly Stream myStream;
		private readonly byte[] myScratch = new byte[8];

		/// <summary>
		/// Writes to the given stream.
		/// </summary>
		public fEventOutputStream(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			myStream = stream;
		}

		public virtual void writeByte(byte value)
		{
			myStream.WriteByte(value);
		}

		public virtual void writeBoolean(bool value)
		{
			myStream.WriteByte(value ? (byte)1 : (byte)0);
		}

		public virtual void writeShort(short value)
		{
			writeBigEndian(value, 2);
		}

		public virtual void writeInt(int value)
		{
			writeBigEndian(value, 4);
		}

		public virtual void writeLong(long value)
		{
			writeBigEndian(value, 8);
		}

		/// <summary>
		/// Writes the UTF-8 byte length (-1 for null) and then the bytes.
		/// </summary>
		public virtual void writeString(string value)
		{
			writeByteArray(value == null ? null : sEncoding.GetBytes(value));
		}

		/// <summary>
		/// Writes the length (-1 for null) and then the bytes.
		/// </summary>
		public virtual void writeByteArray(byte[] value)
		{
			if (value == null)
			{
				writeInt(-1);
				return;
			}
			writeInt(value.Length);
			myStream.Write(value, 0, value.Length);
		}

		/// <summary>
		/// Writes the int count (-1 for null) and then each string.
		/// </summary>
		public virtual void writeStringArray(string[] values)
		{
			if (values == null)
			{
				writeInt(-1);
				return;
			}
			writeInt(values.Length);
			for (int i = 0; i < values.Length; i++)
			{
				writeString(values[i]);
			}
		}

		/// <summary>
		/// Writes the event id (-1 for null) and then the event's own fields.
		/// </summary>
		public virtual void writeEvent(fBaseEvent evt)
		{
			if (evt == null)
			{
				writeInt(-1);
				return;
			}
			writeInt(evt.getId());
			evt.writeExternal(this);
		}

		private void writeBigEndian(long value, int size)
		{
			for (int i = size - 1; i >= 0; i--)
			{
				myScratch[i] = (byte)value;
				value >>= 8;
			}
			myStream.Write(myScratch, 0, size);
		}
	}
}
