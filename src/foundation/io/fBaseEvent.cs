using System;

namespace com.lanritro.foundation.io
{
	/// <summary>
	/// Base of every event that travels on the wire: an id (which the factory decodes it by) and the
	/// hooks that write and read its fields. nEvent derives from it and overrides the hooks.
	/// </summary>
	public class fBaseEvent
	{
		/// <summary>
		/// The event type id.
		/// </summary>
		protected int myId;

		public fBaseEvent()
		{
		}

		/// <summary>
		/// An event of the given type id.
		/// </summary>
		public fBaseEvent(int id)
		{
			myId = id;
		}

		public virtual int getId()
		{
			return myId;
		}

		public virtual void setId(int id)
		{
			myId = id;
		}

		/// <summary>
		/// Writes the event's fields (not its id). A base event has no fields of its own.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream eos)
		{
		}

		/// <summary>
		/// Reads the fields written by writeExternal. A base event has no fields of its own.
		/// </summary>
		public virtual void readExternal(fEventInputStream eis)
		{
		}

		/// <summary>
		/// The dictionary of name/value pairs the event carries (audit events carry one). A base event
		/// carries none; nEvent, which holds the dictionary, overrides this.
		/// </summary>
		public virtual global::com.lanritro.foundation.fbase.fEventDictionary getDictionary()
		{
			return null;
		}
	}
}
