using System;

namespace com.lanritro.foundation.collections
{
	/// <summary>
	/// Receives the differences fSortedList.merge finds: entries added, entries deleted, and entries
	/// present on both sides (merge(original, new), which folds the new value into the original).
	/// </summary>
	public interface MergeManager
	{
		void merge(object original, object newObj);
		void added(object obj);
		void deleted(object obj);
	}
}
