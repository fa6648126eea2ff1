// A stand-in for the realm server: the zone its realm is in and the realm's remote interest.
using System;
using System.Collections.Generic;
using com.lanritro.foundation.fbase;
using com.lanritro.nirvana.nAdmin;

namespace stubs.RealmServer
{
	/// <summary>
	/// The realm's zone (a name and the unique id of the zone's system; at most one at a time) and
	/// the checks on its remote interest entries.
	/// </summary>
	public partial class RealmState
	{
		/// <summary>
		/// Puts the realm in the zone and returns the zone it was in before (null when in none).
		/// </summary>
		public virtual fZone joinZone(string name, string uniqueId)
		{
			lock (this)
			{
				fZone before = myZoneName == null ? null : new fZone(myZoneName, myZoneId);
				myZoneName = name;
				myZoneId = uniqueId;
				return before;
			}
		}

		/// <summary>
		/// Takes the realm out of its zone when that zone has the unique id (the name is not relevant);
		/// returns the zone it held, or null when the realm is in no zone or in one of another id.
		/// </summary>
		public virtual fZone leaveZone(string uniqueId)
		{
			lock (this)
			{
				if (myZoneName == null || !string.Equals(myZoneId, uniqueId))
				{
					return null;
				}
				fZone left = new fZone(myZoneName, myZoneId);
				myZoneName = null;
				myZoneId = null;
				return left;
			}
		}

		/// <summary>
		/// The first of the entries whose channel has no remote interest entry, or null when every
		/// one has.
		/// </summary>
		public virtual nRemoteInterestEntry findMissingRemoteInterest(IEnumerable<nRemoteInterestEntry> entries)
		{
			lock (this)
			{
				foreach (nRemoteInterestEntry entry in entries)
				{
					if (!myRemoteInterest.Exists(delegate (nRemoteInterestEntry held) { return held.getChannelName().Equals(entry.getChannelName()); }))
					{
						return entry;
					}
				}
				return null;
			}
		}
	}
}
