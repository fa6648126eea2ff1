using System;
using System.Collections.Generic;
using System.Text;
using com.lanritro.foundation.io;

namespace com.lanritro.foundation.fbase
{
	/// <summary>
	/// Named values an event carries (audit events: TS/TSB, SUB, OBJ, TYPE, OP, OLD, NEW). Names are
	/// given as UTF-8 byte arrays or as strings; both forms name the same entry. Values are int, long
	/// or string.
	/// Wire form: int count; per entry string name, byte type (1 int, 2 long, 3 string), value.
	/// </summary>
	public class fEventDictionary
	{
		private const byte sIntType = 1;
		private const byte sLongType = 2;
		private const byte sStringType = 3;

		private readonly Dictionary<string, object> myValues = new Dictionary<string, object>();
		private readonly List<string> myOrder = new List<string>();

		public virtual bool containsKey(string key)
		{
			lock (myValues)
			{
				return key != null && myValues.ContainsKey(key);
			}
		}

		public virtual void putInt(byte[] key, int value)
		{
			put(name(key), value);
		}

		public virtual void putLong(byte[] key, long value)
		{
			put(name(key), value);
		}

		public virtual void putString(byte[] key, string value)
		{
			put(name(key), value);
		}

		/// <summary>
		/// The int stored under key (a long is narrowed, a string parsed); throws KeyNotFoundException
		/// if absent.
		/// </summary>
		public virtual int getInt(byte[] key)
		{
			return Convert.ToInt32(get(name(key)));
		}

		/// <summary>
		/// The long stored under key (an int is widened, a string parsed); throws KeyNotFoundException
		/// if absent.
		/// </summary>
		public virtual long getLong(byte[] key)
		{
			return Convert.ToInt64(get(name(key)));
		}

		/// <summary>
		/// The value stored under key as text, or null if absent.
		/// </summary>
		public virtual string getString(byte[] key)
		{
			object value;
			lock (myValues)
			{
				myValues.TryGetValue(name(key), out value);
			}
			return value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		public virtual void writeExternal(fEventOutputStream eos)
		{
			List<KeyValuePair<string, object>> entries = new List<KeyValuePair<string, object>>();
			lock (myValues)
			{
				foreach (string key in myOrder)
				{
					entries.Add(new KeyValuePair<string, object>(key, myValues[key]));
				}
			}
			eos.writeInt(entries.Count);
			foreach (KeyValuePair<string, object> entry in entries)
			{
				eos.writeString(entry.Key);
				if (entry.Value is int)
				{
					eos.writeByte(sIntType);
					eos.writeInt((int)entry.Value);
				}
				else if (entry.Value is long)
				{
					eos.writeByte(sLongType);
					eos.writeLong((long)entry.Value);
				}
				else
				{
					eos.writeByte(sStringType);
					eos.writeString((string)entry.Value);
				}
			}
		}

		/// <summary>
		/// Adds the entries read (replacing any of the same name).
		/// </summary>
		public virtual void readExternal(fEventInputStream eis)
		{
			int count = eis.readInt();
			for (int i = 0; i < count; i++)
			{
				string key = eis.readString();
				byte type = eis.readByte();
				switch (type)
				{
					case sIntType:
						put(key, eis.readInt());
						break;
					case sLongType:
						put(key, eis.readLong());
						break;
					case sStringType:
						put(key, eis.readString());
						break;
					default:
						throw new System.IO.IOException("Unknown dictionary value type " + type);
				}
			}
		}

		private void put(string key, object value)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			lock (myValues)
			{
				if (!myValues.ContainsKey(key))
				{
					myOrder.Add(key);
				}
				myValues[key] = value;
			}
		}

		private object get(string key)
		{
			lock (myValues)
			{
				object value;
				if (key == null || !myValues.TryGetValue(key, out value))
				{
					throw new KeyNotFoundException("No dictionary entry " + key);
				}
				return value;
			}
		}

		private static string name(byte[] key)
		{
			return key == null ? null : Encoding.UTF8.GetString(key);
		}
	}
}
