using com.lanritro.nirvana.nbase.events;


namespace com.lanritro.nirvana.nAdmin.events
{
	/// <summary>
	/// Title: Nirvana <BR>
	/// Description: <BR>
	/// General Events used in Nirvana <BR>
	/// </summary>
	public class nStatusEvent : nPublished
	{
		/// <summary>
		/// Create a new instance of the event
		/// </summary>
		public override nEvent createInstance()
		{
			return new nStatusEvent();
		} 

		/// <summary>
		/// Default constructor, required for the fEventSerialization
		/// </summary>
		public nStatusEvent()
		{
		}

		/// <summary>
		/// Create an new event 
		/// </summary>
		/// <param name="request"></param>
		public nStatusEvent(nPublished request) : base(59, request)
		{
		}

		/// <summary>
		/// Should this event be passed in an existing thread
		/// </summary>
		/// <returns></returns>
		public override bool isSynchronous()
		{
			// Status replies are always handled asynchronously.
			return false;
		}
	}
}
