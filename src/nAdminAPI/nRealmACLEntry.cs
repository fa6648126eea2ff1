using System.Collections;

namespace com.lanritro.nirvana.nAdminAPI
{
    using fAclGroup = com.lanritro.foundation.security.fAclGroup;

	
	/// <summary>
	/// Realm ACL entry represents control of the administration of a realm within a server.
	/// To distribute full permissions to a user or user group the user should be given
	/// all corresponding permissions.
	/// </summary>
	public class nRealmACLEntry : nACLEntry
	{
	  /// <summary>
	  /// Bit positions in the inherited bit set. Positions 0 to 3 are not used here. Changing a
	  /// number would reinterpret permissions that are already stored.
	  /// </summary>
	  private const int REALM_ADMIN = 4;
	  private const int REALM_MANAGE_REALMS = 5;
	  private const int REALM_MANAGE_JOINS = 6;
	  private const int REALM_MANAGE_CHANNELS = 7;
	  private const int REALM_ALLOW_ACCESS = 8;
	  private const int REALM_OVERRIDE_CONNECTION_COUNT = 9;
	  private const int REALM_CONFIGURATION = 10;
	  private const int REALM_MANAGE_P2P_SERVERS = 11;
      private const int REALM_MANAGE_DATA_GROUPS = 12;
      private const int REALM_PUBLISH_GLOBAL_DATA_GROUPS = 13;
      private const int REALM_TAKE_OWNERSHIP_DATA_GROUPS = 14;

	  /// <summary>
	  /// Creates a new nRealmACLEntry object.
	  /// Where the username and/or the hostname contain the wildcard
	  /// character '*', the corresponding username is matched against the
	  /// pattern to determine whether or not this ACL applies. This value is
	  /// set when the object is created and cannot be altered.
	  /// </summary>
	  /// <param name="name"> the name to use when matching against patterns
	  /// SHOULD NOT CONTAIN THE WILDCARD CHARACTER
	  /// </param>
	  /// <param name="hostname"> the hostname to use when matching against patterns </param>
	  public nRealmACLEntry(string name, string host) : base(name, host)
	  {
	  }

	  /// <summary>
	  /// Creates a new nRealmACLEntry object.
	  /// Where the username and/or the hostname contain the wildcard
	  /// character '*', the corresponding username is matched against the
	  /// pattern to determine whether or not this ACL applies. This value is
	  /// set when the object is created and cannot be altered.
	  /// </summary>
	  /// <param name="user"> the name to use when matching against patterns
	  /// SHOULD NOT CONTAIN THE WILDCARD CHARACTER </param>
	  public nRealmACLEntry(string subject) : base (subject)
	  {
	  }


	  /// <summary>
	  /// Creates a new nRealmACLEntry object.
	  /// The ACL will be free from IP patterns (incoming connections
	  /// from an IP Address) however this can be set via the setIPPattern
	  /// method.
	  /// </summary>
	  /// <param name="user"> the user to use when matching against patterns </param>
	  public nRealmACLEntry(nSecurityGroup grp) : base(grp)
	  {
	  }


	  /// <summary>
	  /// Create a realm acl from an existing acl, with a new group name
	  /// </summary>
	  /// <param name="subject"> The new group name </param>
	  /// <param name="copy"> The anonymous instance to use </param>
	  public nRealmACLEntry(string subject, nACLEntry copy) : base(subject)
	  {
	    // Copies the bit set's contents, so later changes through either entry leave the other
	    // alone.
	    myBitSet = (BitArray)copy.myBitSet.Clone();
	  }

	  /// <summary>
	  /// Can this entry use the adminAPI at all?
	  /// </summary>
	  /// <returns> true if it can </returns>
	  public virtual bool canUseAdminAPI()
	  {
		// Each right is read on its own. Holding one right does not imply any other.
		return myBitSet.Get(REALM_ADMIN);
	  }

	  /// <summary>
	  /// Set whether this entry can use the adminAPI at all
	  /// </summary>
	  /// <param name="val"> allow or not </param>
	  public virtual void setUseAdminAPI(bool val)
	  {
		set(REALM_ADMIN, val);
		// Marks the entry as modified. Every setter here does this, even when the value is
		// unchanged.
		hasChanged = true;
	  }

	  /// <summary>
	  /// Can this entry use the managing realm features
	  /// </summary>
	  /// <returns> true if it can </returns>
	  public virtual bool canManageRealm()
	  {
		return myBitSet.Get(REALM_MANAGE_REALMS);
	  }

	  /// <summary>
	  /// Set whether this entry can use the managing realm feature
	  /// </summary>
	  /// <param name="val"> allow or not </param>
	  public virtual void setManageRealm(bool val)
	  {
		set(REALM_MANAGE_REALMS, val);
		hasChanged = true;
	  }

	  /// <summary>
	  /// Can this entry use the managing of joins feature
	  /// </summary>
	  /// <returns> true if it can </returns>
	  public virtual bool canManageJoins()
	  {
		return myBitSet.Get(REALM_MANAGE_JOINS);
	  }

	  /// <summary>
	  /// Sets whether or not this entry can use the manage joins feature
	  /// </summary>
	  public virtual void setManageJoins(bool val)
	  {
		set(REALM_MANAGE_JOINS, val);
		hasChanged = true;
	  }

	  /// <summary>
	  /// Can this entry use the managing of channels feature
	  /// </summary>
	  /// <returns> true if it can </returns>
	  public virtual bool canManageChannels()
	  {
		return myBitSet.Get(REALM_MANAGE_CHANNELS);
	  }

	  /// <summary>
	  /// Sets whether or not this entry can use the channels realm management feature
	  /// </summary>
	  public virtual void setManageChannels(bool val)
	  {
		set(REALM_MANAGE_CHANNELS,val);
		hasChanged = true;
	  }

	  /// <summary>
	  /// Does this entry have permission to access this realm at all?
	  /// </summary>
	  /// <returns> true if it does </returns>
	  public virtual bool canAccessTheRealm()
	  {
		return myBitSet.Get(REALM_ALLOW_ACCESS);
	  }

	  /// <summary>
	  /// set whether or not this entry has permission to access this realm at all?
	  /// </summary>
	  public virtual void setAccessTheRealm(bool val)
	  {
		 set(REALM_ALLOW_ACCESS,val);
		 hasChanged = true;
	  }

	  /// <summary>
	  /// Can this entry use the overriding of connection count feature
	  /// </summary>
	  /// <returns> true if it can </returns>
	  public virtual bool canOverrideConnectionCount()
	  {
		return myBitSet.Get(REALM_OVERRIDE_CONNECTION_COUNT);
	  }

	  /// <summary>
	  /// Can this entry use the overriding of connection count feature
	  /// </summary>
	  public virtual void setOverrideConnectionCount(bool val)
	  {
		set(REALM_OVERRIDE_CONNECTION_COUNT, val);
		hasChanged = true;
	  }

	  /// <summary>
	  /// Can this entry use the configuration of the realm feature
	  /// </summary>
	  /// <returns> true if it can </returns>
	  public virtual bool canConfigureRealm()
	  {
		return myBitSet.Get(REALM_CONFIGURATION);
	  }

	  /// <summary>
	  /// Can this entry use the configuration of the realm feature
	  /// </summary>
	  public virtual void setConfigureRealm(bool val)
	  {
		set(REALM_CONFIGURATION, val);
		hasChanged = true;
	  }
      
      /// <summary>
      /// Can this entry manage the realms data groups?
      /// </summary>
      /// <returns>true if it can</returns>
      public virtual bool canManageDataGroups()
      {
          // The three data group rights have no combined setter. Each has to be set on its own.
          return myBitSet.Get(REALM_MANAGE_DATA_GROUPS);
      }

      /// <summary>
      /// Can this entry publish to global data groups?
      /// </summary>
      /// <returns>true if it can</returns>
      public virtual bool canPublishToGlobalDataGroup()
      {
          return myBitSet.Get(REALM_PUBLISH_GLOBAL_DATA_GROUPS);
      }

      /// <summary>
      /// Can this entry re-own a real-time data channel?
      /// </summary>
      /// <returns>true if it can</returns>
      public virtual bool canTakeOwnershipOfDataGroup()
      {
          return myBitSet.Get(REALM_TAKE_OWNERSHIP_DATA_GROUPS);
      }

      /// <summary>
      /// Configures if this entry can manage data groups
      /// </summary>
      /// <param name="val">true if it allowed to manage data groups, else false</param>
      public virtual void setManageDataGroups(bool val)
      {
          set(REALM_MANAGE_DATA_GROUPS,val);
          hasChanged = true;
      }

      /// <summary>
      /// Configures whether or not this entry can publish to the global data group
      /// </summary>
      /// <param name="val">true if it can publish to the global data group, else false</param>
      public virtual void setPublishToGlobalDataGroup(bool val)
      {
          set(REALM_PUBLISH_GLOBAL_DATA_GROUPS, val);
          hasChanged = true;
      }

      /// <summary>
      /// Configures whether or not this entry can take ownership of a realm-channel
      /// </summary>
      /// <param name="val">true if it can take ownership of a realm-channel</param>
      public virtual void setTakeOwnershipOfDataGroup(bool val)
      {
          set(REALM_TAKE_OWNERSHIP_DATA_GROUPS, val);
          hasChanged = true;
      }
	  
	  /// <summary>
	  /// Internal constructor
	  /// </summary>
	  internal nRealmACLEntry() : base()
	  {
	  }

	  /// <summary>
	  /// Internal constructor
	  /// </summary>
	  internal nRealmACLEntry(string name, string host, BitArray bitset) : base(name,host,bitset)
	  {
	  }

	  /// <summary>
	  /// Internal constructor
	  /// </summary>
	  internal nRealmACLEntry(nSecurityGroup grp, BitArray bitset) : base(grp,bitset)
	  {
	  }

	  /// <summary>
	  /// Internal constructor
	  /// </summary>
	  internal nRealmACLEntry(fAclGroup grp, BitArray bitset) : base(grp,bitset)
	  {
	  }

	 
	  /// <summary>
	  /// Internal constructor
	  /// </summary>
	  internal nRealmACLEntry(string subject, BitArray bitset) : base(subject,bitset)
	  {
	  }
	}
}
