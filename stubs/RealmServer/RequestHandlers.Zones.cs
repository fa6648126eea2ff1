// A stand-in for the realm server: its answers about the realm's zone and remote interest.
using System;
using System.Collections.Generic;
using com.lanritro.foundation.fbase;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase.events;

namespace stubs.RealmServer
{
	/// <summary>
	/// Zone (nZoneEvent) and remote interest (nRemoteInterestEvent) requests: each change is kept in
	/// the realm's state and told to every session (inside nAdminContainer).
	/// </summary>
	public partial class RequestHandlers
	{
		/// <summary>
		/// The zone: GET answers with the zone the realm is in (no names when none); SET (and
		/// REPLACE) put the realm in the request's zone, REMOVE takes it out of the zone with the
		/// request's name and unique id, and fails when the realm is not in that zone. Sessions are told of a
		/// change: SET when the realm was in no zone, REPLACE when it was in another, REMOVE with the
		/// zone left.
		/// </summary>
		private nEvent zone(nZoneEvent request)
		{
			switch (request.getCommand())
			{
				case nZoneEvent.ZONE_GET:
					return new nZoneEvent(nZoneEvent.ZONE_GET, myState.getZoneName(), myState.getZoneId());
				case nZoneEvent.ZONE_SET:
				case nZoneEvent.ZONE_REPLACE:
					if (request.getZoneName() == null || request.getUniqueIdentifier() == null)
					{
						return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "A zone needs a name and a unique id");
					}
					fZone before = myState.joinZone(request.getZoneName(), request.getUniqueIdentifier());
					if (before == null)
					{
						pushAdmin(new nZoneEvent(nZoneEvent.ZONE_SET, request.getZoneName(), request.getUniqueIdentifier()));
					}
					else if (!before.getName().Equals(request.getZoneName()) || !string.Equals(before.getUniqueIdentifier(), request.getUniqueIdentifier()))
					{
						pushAdmin(new nZoneEvent(nZoneEvent.ZONE_REPLACE, request.getZoneName(), request.getUniqueIdentifier()));
					}
					return new nZoneEvent(request.getCommand(), request.getZoneName(), request.getUniqueIdentifier());
				case nZoneEvent.ZONE_REMOVE:
					fZone left = myState.leaveZone(request.getUniqueIdentifier());
					if (left == null)
					{
						return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "Realm " + myState.getName() + " is not in the zone "
							+ request.getZoneName() + " (" + request.getUniqueIdentifier() + ")");
					}
					pushAdmin(new nZoneEvent(nZoneEvent.ZONE_REMOVE, left.getName(), left.getUniqueIdentifier()));
					return new nZoneEvent(nZoneEvent.ZONE_REMOVE, left.getName(), left.getUniqueIdentifier());
				default:
					return unsupported(request);
			}
		}

		/// <summary>
		/// Remote interest: GET lists the entries; ADD adds (or updates) them, DELETE removes them and
		/// REPLACE replaces them all. Each entry names a channel of the realm (not a queue) and is kept
		/// under the channel's full name; DELETE fails for a channel that has no entry. Sessions are
		/// told of the change (REPLACE with every entry held after it).
		/// </summary>
		private nEvent remoteInterest(nRemoteInterestEvent request)
		{
			int command = request.getCommand();
			if (command == nRemoteInterestEvent.GET)
			{
				return new nRemoteInterestEvent(nRemoteInterestEvent.GET, myState.getRemoteInterest());
			}
			if (command != nRemoteInterestEvent.ADD && command != nRemoteInterestEvent.DELETE && command != nRemoteInterestEvent.REPLACE)
			{
				return unsupported(request);
			}
			List<nRemoteInterestEntry> entries = new List<nRemoteInterestEntry>();
			foreach (nRemoteInterestEntry entry in request.getEntries())
			{
				ChannelRecord record = myState.findChannel(entry.getChannelName());
				if (record == null)
				{
					return channelNotFound(entry.getChannelName());
				}
				if (record.isQueue())
				{
					return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, record.getName() + " is a queue: remote interest is kept for channels");
				}
				entries.Add(new nRemoteInterestEntry(record.getName(), entry.CanSend, entry.CanReceive, entry.IsDynamic));
			}
			if (command == nRemoteInterestEvent.DELETE)
			{
				nRemoteInterestEntry missing = myState.findMissingRemoteInterest(entries);
				if (missing != null)
				{
					return new nExceptionEvent(nExceptionFactory.ILLEGAL_ARGUMENT, "Channel " + missing.getChannelName() + " has no remote interest entry");
				}
			}
			myState.changeRemoteInterest(command, entries);
			pushAdmin(new nRemoteInterestEvent(command, command == nRemoteInterestEvent.REPLACE ? myState.getRemoteInterest() : entries));
			return new nRemoteInterestEvent(command, entries);
		}
	}
}
