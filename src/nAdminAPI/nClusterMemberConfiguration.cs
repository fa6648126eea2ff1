using System;
using System.Security;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdminAPI.utils;
namespace com.lanritro.nirvana.nAdminAPI
{
	/// <summary>
	/// <para>
	/// A nClusterMemberConfiguration object defines an Nirvana Realm Node to be one of the nodes in an Cluster. All 
	/// Cluster Members must be of the same version. When you create an instance of 
	/// nClusterMemberConfiguration encapsulating an Nirvana nSession, the session you pass must be to the same Realm 
	/// Node to which you wish to make the nClusterMemberConfiguration a member of an Cluster, i.e call 
	/// this constructor through an RealmNode or nChannelAttributes object, called under the correct 
	/// RealmNode's session.
	/// </para>
	/// <para>
	/// A nClusterMemberConfiguration object can throw a nSecurityException when created using an 
	/// nChannelAttributes object or nSessionAttributes object with a different username/credentials that the 
	/// target has authorised. Make sure when using this object to set the session to one whereby the 
	/// username/password/credentials are the same on both realms, this is required due to the nesting of the 
	/// sessions when making an nClusterMemberConfiguration where a RealmNode has to create a session to another 
	/// RealmNode. Passing anonymous details, i.e. using an empty nSessionAttributes object is not sufficient.
	/// When using an RealmNode created through the nRealm.getRealmNode(...) call which returns a RealmNode the 
	/// details you used to create the nSession are copied in to the created RealmNode, i.e. in this case it creates 
	/// an nSessionAttributes object out of the nSession details.
	/// </para>
	/// <para>
	/// When an instance of this object is created, it creates a nSession through the encapsulated nSessionAttributes 
	/// object, whether this session is closed or not, makes no difference as the nClusterMemberConfiguration 
	/// object will create a new session per Cluster method called. It is up to the programmer to manage the 
	/// session attributes passed to the object on construction. In the event that the session is closed i.e. a 
	/// connection drop or timeout the object will automatically attempt to acquire a new session for you 
	/// subsequently throwing a nConnectionException if it cannot.
	/// </para>
	/// </summary>
	public class nClusterMemberConfiguration : nPkgCloseListener
	{
        private nRealmNode myNode;
		private bool _canBeMaster;
        private bool created;

		/// <summary>
		/// <para>
		/// Creates an instance of an Realm Cluster member configuration object. The 'sessionAttributes' object effectively contains the
		/// session used to make the Realm a member of a Cluster as well as the name of Realm to be a memmber of the Cluster, the 
		/// isMaster is automatically set to false. See caveats mentioned in the description of this class.
		/// </para>
		/// </summary>
		/// <param name="sessionAttributes">The nSessionAttributes for the Realm who is going to become a Cluster of
		/// realms as well as defining the Realm to become a member of the Cluster</param>
		/// <exception cref="nIllegalArgumentException">This exception is thrown if the nSessionAttributes object is null</exception>
		/// <exception cref="nPermissionException">If the user doesn't have permision to create a Realm Cluster</exception>
		/// <exception cref="nSecurityException">If the authentication details in the nSessionAttributes are incorrect</exception>
		/// <exception cref="nConnectionException">If the session could not connect to the Realm</exception>
		/// <exception cref="nBaseClientException">General exceptions such as the following:-
		/// Server returns more nodes than asked for or Server returns incorrectly encoded message</exception>
		public nClusterMemberConfiguration(nSessionAttributes sessionAttributes):this(new nRealmNode(sessionAttributes))
		{
            // Only constructors that build their own nRealmNode set this flag, so close() shuts
            // down only nodes this object created and leaves a caller-supplied node open.
            this.created = true;
		}// end of constructor
        /// <summary>
        /// The realm name is wrapped in a new nSessionAttributes, and the member's ability to act
        /// as master stays false.
        /// </summary>
        public nClusterMemberConfiguration(String rname):this(new nSessionAttributes(rname))
        {

        }

		/// <summary>
		/// <para>
		/// Creates an instance of an Realm Cluster member configuration object. The 'realmNode' object effectively contains the
		/// session used to make the Realm a member of a Cluster as well as the name of Realm to be a memmber of the Cluster, the 
		/// isMaster is automatically set to false. See caveats mentioned in the description of this class.
		/// </para>
		/// </summary>
		/// <param name="realmNode">The nRealmNode encapsulating the realm to become a member of a Realm Cluster</param>
		/// <exception cref="nIllegalArgumentException">This exception is thrown if the nSessionAttributes object is null</exception>
		/// <exception cref="nPermissionException">If the user doesn't have permision to create a Realm Cluster</exception>
		/// <exception cref="nSecurityException">If the authentication details in the nSessionAttributes are incorrect</exception>
		/// <exception cref="nConnectionException">If the session could not connect to the Realm</exception>
		/// <exception cref="nBaseClientException">General exceptions such as the following:-
		/// Server returns more nodes than asked for or Server returns incorrectly encoded message</exception>
		public nClusterMemberConfiguration(nRealmNode realmNode):this(realmNode,false)
		{
		}// end of constructor

		#region Public API
		/// <summary>
		/// <para>
		/// This constructor simultaneously creates an nSession using the username supplied and the session object 
		/// provided.
		/// </para>
		/// <para>
		/// The session in the session attributes object must be connected to the same realm as the RealmNode you wish
		/// to make the cluster member, i.e. call this constructor through an RealmNode or nChannelAttributes object.
		/// </para>
		/// </summary>
		/// <param name="sessionAttributes">
		/// The nSessionAttributes context for the Realm Node to become a memmber of a Realm Cluster
		/// </param>
		/// <param name="canBeMaster">
		/// A boolean value indicating whether or not this member can act as the master of the Cluster after CreateCluster()
		/// is called
		/// </param>
		public nClusterMemberConfiguration(nSessionAttributes sessionAttributes, bool canBeMaster)
			: this(new nRealmNode(sessionAttributes), canBeMaster)
		{
            // The node was built here from the session attributes, so this object owns it and
            // close() will close it.
            this.created = true;
		}// end of constructor

		/// <summary>
		/// <para>
		/// This constructor simultaneously creates an nSession using the username supplied and the session object 
		/// provided.
		/// </para>
		/// <para>
		/// The session in the session attributes object must be connected to the same realm as the RealmNode you wish
		/// to make the cluster member, i.e. call this constructor through an RealmNode or nChannelAttributes object.
		/// </para>
		/// </summary>
		/// <param name="sessionAttributes">
		/// The nSessionAttributes context for the Realm Node to become a memmber of a Realm Cluster
		/// </param>
		/// <param name="canBeMaster">
		/// A boolean value indicating whether or not this member can act as the master of the Cluster after CreateCluster()
		/// is called
		/// </param>
		/// <exception cref="nIllegalArgumentException">This exception is thrown if the nSessionAttributes object is null</exception>
		/// <exception cref="nPermissionException">If the user doesn't have permision to create a Realm Cluster</exception>
		/// <exception cref="nSecurityException">If the authentication details in the nSessionAttributes are incorrect</exception>
		/// <exception cref="nConnectionException">If the session could not connect to the Realm</exception>
		/// <exception cref="nBaseClientException">General exceptions such as the following:-
		/// Server returns more nodes than asked for or Server returns incorrectly encoded message</exception>
        public nClusterMemberConfiguration(nSessionAttributes sessionAttributes, bool canBeMaster, string username)
            : this(new nRealmNode(sessionAttributes, username, (SecureString)null), canBeMaster)
        {
            // The node is built with the given username and a null SecureString password, and it
            // is owned by this object, so close() closes it.
            this.created = true;
        }// end of constructor
        /// <summary>
        /// Wraps the realm name in session attributes. The chained constructor creates the node and
        /// marks it as owned.
        /// </summary>
        public nClusterMemberConfiguration(String rname, bool canBeMaster):this(new nSessionAttributes(rname), canBeMaster)
        {
        }// end of constructor
        /// <summary>
        /// Same as the constructor above, but the node is created under the supplied username with
        /// no password.
        /// </summary>
        public nClusterMemberConfiguration(string rname, bool canBeMaster, string username) : this(new nSessionAttributes(rname), canBeMaster, username)
        {
        }// end of constructor
		/// <summary>
		/// <para>
		/// This constructor uses an already logged in realmnode to create this member configuration.
		/// </para>
		/// </summary>
		/// <param name="realmNode">
		/// The RealmNode for the Realm Node to become a memmber of a Realm Cluster
		/// </param>
		/// <param name="canBeMaster">
		/// A boolean value indicating whether or not this member can act as the master of the Cluster after CreateCluster()
		/// is called
		/// </param>
		/// <exception cref="nIllegalArgumentException">This exception is thrown if the nSessionAttributes object is null</exception>
		/// <exception cref="nPermissionException">If the user doesn't have permision to create a Realm Cluster</exception>
		/// <exception cref="nSecurityException">If the authentication details in the nSessionAttributes are incorrect</exception>
		/// <exception cref="nConnectionException">If the session could not connect to the Realm</exception>
		/// <exception cref="nBaseClientException">General exceptions such as the following:-
		/// Server returns more nodes than asked for or Server returns incorrectly encoded message</exception>
        public nClusterMemberConfiguration(nRealmNode realmNode, bool canBeMaster)
        {
            // All constructors end here. The node must not be null, because addCloseListener is
            // called on it right away.
            this.myNode = realmNode;
            // Registering as a close listener lets closed() clear myNode when the node shuts down,
            // so a closed node is not kept.
            myNode.addCloseListener(this);
            this._canBeMaster = canBeMaster;
        }// end of constructor
		#endregion

        #region internal methods
        /// <summary>
        /// Returns null once close() has run or the node has reported that it closed.
        /// </summary>
        internal virtual nRealmNode getNode()
        {
            return myNode;
        }//end of method

        internal virtual bool canBeMaster()
        {
            return _canBeMaster;
        }//end of method
        #endregion
        /// <summary>
        /// The field is cleared before the node is closed. Then a closed() callback raised during
        /// temp.close() finds no match, and a second close() call does nothing.
        /// </summary>
        internal virtual void close()
        {
            nRealmNode temp = myNode;
            myNode = null;
            if (temp != null && created)
                temp.close();
        }

        /// <summary>
        /// Called by the node when it closes. The reference is dropped only if it is the node this
        /// object holds, so a notice from any other node has no effect.
        /// </summary>
        public virtual void closed(nRealmNode node)
        {
            // node.Equals compares internal names through compare(), so a different node instance
            // with the same name also clears the reference.
            if (node.Equals(myNode))
                myNode = null;
        }

    }//end of class
}
