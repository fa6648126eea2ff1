using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// Told by an Observable it watches that the Observable has changed.
	/// </summary>
	public interface IObserver
	{
		/// <summary>
		/// Called by notifyObservers of o, with the argument given to it (null when none).
		/// </summary>
		void update(Observable o, object arg);
	}
}
