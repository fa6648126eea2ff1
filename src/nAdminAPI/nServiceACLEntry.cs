using com.lanritro.nirvana.client;

namespace com.lanritro.nirvana.nAdminAPI
{
	/// <summary>
	/// This class provides the users with the service ACLs which controls the connection to service
	/// </summary>
	public class nServiceACLEntry : nACLEntry
	{
		/// <summary>
		/// Bit positions in myBitSet; the service entry reuses the channel permission bit numbers.
		/// </summary>
		private const int CHANNEL_ADMIN = 4;
		private const int CHANNEL_PUB = 5;
		private const int CHANNEL_SUB = 6;
		private const int CHANNEL_PURGE = 7;
		private const int CHANNEL_JOIN = 8;
		private const int CHANNEL_LAST_EID = 9;
		private const int CHANNEL_POP = 10;
		
		/// <summary>
		/// constructor initialized with a name for the entry and the host for the entry
		/// host names can take the form "host or host/24 or host/foreign-domain
		/// or an * for all hosts
		/// </summary>
		/// <param name="name">  the name for the entry </param>
		/// <param name="host"> the host the entry relates to </param>
		public nServiceACLEntry(string name, string @host) : base(name, @host)
		{
		}

		/// <summary>
		/// constructor initialized with a subject for the entry  Can include Foreign Domains, Hostname or Hostname/24
		/// </summary>
		/// <param name="subject"> the subject , can be foriegn domain host name or hostname/24 </param>
		public nServiceACLEntry(string subject) : base(subject)
		{
		}
		
		/// <summary>
		/// copy constructor from original entry for copying subjects
		/// </summary>
		/// <param name="subject"> the new subject </param>
		/// <param name="copy"> the original entry </param>
		public nServiceACLEntry(string subject, nACLEntry copy) : base(subject)
		{
			// The bit set is duplicated, so changes to one entry do not show in the other.
			myBitSet = (System.Collections.BitArray)copy.myBitSet.Clone();
		}

		/// <summary>
		/// returns whether the entry is allowed een to connect to the service 
		/// </summary>
		/// <returns>  true if allowed </returns>
		public virtual bool canConnect()
		{
			// Reads SUB twice and does not check POP, although setConnect writes POP.
			return myBitSet.Get(CHANNEL_SUB) & myBitSet.Get(CHANNEL_PUB) &  myBitSet.Get(CHANNEL_SUB) & myBitSet.Get(CHANNEL_PURGE);
		}
		
		/// <summary>
		/// Sets whether the entry is allowed to connect to the service.
		/// this will affect PUBLISH/SUBSCRIBE/PURGE and POP on a remote node 
		/// in a COPY or MOVE of realms. 
		/// </summary>
		/// <param name="val"> the new value </param>
		public virtual void setConnect(bool val)
		{
			set(CHANNEL_SUB, val);
			set(CHANNEL_PUB, val);
			set(CHANNEL_PURGE, val);
			set(CHANNEL_POP, val);
			// Marks the entry as modified so the change is picked up when entries are sent.
			hasChanged = true;
		}

		// Internal use only
		internal nServiceACLEntry() : base()
		{
		}
		
		internal nServiceACLEntry(string name, string @host, System.Collections.BitArray bitset) : base(name,host,bitset)
		{
		}
		
		internal nServiceACLEntry(string subject, System.Collections.BitArray bitset) : base(subject,bitset)
		{
		}
	}
}
