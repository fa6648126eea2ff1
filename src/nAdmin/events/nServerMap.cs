using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase.events;


namespace com.lanritro.nirvana.nAdmin.events
{
	/// <summary>
	/// Title: Nirvana <BR>
	/// Description: <BR>
	/// General Events used in Nirvana <BR>
	/// </summary>
	public class nServerMap:nSynchronous
	{
		// -------------------------------------------------------------
		//	Variables
		// -------------------------------------------------------------
		private string myHostName;
		private string myRealmName;

		/// <summary>
		/// Create a new instance of the event
		/// </summary>
		public override nEvent createInstance()
		{
			return new nServerMap();
		}

		/// <summary>
		/// Default constructor, required for the fEventSerialization
		/// </summary>
		public nServerMap():base(55)
		{
			myHostName = null;
			myRealmName = null;
		}

		/// <summary>
		/// Get the fully qualified realm identifier
		/// </summary>
		/// <returns></returns>
		public virtual string getFQRI()
		{
			// Built on each call; a null part shows as empty, so a host "h" with no realm gives
			// "h:".
			return myHostName + ":" + myRealmName;
		}

		/// <summary>
		/// Set the hostname
		/// </summary>
		/// <param name="host"></param>
		public virtual void setHostName(string host)
		{
			myHostName = host;
		}

		/// <summary>
		/// Get the Host name
		/// </summary>
		/// <returns></returns>
		public virtual string getHostName()
		{
			return myHostName;
		}

		/// <summary>
		/// Set the Realm Name
		/// </summary>
		/// <param name="realm"></param>
		public virtual void setRealmName(string realm)
		{
			myRealmName = realm;
		}

		/// <summary>
		/// Get the Realm Name
		/// </summary>
		/// <returns></returns>
		public virtual string getRealmName()
		{
			return myRealmName;
		}

		/// <summary>
		/// Read the event
		/// </summary>
		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);
			// Host then realm, the same order writeExternal uses; swapping either side mismatches
			// the two names.
			myHostName = ois.readString();
			myRealmName = ois.readString();
		}

		/// <summary>
		/// Write the event
		/// </summary>
		public override void writeExternal(fEventOutputStream oos)
		{
			// The base data is written before the names, matching readExternal.
			base.writeExternal(oos);
			oos.writeString(myHostName);
			oos.writeString(myRealmName);
		}
	}
}
