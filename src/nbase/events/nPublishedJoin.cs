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
	}
}
