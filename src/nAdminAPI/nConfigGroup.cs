using System;
using System.Collections;
using System.Linq;
using com.lanritro.foundation.collections;
using com.lanritro.foundation.configuration;
using com.lanritro.foundation.fbase;
using com.lanritro.nirvana.client;
using System.Collections.Generic;

namespace com.lanritro.nirvana.nAdminAPI{
	/// <summary>
	/// This class represents a basic configuration group 
	/// </summary>
	public class nConfigGroup : Observable{
		
		private String myName;
		private String myDescription;
		private fSortedList<string, object> myEntries;
		private bool _isReadOnly;
		private fConfigObject myObject;


		/// <summary>
		/// Builds one nConfigEntry per key, each reading its value from co. Entries are keyed and
		/// sorted by key name.
		/// </summary>
		internal nConfigGroup(fConfigObject co)
		{
			myObject = co;
			myName = co.getGroupName();
			myDescription = co.getGroupDescription();
			myEntries = new fSortedList<string, object>();
			_isReadOnly = co.isReadOnly();
			
			IEnumerator it = co.getKeys();
			while(it.MoveNext())
			{
					String key = it.Current.ToString();
					myEntries.Add(key , new nConfigEntry(co, key));
			}
		}

		/// <summary>
		/// This method will locate the configuration entry within this group with the specified name
		/// </summary>
		/// <param name="itemName"> The name of the entry that is to be found </param>
		/// <returns> the nConfigEntry with the corresponding name or null if the item name is not known </returns>
		public virtual nConfigEntry find(String itemName)
		{
			// A null name throws rather than returning null. An unknown name returns null.
			if(itemName == null)
			{
				throw new nAdminIllegalArgumentException("Item name is null");
			}
			return (nConfigEntry)myEntries.find(itemName);
		}

		/// <summary>
		/// This method will return all the configuration entries within this group.
		/// The Objects within the <seealso cref="Iterator"/> will be of type nConfigEntry
		/// </summary>
		/// <returns> and <seealso cref="Iterator"/> of nConfigEntry objects within the group </returns>
		public virtual IEnumerator getItems()
		{
			return(myEntries.Values.GetEnumerator());
		}

		/// <summary>
		/// This method will return the number of configuration entries within this group
		/// </summary>
		/// <returns> the number of configuraiton iems within the group </returns>
		public virtual int Length()
		{
				return(myEntries.Values.Count);
		}

		/// <summary>
		/// This method will return the, non user friendly, name of this group
		/// </summary>
		/// <returns> the name of the group </returns>
		public virtual String Name
		{
			get
			{
				return myName;
			}
		}


		/// <summary>
		/// This method will return a user friendly description of the group
		/// </summary>
		/// <returns> the user friendly description of the group </returns>
		public virtual String Description
		{
			get
			{
				return myDescription;
			}
		}

		/// <summary>
		/// Always returns false
		/// </summary>
		/// <param name="aLong"> a description of the parameter </param>
		/// <returns> false </returns>
		public virtual bool lessThan(long aLong)
		{
				return (false);
		}

		/// <summary>
		/// Indicates if this group is read only
		/// </summary>
		/// <returns> true if the group is read only </returns>
		public virtual bool isReadOnly()
		{
				return(_isReadOnly);
		}




		public new bool Equals(long aLong)
		{
			return (false);
		}

		/// <summary>
		/// Return true if this group name is less than the supplied name or group name
		/// </summary>
		/// <param name="item"> Object </param>
		/// <returns> a boolean </returns>
		public virtual bool lessThan(object item)
		{
				return (compare(item) < 0);
		}

		/// <summary>
		/// Indicates if this group name equals the supplied name or group name
		/// </summary>
		/// <param name="item"> Object </param>
		/// <returns> a boolean </returns>
		public override bool Equals(object item)
		{
				return (compare(item) == 0);
		}


		internal virtual fConfigObject getBaseConfigObject()
		{
			return(myObject);
		}

		/// <summary>
		/// Merges a fresh config object. Keys that are no longer present are not removed, and new
		/// keys are added and announced individually.
		/// </summary>
		internal virtual void update(fConfigObject co)
		{
			IEnumerator it = co.getKeys();
			while(it.MoveNext())
			{
				String key = it.Current.ToString();
				nConfigEntry ent = (nConfigEntry)myEntries.find(key);
				if(ent != null)
				{
					try
					{
						// Exceptions here, such as a null value, are swallowed, so that key is
						// skipped.
						if(!ent.Value.Equals(co.getValue(key)))
						{
							ent.update(co);
							setChanged();
							try
							{
								notifyObservers(ent);
							}
							catch (Exception e)
							{
								fLogger.log.report(fLog.WARN, e);
							}
						}
					}
					catch (Exception)
					{
					}

				}
				else
				{
					try
					{
						nConfigEntry nen = new nConfigEntry(co, key);
						myEntries.Add(nen.Name,nen);
						setChanged();
						notifyObservers(nen);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		private int compare(Object item)
		{
				if (item is String)
				{
						return myName.CompareTo((String)item);
				}
				else if (item is nConfigGroup)
				{
						return myName.CompareTo(((nConfigGroup) item).myName);
				}

				return -1;
		}
	}
}
