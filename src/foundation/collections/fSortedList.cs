// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.collections
{
	public class fSortedList<K, V> : System.Collections.Generic.SortedList<K, V>
	{
		public virtual V find(K key)
		{
			throw new System.NotImplementedException();
		}
		public virtual void merge(fSortedList<K, V> changes, MergeManager manager)
		{
			throw new System.NotImplementedException();
		}
	}
}
