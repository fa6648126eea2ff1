using System;
using System.Collections;
using System.Collections.Generic;
using com.lanritro.foundation.io;

namespace com.lanritro.foundation.configuration
{
	/// <summary>
	/// A configuration group: a name, a description, a read-only flag and its keys, in the order
	/// added. Each key has a value (text), a type (0 string, 1 int, 2 long, 3 boolean), a minimum and
	/// maximum (fConfig_NO_MIN / fConfig_NO_MAX when unbounded), a description, a warning and an
	/// advanced flag. Looking up a key that is not in the group throws ArgumentException.
	/// Wire form: string name; string description; bool readOnly; int key count; per key string name,
	/// string value, int type, long min, long max, string description, string warning, bool advanced.
	/// </summary>
	public class fConfigObject
	{
		public const int sString = 0;
		public const int sInt = 1;
		public const int sLong = 2;
		public const int sBoolean = 3;

		/// <summary>Minimum of a key with no lower bound.</summary>
		public static readonly long fConfig_NO_MIN = long.MinValue;
		/// <summary>Maximum of a key with no upper bound.</summary>
		public static readonly long fConfig_NO_MAX = long.MaxValue;

		private string myName;
		private string myDescription;
		private bool myReadOnly;
		private readonly List<string> myKeyOrder = new List<string>();
		private readonly Dictionary<string, Key> myKeys = new Dictionary<string, Key>();

		/// <summary>
		/// An empty group, to be filled by readExternal.
		/// </summary>
		public fConfigObject()
		{
		}

		public fConfigObject(string name, string description, bool readOnly)
		{
			myName = name;
			myDescription = description;
			myReadOnly = readOnly;
		}

		public virtual string getGroupName()
		{
			return myName;
		}

		public virtual string getGroupDescription()
		{
			return myDescription;
		}

		public virtual bool isReadOnly()
		{
			return myReadOnly;
		}

		/// <summary>
		/// Adds a key (or replaces the key of the same name, keeping its place).
		/// </summary>
		public virtual void addKey(string name, string value, int type, long min, long max, string description)
		{
			addKey(name, value, type, min, max, description, null, false);
		}

		/// <summary>
		/// Adds a key with a warning and the advanced flag (or replaces the key of the same name).
		/// </summary>
		public virtual void addKey(string name, string value, int type, long min, long max, string description, string warning, bool advanced)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			Key key = new Key();
			key.value = value;
			key.type = type;
			key.min = min;
			key.max = max;
			key.description = description;
			key.warning = warning;
			key.advanced = advanced;
			lock (myKeys)
			{
				if (!myKeys.ContainsKey(name))
				{
					myKeyOrder.Add(name);
				}
				myKeys[name] = key;
			}
		}

		/// <summary>
		/// The key names, in the order added (a snapshot).
		/// </summary>
		public virtual IEnumerator getKeys()
		{
			lock (myKeys)
			{
				return new List<string>(myKeyOrder).GetEnumerator();
			}
		}

		public virtual string getValue(string key)
		{
			return lookup(key).value;
		}

		public virtual string getDescription(string key)
		{
			return lookup(key).description;
		}

		public virtual string getWarning(string key)
		{
			return lookup(key).warning;
		}

		public virtual int getType(string name)
		{
			return lookup(name).type;
		}

		public virtual bool isAdvanced(string name)
		{
			return lookup(name).advanced;
		}

		public virtual long getMin(string name)
		{
			return lookup(name).min;
		}

		public virtual long getMax(string name)
		{
			return lookup(name).max;
		}

		/// <summary>
		/// Sets the value of a key. An unknown key is added (as a string key with no bounds) when
		/// addIfMissing is set; otherwise it throws ArgumentException.
		/// </summary>
		public virtual void changeKeyValuePair(string name, string value, bool addIfMissing)
		{
			lock (myKeys)
			{
				Key key;
				if (name != null && myKeys.TryGetValue(name, out key))
				{
					key.value = value;
					return;
				}
			}
			if (!addIfMissing)
			{
				throw new ArgumentException("Unknown configuration key " + name + " in " + myName);
			}
			addKey(name, value, sString, fConfig_NO_MIN, fConfig_NO_MAX, null);
		}

		public virtual void writeExternal(fEventOutputStream oos)
		{
			oos.writeString(myName);
			oos.writeString(myDescription);
			oos.writeBoolean(myReadOnly);
			List<KeyValuePair<string, Key>> keys = new List<KeyValuePair<string, Key>>();
			lock (myKeys)
			{
				foreach (string name in myKeyOrder)
				{
					keys.Add(new KeyValuePair<string, Key>(name, myKeys[name]));
				}
			}
			oos.writeInt(keys.Count);
			foreach (KeyValuePair<string, Key> pair in keys)
			{
				Key key = pair.Value;
				oos.writeString(pair.Key);
				oos.writeString(key.value);
				oos.writeInt(key.type);
				oos.writeLong(key.min);
				oos.writeLong(key.max);
				oos.writeString(key.description);
				oos.writeString(key.warning);
				oos.writeBoolean(key.advanced);
			}
		}

		/// <summary>
		/// Replaces the group's fields and keys with those read.
		/// </summary>
		public virtual void readExternal(fEventInputStream ois)
		{
			myName = ois.readString();
			myDescription = ois.readString();
			myReadOnly = ois.readBoolean();
			int count = ois.readInt();
			lock (myKeys)
			{
				myKeys.Clear();
				myKeyOrder.Clear();
			}
			for (int i = 0; i < count; i++)
			{
				string name = ois.readString();
				string value = ois.readString();
				int type = ois.readInt();
				long min = ois.readLong();
				long max = ois.readLong();
				string description = ois.readString();
				string warning = ois.readString();
				bool advanced = ois.readBoolean();
				addKey(name, value, type, min, max, description, warning, advanced);
			}
		}

		private Key lookup(string name)
		{
			lock (myKeys)
			{
				Key key;
				if (name == null || !myKeys.TryGetValue(name, out key))
				{
					throw new ArgumentException("Unknown configuration key " + name + " in " + myName);
				}
				return key;
			}
		}

		/// <summary>
		/// The fields of one key.
		/// </summary>
		private sealed class Key
		{
			internal string value;
			internal int type;
			internal long min;
			internal long max;
			internal string description;
			internal string warning;
			internal bool advanced;
		}
	}
}
