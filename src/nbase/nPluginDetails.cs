using System;
using System.Collections;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// A plugin an HTTP interface can host: its name, description and its configuration keys, each with
	/// the description of its value.
	/// </summary>
	public class nPluginDetails
	{
		private Hashtable myConfig = new Hashtable();

		public nPluginDetails()
		{
		}

		/// <param name="name">the plugin's name</param>
		/// <param name="description">what it does</param>
		/// <param name="config">its configuration keys and their descriptions (strings)</param>
		public nPluginDetails(string name, string description, Hashtable config)
		{
			Name = name;
			Description = description;
			myConfig = config;
		}

		public string Name { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// The configuration keys and the description of each (strings).
		/// </summary>
		public virtual Hashtable getConfig()
		{
			return myConfig;
		}

		/// <summary>
		/// Order: name, description, key count, then key and description per key.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream oos)
		{
			oos.writeString(Name);
			oos.writeString(Description);
			oos.writeInt(myConfig.Count);
			foreach (DictionaryEntry entry in myConfig)
			{
				oos.writeString((string) entry.Key);
				oos.writeString((string) entry.Value);
			}
		}

		public virtual void readExternal(fEventInputStream ois)
		{
			Name = ois.readString();
			Description = ois.readString();
			myConfig = new Hashtable();
			int count = ois.readInt();
			for (int i = 0; i < count; i++)
			{
				string key = ois.readString();
				myConfig[key] = ois.readString();
			}
		}
	}
}
