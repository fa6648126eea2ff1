using System;
using com.lanritro.foundation.fbase;

namespace com.lanritro.nirvana.nAdminAPI
{
	/// <summary> <P>A Zone is a way of grouping channels and queues together, note that currently this
	/// is only applicable to channels and queues, datagroups and Nirvana proper do not take
	/// zoning into account so anyone publishing to a channel with the same name will be
	/// publishing to all channels of same name regardless of zone.
	/// </P>
	/// 
	/// <P>Zones are joined by clients, and when joined inherit all publishing and subscribing rights consumers
	/// within that Zone have. When a Consumer subscribes to a Zone he will receive events from only the channels
	/// within that Zone with the same name as that Zone</P>
	/// 
	/// </summary>
	public class nZone:fZone
	{
		/// <summary> Creates a Zone with a specific name using the default System Unique ID</summary>
		/// <param name="zoneName">The name for this Zone</param>
		public nZone(System.String zoneName):base(zoneName)
		{
		}
		
		/// <summary> Creates a default Zone with a name related to the current client and the default System Unique ID</summary>
		/// <param name="zoneName">The name for this Zone</param>
		/// <param name="uniqueIdentifier">The Zone's Systems Unique ID, override only after discussion with Nirvana team</param>
		public nZone(System.String zoneName, System.String uniqueIdentifier):base(zoneName, uniqueIdentifier)
		{
		}
	}
}
