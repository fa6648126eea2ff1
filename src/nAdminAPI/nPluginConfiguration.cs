using System.Collections;

namespace com.lanritro.nirvana.nAdminAPI
{
	/// <summary>
	/// Brief wrapper class to encapsulate some basic Attributes.
	/// Configuration attributes are NOT live and no changes made to this
	/// class will be reflected within the plugin configurations themselves.
	/// To control any live changes you will need to use the plugin class
	/// see <seealso cref="nPlugin"/> for further details.
	/// </summary>
	public class nPluginConfigEntry 
	{
	  internal string myName;
	  internal string myDescription;
	  internal string myValue;
	  /// <summary>
	  /// Construct a new entry
	  /// </summary>
	  /// <param name="name"> The name of the configuration item </param>
	  /// <param name="desc"> The description </param>
	  /// <param name="value"> The value </param>
	  protected internal nPluginConfigEntry(string name, string desc, string value)
	  {
		myName = name;
		myDescription = desc;
		myValue = value;
	  }

	  /// <summary>
	  /// Get the configuration entry name
	  /// </summary>
	  /// <returns> The name of the configuration entry </returns>
	  public virtual string Name
	  {
		  get
		  {
			  return myName;
		  }
	  }

	  /// <summary>
	  /// Get the description
	  /// </summary>
	  /// <returns> The description of the configuration entry </returns>
	  public virtual string Description
	  {
		  get
		  {
			  return myDescription;
		  }
	  }

	  /// <summary>
	  /// Get the value
	  /// </summary>
	  /// <returns> The value of the configuration entry </returns>
	  public virtual string Value
	  {
		  get
		  {
			  return myValue;
		  }
		  set
		  {
			  myValue = value;
		  }
	  }

	  /// <summary>
	  /// Override toString to give the configuration entry name
	  /// </summary>
	  /// <returns> The name of the configuration entry </returns>
	  public override string ToString()
	  {
		return Name;
	  }
	}


	/// <summary>
	/// Brief wrapper class to encapsulate some basic Attributes.
	/// Configuration attributes are NOT live and no changes made to this
	/// class will be reflected within the plugin configurations themselves.
	/// To control any live changes you will need to use the plugin class
	/// see <seealso cref="nPlugin"/> for further details.
	/// </summary>
	public class nPluginConfiguration 
	{
	  private string myName;
	  private string myMount;
	  private ArrayList myConfiguration;

	  /// <summary>
	  /// Construct a new configuration instance from an existing plugin instance
	  /// </summary>
	  /// <param name="config"> The configuration to use </param>
	  public nPluginConfiguration(nInterfacePluginConfiguration config, string URI)
	  {
		myName = config.Name;
		myMount = URI;
		myConfiguration = new ArrayList();
		IEnumerator keys = config.getKeys();
		while (keys.MoveNext())
		{
		  // Every entry starts with an empty value. Only names and descriptions are copied from
		  // the plugin.
		  string key = keys.Current.ToString();
		  add(new nPluginConfigEntry(key, config.getDescription(key), ""));
		}
	  }

	  /// <summary>
	  /// Return the plugin name
	  /// </summary>
	  /// <returns> The name of the plugin </returns>
	  public virtual string Name
	  {
		  get
		  {
			  return myName;
		  }
	  }

	  /// <summary>
	  /// Return the plugins mount point
	  /// </summary>
	  /// <returns> The plugins mount point </returns>
	  public virtual string getMountPoint()
	  {
		return myMount;
	  }
	  /// <summary>
	  /// Return the number of configuration items
	  /// </summary>
	  /// <returns> The number of configuration items </returns>
	  public virtual int size()
	  {
		return myConfiguration.Count;
	  }

	  /// <summary>
	  /// Return a particular configuration item
	  /// </summary>
	  /// <param name="index"> The index of the item to return </param>
	  /// <returns> The nPluginConfigEntry at the relevant index </returns>
	  public virtual nPluginConfigEntry elementAt(int index)
	  {
		return (nPluginConfigEntry) myConfiguration[index];
	  }

	  /// <summary>
	  /// Override the toString method to return the call the name method
	  /// </summary>
	  /// <returns> The plugin name </returns>
	  public override string ToString()
	  {
		return myName;
	  }

	  /// <summary>
	  /// Add a new nPluginConfigEntry, places it alphabetically in the list
	  /// </summary>
	  /// <param name="entry"> The entry to add </param>
	  protected internal virtual void add(nPluginConfigEntry entry)
	  {
		// Keeps the list sorted by name using an ordinal-culture CompareTo. An entry equal to an
		// existing name is placed after it, and duplicates are kept.
		for (int x = 0; x < myConfiguration.Count; x++)
		{
		  nPluginConfigEntry otherEntry = (nPluginConfigEntry) myConfiguration[x];
		  if (entry.Name.CompareTo(otherEntry.Name) < 0)
		  {
			myConfiguration.Insert(x, entry);
			return;
		  }
		}
		myConfiguration.Add(entry);
	  }
	  protected internal nPluginConfiguration(string name, string mount)
	  {
	  myName = name;
	  myMount = mount;
		myConfiguration = new ArrayList();
	  }
	}

}
