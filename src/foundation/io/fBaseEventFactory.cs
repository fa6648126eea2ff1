using System;

namespace com.lanritro.foundation.io
{
	/// <summary>
	/// Builds empty events from their type ids. The factory in sCurrent is the one
	/// fEventInputStream.readEvent decodes with (nEventFactory.setInstance installs it).
	/// </summary>
	public class fBaseEventFactory
	{
		/// <summary>
		/// The factory that fEventInputStream.readEvent uses.
		/// </summary>
		public static fBaseEventFactory sCurrent;

		/// <summary>
		/// Returns a new, empty event of the given type, or null if this factory does not know the id.
		/// The base factory knows no event types; nEventFactory overrides this.
		/// </summary>
		public virtual fBaseEvent getEvent(int typeId)
		{
			return null;
		}

		/// <summary>
		/// The type id of the event.
		/// </summary>
		public virtual int getEventId(fBaseEvent evt)
		{
			return evt.getId();
		}
	}
}
