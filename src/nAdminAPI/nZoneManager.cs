using System;
using com.lanritro.foundation.fbase;
using com.lanritro.nirvana.client;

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
	/// <P>This zone manager class is to be used on the realm node and not the client nSession.  Joining and leaving
	/// zones through the nSession class simply calls the server side methods on this class.  Therefore, the nSession
	/// zone manager is a totally different, stripped down instance due to the fact that zone administration is very
	/// limited on the client.
	/// </P>
	/// </summary>
	public class nZoneManager:nPkgCloseListener
	{
		// the realmnode to which this zonemanager belongs
		private nRealmNode myRealmNode;
		// the instance of the zone this realm node is connected too
		private nZone myZone;
		
		/// <summary> Creates a ZoneManager, this is used by the API and will not be used by clients
		/// </summary>
		/// <param name="realmNode">The parent RealmNode</param>
		protected internal nZoneManager(nRealmNode realmNode)
		{
			myRealmNode = realmNode;
			
			// Registers as a close listener before anything else, so a disconnect that happens
			// during the zone lookup still reaches closed().
			myRealmNode.addCloseListener(this);
			// Lets try and get the zone to start with if possible
			try
			{
				// If the lookup fails, the error is only logged and myZone stays null until
				// setZone is called.
				myZone = myRealmNode.mySession.getZone();
			}
			catch (nBaseClientException)
			{
				if (fLogger.canLog(3))
				{
					fLogger.log.report(3, "Failed to retrieve Zone on initialisation");
				}
			}
		}
		
		/// <summary> Invoked by the RealmNode to indicate a disconnection
		/// </summary>
		/// <param name="realmNode">The RealmNode that got disconnected</param>
		public virtual void  closed(nRealmNode realmNode)
		{
			// Close notifications from other realm nodes are ignored.
			if (myRealmNode.Equals(realmNode))
			{
				close();
			}
		}
		
		/// <summary> Clean up after the close
		/// 
		/// </summary>
		internal void  close()
		{
			// After close, myRealmNode is null, so joinZone and leaveZone will throw a
			// NullReferenceException.
			myRealmNode = null;
			myZone = null;
		}
		
		/// <summary> Create a Zone with a specific name using the default System Unique ID</summary>
		/// <param name="zoneName">The name for this Zone</param>
		public static nZone createZone(System.String zoneName)
		{
			return new nZone(zoneName);
		}
		
		/// <summary> Gets back an instance of the zone this realm node is currently using
		/// </summary>
		/// <returns> The zone
		/// 
		/// </returns>
		public nZone getZone()
		{
			return myZone;
		}
		
		/// <summary> Sets the zone in the zone mgt. Usefull to set the zone instance from the zoned client instance
		/// to the zoned RealmNode instance
		/// 
		/// </summary>
		protected internal void  setZone(nZone zone)
		{
			myZone = zone;
		}
		
		/// <summary> Joins the RealmNode to a Zone, all further communications if successful with join it to the 
		/// zone. Channels and Queues created and used will be in Zone. Old identical non Zone Channels and Queues
		/// will not be visible to the zoned client.</summary>
		/// <param name="zone">The zone to join</param>
		/// <returns> True if successful false otherwise
		/// 
		/// </returns>
		/// <throws>  nAdminException If there is a communication problem </throws>
		public bool joinZone(nZone zone)
		{
			myRealmNode.mySession.joinZone(zone);
			// Always returns true; any failure surfaces only as an exception thrown by the session
			// call.
			return true;
		}
		
		/// <summary> Leaves the zone specified
		/// 
		/// </summary>
		/// <param name="zone">The zone you wish to leave, the zone name is not relevant just the Unique system ID
		/// </param>
		/// <returns> True if successful false otherwise
		/// </returns>
		public bool leaveZone(nZone zone)
		{
			myRealmNode.mySession.leaveZone(zone);
			// Always returns true, as joinZone does; failures come out as exceptions.
			return true;
		}
		
		/// <summary> Removes the zone from the zone mgt
		/// 
		/// </summary>
		/// <param name="zone">The zone to remove
		/// 
		/// </param>
		protected internal void  removeZone(nZone zone)
		{
			// The current zone is cleared only when it equals the one being removed; any other
			// zone leaves it unchanged.
			if (myZone != null && myZone.Equals(zone))
			{
				this.myZone = null;
			}
		}
	}
}
