using System;
using System.Collections.Generic;

namespace com.lanritro.foundation.collections
{
	/// <summary>
	/// A thread-safe first-in first-out queue.
	/// </summary>
	public class Queue<T>
	{
		private readonly System.Collections.Generic.Queue<T> myItems = new System.Collections.Generic.Queue<T>();

		/// <summary>
		/// Adds an item at the tail.
		/// </summary>
		public virtual void put(T item)
		{
			lock (myItems)
			{
				myItems.Enqueue(item);
			}
		}

		/// <summary>
		/// Removes and returns the head item, or default(T) when the queue is empty.
		/// </summary>
		public virtual T pop()
		{
			lock (myItems)
			{
				T item;
				myItems.TryDequeue(out item);
				return item;
			}
		}

		public virtual int size()
		{
			lock (myItems)
			{
				return myItems.Count;
			}
		}

		public virtual void clear()
		{
			lock (myItems)
			{
				myItems.Clear();
			}
		}
	}
}
