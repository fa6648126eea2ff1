using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// The named values an event carries besides its data: ints, longs, doubles, strings, booleans,
	/// byte arrays and nested nEventProperties. On the wire: int count, then per entry the key, a type
	/// byte (TYPE_*) and the value.
	/// </summary>
	public class nEventProperties
	{
		public const byte TYPE_INT = 1;
		public const byte TYPE_LONG = 2;
		public const byte TYPE_STRING = 3;
		public const byte TYPE_BOOLEAN = 4;
		public const byte TYPE_BYTE_ARRAY = 5;
		public const byte TYPE_PROPERTIES = 6;
		public const byte TYPE_DOUBLE = 7;

		private readonly Dictionary<string, object> myValues = new Dictionary<string, object>();

		/// <summary>
		/// Sets a value. Bytes and shorts are kept as ints, floats as doubles; null removes the key. A
		/// value of any other type is refused with an ArgumentException.
		/// </summary>
		public virtual void put(string key, object value)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			lock (myValues)
			{
				if (value == null)
				{
					myValues.Remove(key);
					return;
				}
				myValues[key] = normalise(key, value);
			}
		}

		private static object normalise(string key, object value)
		{
			if (value is byte || value is sbyte || value is short || value is ushort)
			{
				return Convert.ToInt32(value);
			}
			if (value is float)
			{
				return Convert.ToDouble(value);
			}
			if (value is int || value is long || value is double || value is string || value is bool
				|| value is byte[] || value is nEventProperties)
			{
				return value;
			}
			throw new ArgumentException("Property " + key + " cannot hold a value of type " + value.GetType().Name);
		}

		/// <summary>
		/// The keys, in the order they were first put.
		/// </summary>
		public virtual IEnumerator getKeysAsStrings()
		{
			lock (myValues)
			{
				return new List<string>(myValues.Keys).GetEnumerator();
			}
		}

		public virtual bool containsKey(string key)
		{
			lock (myValues)
			{
				return key != null && myValues.ContainsKey(key);
			}
		}

		/// <summary>
		/// The value, or null when the key is absent.
		/// </summary>
		public virtual object get(string key)
		{
			lock (myValues)
			{
				object value;
				if (key != null && myValues.TryGetValue(key, out value))
				{
					return value;
				}
				return null;
			}
		}

		/// <summary>
		/// The value as an int (any number converts); 0 when absent.
		/// </summary>
		public virtual int getInt(string key)
		{
			object value = get(key);
			return value == null ? 0 : Convert.ToInt32(value);
		}

		/// <summary>
		/// The value as a long (any number converts); 0 when absent.
		/// </summary>
		public virtual long getLong(string key)
		{
			object value = get(key);
			return value == null ? 0 : Convert.ToInt64(value);
		}

		/// <summary>
		/// The value as a bool; false when absent.
		/// </summary>
		public virtual bool getBoolean(string key)
		{
			object value = get(key);
			return value != null && Convert.ToBoolean(value);
		}

		public virtual byte[] getByteArray(string key)
		{
			return (byte[]) get(key);
		}

		/// <summary>
		/// The value as text (a number is formatted); null when absent.
		/// </summary>
		public virtual string getString(string key)
		{
			object value = get(key);
			return value == null ? null : Convert.ToString(value, nConstants.getDefaultCulture());
		}

		public virtual void writeExternal(fEventOutputStream eos)
		{
			KeyValuePair<string, object>[] entries;
			lock (myValues)
			{
				entries = new List<KeyValuePair<string, object>>(myValues).ToArray();
			}
			eos.writeInt(entries.Length);
			foreach (KeyValuePair<string, object> entry in entries)
			{
				eos.writeString(entry.Key);
				object value = entry.Value;
				if (value is int)
				{
					eos.writeByte(TYPE_INT);
					eos.writeInt((int) value);
				}
				else if (value is long)
				{
					eos.writeByte(TYPE_LONG);
					eos.writeLong((long) value);
				}
				else if (value is string)
				{
					eos.writeByte(TYPE_STRING);
					eos.writeString((string) value);
				}
				else if (value is bool)
				{
					eos.writeByte(TYPE_BOOLEAN);
					eos.writeBoolean((bool) value);
				}
				else if (value is byte[])
				{
					eos.writeByte(TYPE_BYTE_ARRAY);
					eos.writeByteArray((byte[]) value);
				}
				else if (value is nEventProperties)
				{
					eos.writeByte(TYPE_PROPERTIES);
					((nEventProperties) value).writeExternal(eos);
				}
				else
				{
					eos.writeByte(TYPE_DOUBLE);
					eos.writeLong(BitConverter.DoubleToInt64Bits((double) value));
				}
			}
		}

		/// <summary>
		/// Replaces the content with what writeExternal wrote. An unknown type byte is an IOException.
		/// </summary>
		public virtual void readExternal(fEventInputStream eis)
		{
			int count = eis.readInt();
			Dictionary<string, object> values = new Dictionary<string, object>();
			for (int i = 0; i < count; i++)
			{
				string key = eis.readString();
				byte type = eis.readByte();
				switch (type)
				{
					case TYPE_INT:
						values[key] = eis.readInt();
						break;
					case TYPE_LONG:
						values[key] = eis.readLong();
						break;
					case TYPE_STRING:
						values[key] = eis.readString();
						break;
					case TYPE_BOOLEAN:
						values[key] = eis.readBoolean();
						break;
					case TYPE_BYTE_ARRAY:
						values[key] = eis.readByteArray();
						break;
					case TYPE_PROPERTIES:
						nEventProperties nested = new nEventProperties();
						nested.readExternal(eis);
						values[key] = nested;
						break;
					case TYPE_DOUBLE:
						values[key] = BitConverter.Int64BitsToDouble(eis.readLong());
						break;
					default:
						throw new System.IO.IOException("Unknown property type " + type + " for " + key);
				}
			}
			lock (myValues)
			{
				myValues.Clear();
				foreach (KeyValuePair<string, object> entry in values)
				{
					if (entry.Value != null)
					{
						myValues[entry.Key] = entry.Value;
					}
				}
			}
		}

		/// <summary>
		/// "{key=value, ...}", byte arrays shown by their length.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("{");
			lock (myValues)
			{
				bool first = true;
				foreach (KeyValuePair<string, object> entry in myValues)
				{
					if (!first)
					{
						sb.Append(", ");
					}
					first = false;
					sb.Append(entry.Key).Append('=');
					if (entry.Value is byte[])
					{
						sb.Append("byte[").Append(((byte[]) entry.Value).Length).Append(']');
					}
					else
					{
						sb.Append(Convert.ToString(entry.Value, nConstants.getDefaultCulture()));
					}
				}
			}
			return sb.Append('}').ToString();
		}
	}
}
