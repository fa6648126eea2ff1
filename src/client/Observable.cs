using System;
using System.Collections.Generic;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// An object others can watch. A change is marked with setChanged; notifyObservers then tells every
	/// observer (latest added first) and clears the mark, and does nothing while no change is marked.
	/// </summary>
	public class Observable
	{
		private readonly List<IObserver> myObservers = new List<IObserver>();
		private bool myChangedFlag;

		/// <summary>
		/// Adds an observer; one already added, or null, is not added again.
		/// </summary>
		public virtual void addObserver(IObserver o)
		{
			if (o == null)
			{
				return;
			}
			lock (myObservers)
			{
				if (!myObservers.Contains(o))
				{
					myObservers.Add(o);
				}
			}
		}

		public virtual void deleteObserver(IObserver o)
		{
			lock (myObservers)
			{
				myObservers.Remove(o);
			}
		}

		/// <summary>
		/// Marks this object as changed, so the next notifyObservers tells the observers.
		/// </summary>
		public virtual void setChanged()
		{
			lock (myObservers)
			{
				myChangedFlag = true;
			}
		}

		public virtual void notifyObservers()
		{
			notifyObservers(null);
		}

		/// <summary>
		/// If a change is marked, clears the mark and calls update(this, arg) on each observer. The
		/// observers are called outside the lock, from a copy, so one may add or remove observers.
		/// </summary>
		public virtual void notifyObservers(object arg)
		{
			IObserver[] observers;
			lock (myObservers)
			{
				if (!myChangedFlag)
				{
					return;
				}
				myChangedFlag = false;
				observers = myObservers.ToArray();
			}
			for (int i = observers.Length - 1; i >= 0; i--)
			{
				observers[i].update(this, arg);
			}
		}
	}
}
