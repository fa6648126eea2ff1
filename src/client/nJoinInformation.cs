using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// One join from a channel, as the server reports it (see nChannel.getJoinInformation).
	/// </summary>
	public class nJoinInformation
	{
		private readonly string myDestination;
		private readonly string mySelector;
		private readonly int myHopCount;
		private readonly bool myAllowPurge;
		private readonly bool myArchival;

		/// <param name="destination">the destination's name, with "@realm" appended when it is in
		/// another realm</param>
		public nJoinInformation(string destination, string selector, int hopCount, bool allowPurge, bool archival)
		{
			myDestination = destination;
			mySelector = selector;
			myHopCount = hopCount;
			myAllowPurge = allowPurge;
			myArchival = archival;
		}

		public virtual string getDestination()
		{
			return myDestination;
		}

		/// <summary>
		/// The filter events must pass to cross the join; null for none.
		/// </summary>
		public virtual string getSelector()
		{
			return mySelector;
		}

		public virtual int getHopCount()
		{
			return myHopCount;
		}

		/// <summary>
		/// Whether purges of the source are passed on to the destination.
		/// </summary>
		public virtual bool allowPurgeRequests()
		{
			return myAllowPurge;
		}

		/// <summary>
		/// Whether the join is an archive join (to a queue that keeps every event).
		/// </summary>
		public virtual bool isArchival()
		{
			return myArchival;
		}
	}
}
