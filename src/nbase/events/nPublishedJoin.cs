using System;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// An event that reached its channel through a join; same form as nPublished.
	/// </summary>
	public class nPublishedJoin : nPublished
	{
		public nPublishedJoin()
		{
		}

		/// <summary>
		/// The joined copy of an event.
		/// </summary>
		public nPublishedJoin(nPublished evt) : base(nId.PUBLISHED_JOIN_ID, evt)
		{
		}
	}
}
