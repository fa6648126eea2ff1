using System;
using System.Collections.Generic;

namespace com.lanritro.foundation.collections
{
	/// <summary>
	/// A sorted list with a lookup that does not throw and a merge that brings it in line with
	/// another list, reporting each difference to a MergeManager.
	/// </summary>
	public class fSortedList<K, V> : SortedList<K, V>
	{
		/// <summary>
		/// Adds value under key; a key held already is refused with "Duplicates not allowed", the
		/// message the callers check for.
		/// </summary>
		public new virtual void Add(K key, V value)
		{
			if (key != null && ContainsKey(key))
			{
				throw new ArgumentException("Duplicates not allowed");
			}
			base.Add(key, value);
		}

		/// <summary>
		/// The value stored under key, or default(V) when the key is absent (or null).
		/// </summary>
		public virtual V find(K key)
		{
			V value;
			if (key == null || !TryGetValue(key, out value))
			{
				return default(V);
			}
			return value;
		}

		/// <summary>
		/// Makes this list hold the keys of changes: keys only here are removed
		/// (manager.deleted(old value)), keys only in changes are added (manager.added(new value)),
		/// and for keys on both sides the original value stays and manager.merge(original, new)
		/// folds the new one into it.
		/// </summary>
		public virtual void merge(fSortedList<K, V> changes, MergeManager manager)
		{
			List<K> gone = new List<K>();
			foreach (K key in Keys)
			{
				if (!changes.ContainsKey(key))
				{
					gone.Add(key);
				}
			}
			foreach (K key in gone)
			{
				V old = this[key];
				Remove(key);
				manager.deleted(old);
			}
			foreach (KeyValuePair<K, V> pair in changes)
			{
				V original;
				if (TryGetValue(pair.Key, out original))
				{
					manager.merge(original, pair.Value);
				}
				else
				{
					Add(pair.Key, pair.Value);
					manager.added(pair.Value);
				}
			}
		}
	}
}
