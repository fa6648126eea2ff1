using System;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Base of every protocol event between a session and a realm server. On the wire an event is its
	/// id followed by what writeExternal writes; writeExternal and readExternal hand over to
	/// performWrite and performRead, which subclasses extend (calling base first) with their fields.
	/// </summary>
	public class nEvent : fBaseEvent
	{
		/// <summary>
		/// The name/value dictionary some events carry (audit events). Not written by nEvent itself.
		/// </summary>
		protected internal fEventDictionary myDictionary;

		/// <summary>
		/// Set when the event was received with the tracer bit (nEventFactory.sTracerMask) in its id.
		/// </summary>
		private bool myMarked;

		/// <summary>
		/// For the factory: the id is set by nEventFactory.getEvent.
		/// </summary>
		public nEvent()
		{
		}

		public nEvent(int id) : base(id)
		{
		}

		/// <summary>
		/// Returns a new, empty event of the same runtime type; the factory fills it from the stream.
		/// Subclasses without a parameterless constructor must override this.
		/// </summary>
		public virtual nEvent createInstance()
		{
			return (nEvent) Activator.CreateInstance(GetType(), true);
		}

		/// <summary>
		/// Reads the fields written by performWrite. nEvent has none of its own.
		/// </summary>
		public virtual void performRead(fEventInputStream eis)
		{
		}

		/// <summary>
		/// Writes the event's fields, base class fields first. nEvent has none of its own.
		/// </summary>
		public virtual void performWrite(fEventOutputStream eos)
		{
		}

		public override void readExternal(fEventInputStream eis)
		{
			performRead(eis);
		}

		public override void writeExternal(fEventOutputStream eos)
		{
			performWrite(eos);
		}

		/// <summary>
		/// True when the sender waits for a reply carrying the same request id (see nSynchronous).
		/// </summary>
		public virtual bool isSynchronous()
		{
			return false;
		}

		public virtual bool isMarked()
		{
			return myMarked;
		}

		public virtual void setMarked()
		{
			myMarked = true;
		}

		public override fEventDictionary getDictionary()
		{
			return myDictionary;
		}

		public virtual void setDictionary(fEventDictionary p_info)
		{
			myDictionary = p_info;
		}
	}
}
