// A stand-in for the realm server: the state of its one realm, kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using com.lanritro.foundation.configuration;
using com.lanritro.foundation.drivers.configuration;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nbase;
using nChannelAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;

namespace stubs.RealmServer
{
	/// <summary>
	/// Everything the stand-in knows about its realm: name, address, configuration groups, realm ACL,
	/// channels and queues, interfaces, plugins, remote interest, zone, security groups and cluster
	/// record. Requests are answered from here and change it; every member locks the state.
	/// </summary>
	public partial class RealmState
	{
		/// <summary>The realm's own status channel; it is found by name but not listed in the channel map.</summary>
		public const string sStatusChannelName = "/RealmSpecific/NirvanaStatusChannel";
		/// <summary>Names under this folder are the realm's own channels.</summary>
		public const string sRealmSpecificFolder = "/RealmSpecific/";
		/// <summary>Every realm permission bit (0 to 14) set.</summary>
		public const long sAllPermissions = (1L << 15) - 1;
		/// <summary>The realm permission bit that lets a subject connect.</summary>
		public const int sAccessBit = 8;
		/// <summary>The realm permission bit that lets a subject connect past MaxNoOfConnections.</summary>
		public const int sOverrideConnectionCountBit = 9;
		/// <summary>The subject that names everyone.</summary>
		public const string sEveryone = "*@*";
		/// <summary>Name of the default data group.</summary>
		public const string sDefaultGroupName = "Default";
		/// <summary>How many status events the status channel keeps.</summary>
		public const int sStatusChannelCapacity = 100;
		/// <summary>Storage type of the status channel (kept in memory).</summary>
		public const int sStatusChannelType = 1;
		/// <summary>Interface status code of a started interface (nAdminAPI.nInterfaceStatus.s_started).</summary>
		public const int sInterfaceStarted = 1;

		private readonly string myName;
		private readonly string myHost;
		private readonly int myPort;
		private readonly List<fConfigObject> myConfig = new List<fConfigObject>();
		private readonly fAclList myRealmAcl = new fAclList();
		private readonly SortedDictionary<string, ChannelRecord> myChannels = new SortedDictionary<string, ChannelRecord>(StringComparer.Ordinal);
		private readonly List<nDriverStatus> myInterfaces = new List<nDriverStatus>();
		private readonly ArrayList myPlugins = new ArrayList();
		private readonly List<nRemoteInterestEntry> myRemoteInterest = new List<nRemoteInterestEntry>();
		private readonly List<fAclGroup> mySecurityGroups = new List<fAclGroup>();
		private readonly ChannelRecord myStatusChannel;
		private string myZoneName;
		private string myZoneId;
		private string myClusterName;
		private string myClusterMaster;
		private long myNextUniqueId = 1;
		private long myTotalConnections;
		private readonly List<nSecureRealm> myOtherRealms = new List<nSecureRealm>();
		private long myDefaultGroupId;
		private long myStreamPublished;
		private long myStreamConsumed;

		/// <summary>
		/// A new realm named realmName, served at host:port: its default configuration, a realm ACL
		/// that lets everyone do everything, its nsp interface (started) and its status channel.
		/// </summary>
		public RealmState(string realmName, string host, int port)
		{
			myName = realmName;
			myHost = host;
			myPort = port;
			myRealmAcl.add(new fSubject(sEveryone), sAllPermissions);
			// a new realm is in no cluster, so it is its own master
			myClusterName = null;
			myClusterMaster = null;
			createConfiguration();
			fSocketConfig nsp = new fSocketConfig("nsp0", host, port);
			myInterfaces.Add(new nDriverStatus(nsp, sInterfaceStarted, null));
			// the plugin HTTP interfaces can host (the stand-in runs none: its interfaces only keep
			// their plugins' configuration)
			Hashtable fileServer = new Hashtable();
			fileServer["Root"] = "Directory the files are served from";
			myPlugins.Add(new nPluginDetails("FileServer", "Serves the files of a directory", fileServer));
			myStatusChannel = addRealmChannel(sStatusChannelName, sStatusChannelCapacity, true);
			myDefaultGroupId = myNextUniqueId++;
			myTransactionChannel = addRealmChannel(sTransactionChannelName, sTransactionChannelCapacity, false);
		}

		private void createConfiguration()
		{
			fConfigObject global = new fConfigObject("GlobalValues", "Values that apply to the whole realm", false);
			global.addKey("StatusBroadcast", "5000", fConfigObject.sLong, 100, 3600000, "Interval (ms) between the realm's status broadcasts");
			global.addKey("MaxNoOfConnections", "-1", fConfigObject.sInt, -1, int.MaxValue, "Most client connections at once (-1: no limit)");
			myConfig.Add(global);
			fConfigObject environment = new fConfigObject("EnvironmentConfig", "The server's environment (read only)", true);
			// embedded when another program (a test) runs the server in its own process
			bool embedded = System.Reflection.Assembly.GetEntryAssembly() != typeof(RealmState).Assembly;
			environment.addKey("Embedded", embedded ? "true" : "false", fConfigObject.sBoolean, fConfigObject.fConfig_NO_MIN, fConfigObject.fConfig_NO_MAX, "Whether the realm runs inside another program");
			environment.addKey("OSName", Environment.OSVersion.VersionString, fConfigObject.sString, fConfigObject.fConfig_NO_MIN, fConfigObject.fConfig_NO_MAX, "Operating system");
			environment.addKey("RuntimeVersion", Environment.Version.ToString(), fConfigObject.sString, fConfigObject.fConfig_NO_MIN, fConfigObject.fConfig_NO_MAX, "Runtime version");
			environment.addKey("ProcessorCount", Environment.ProcessorCount.ToString(), fConfigObject.sInt, fConfigObject.fConfig_NO_MIN, fConfigObject.fConfig_NO_MAX, "Processors available");
			myConfig.Add(environment);
			fConfigObject timeouts = new fConfigObject("ClientTimeoutValues", "Timeouts of client requests", false);
			timeouts.addKey("EventTimeout", "120000", fConfigObject.sLong, 1000, fConfigObject.fConfig_NO_MAX, "Time (ms) a client waits for the reply to a request");
			// the other values nAdminSession.setClientTimeouts sets (nTimeOutUpdate)
			timeouts.addKey("DisconnectWait", "60000", fConfigObject.sLong, 0, fConfigObject.fConfig_NO_MAX, "Time (ms) before a client reports the server gone");
			timeouts.addKey("TransactionPublishTimeout", "60000", fConfigObject.sLong, 0, fConfigObject.fConfig_NO_MAX, "Time (ms) a transactional publish may take");
			timeouts.addKey("KeepAliveInterval", "60000", fConfigObject.sLong, 0, fConfigObject.fConfig_NO_MAX, "Time (ms) between keep-alives");
			timeouts.addKey("LowWaterMark", "50", fConfigObject.sInt, 0, int.MaxValue, "Queued events below which a blocked publisher resumes");
			timeouts.addKey("HighWaterMark", "100", fConfigObject.sInt, 0, int.MaxValue, "Queued events at which a publisher is blocked");
			timeouts.addKey("PublishBlockTime", "1000", fConfigObject.sInt, 0, int.MaxValue, "Time (ms) a publish may block");
			timeouts.addKey("AccessWait", "20000", fConfigObject.sInt, 0, int.MaxValue, "Time (ms) a client waits for access to a queue");
			timeouts.addKey("PushWait", "60000", fConfigObject.sInt, 0, int.MaxValue, "Time (ms) a client waits for a queue push");
			myConfig.Add(timeouts);
		}

		public virtual string getName()
		{
			return myName;
		}

		public virtual string getHost()
		{
			return myHost;
		}

		/// <summary>
		/// The realm's address as a URL: "nsp://host:port".
		/// </summary>
		public virtual string getAddress()
		{
			return "nsp://" + myHost + ":" + myPort;
		}

		/// <summary>
		/// The id a session reads as the server's remote id: "nsp:host:port".
		/// </summary>
		public virtual string getRemoteId()
		{
			return "nsp:" + myHost + ":" + myPort;
		}

		/// <summary>
		/// The configuration groups (a copy of the list; the groups themselves are shared).
		/// </summary>
		public virtual ArrayList getConfiguration()
		{
			lock (this)
			{
				return new ArrayList(myConfig);
			}
		}

		/// <summary>
		/// The value of a configuration key, or null when the group or key does not exist.
		/// </summary>
		public virtual string getConfigValue(string group, string key)
		{
			lock (this)
			{
				foreach (fConfigObject co in myConfig)
				{
					if (co.getGroupName().Equals(group) && hasKey(co, key))
					{
						return co.getValue(key);
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Applies the valid changes of the given groups: a key of a writable group takes the new
		/// value when it suits the key's type and bounds; other changes are ignored. Returns the
		/// groups that changed, as they now are.
		/// </summary>
		public virtual ArrayList changeConfiguration(ArrayList changes)
		{
			ArrayList changed = new ArrayList();
			lock (this)
			{
				foreach (fConfigObject change in changes)
				{
					fConfigObject group = myConfig.Find(delegate (fConfigObject held) { return held.getGroupName().Equals(change.getGroupName()); });
					if (group == null || group.isReadOnly())
					{
						continue;
					}
					bool groupChanged = false;
					IEnumerator keys = change.getKeys();
					while (keys.MoveNext())
					{
						string key = (string) keys.Current;
						string value = change.getValue(key);
						if (hasKey(group, key) && !Equals(group.getValue(key), value) && isValid(group, key, value))
						{
							group.changeKeyValuePair(key, value, false);
							groupChanged = true;
						}
					}
					if (groupChanged)
					{
						changed.Add(group);
					}
				}
			}
			return changed;
		}

		private static bool hasKey(fConfigObject group, string key)
		{
			IEnumerator keys = group.getKeys();
			while (keys.MoveNext())
			{
				if (key.Equals(keys.Current))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Whether the value suits the key: a number within its bounds, true/false, or any text.
		/// </summary>
		private static bool isValid(fConfigObject group, string key, string value)
		{
			switch (group.getType(key))
			{
				case fConfigObject.sInt:
				case fConfigObject.sLong:
					long number;
					return long.TryParse(value, out number) && number >= group.getMin(key) && number <= group.getMax(key)
						&& (group.getType(key) == fConfigObject.sLong || (number >= int.MinValue && number <= int.MaxValue));
				case fConfigObject.sBoolean:
					bool flag;
					return bool.TryParse(value, out flag);
				default:
					return value != null;
			}
		}

		/// <summary>
		/// The most sessions that may be logged in at once (GlobalValues/MaxNoOfConnections; -1: no
		/// limit).
		/// </summary>
		public virtual int getMaxConnections()
		{
			return Convert.ToInt32(getConfigValue("GlobalValues", "MaxNoOfConnections"));
		}

		/// <summary>
		/// The status broadcast interval in ms (GlobalValues/StatusBroadcast).
		/// </summary>
		public virtual long getStatusInterval()
		{
			return Convert.ToInt64(getConfigValue("GlobalValues", "StatusBroadcast"));
		}

		/// <summary>
		/// Whether the subject ("user@host") holds the realm permission bit.
		/// </summary>
		public virtual bool hasRealmPermission(string subject, int bit)
		{
			lock (this)
			{
				return hasPrivilege(myRealmAcl, subject, bit);
			}
		}

		/// <summary>
		/// The realm map: this realm (mount point "/", its address and realm ACL), then the realms
		/// added to it.
		/// </summary>
		public virtual List<nSecureRealm> getRealms()
		{
			lock (this)
			{
				List<nSecureRealm> realms = new List<nSecureRealm>();
				nSecureRealm self = new nSecureRealm(myName, new string[] { getAddress() });
				self.setMountPoint("/");
				self.setACL(myRealmAcl);
				realms.Add(self);
				realms.AddRange(myOtherRealms);
				return realms;
			}
		}

		/// <summary>
		/// Adds a realm this realm knows (its name, addresses and mount point); false when it is this
		/// realm or a realm of that name is known already.
		/// </summary>
		public virtual bool addRealm(nRealm realm)
		{
			lock (this)
			{
				if (myName.Equals(realm.getName(), StringComparison.OrdinalIgnoreCase) || findRealm(realm.getName()) != null)
				{
					return false;
				}
				nSecureRealm known = new nSecureRealm(realm.getName(), realm.getProtocols());
				known.setMountPoint(realm.getMountPoint());
				myOtherRealms.Add(known);
				return true;
			}
		}

		/// <summary>
		/// Forgets a realm added to this one; false when none has that name.
		/// </summary>
		public virtual bool removeRealm(string name)
		{
			lock (this)
			{
				nSecureRealm known = findRealm(name);
				return known != null && myOtherRealms.Remove(known);
			}
		}

		private nSecureRealm findRealm(string name)
		{
			foreach (nSecureRealm known in myOtherRealms)
			{
				if (known.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
				{
					return known;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds a channel or queue under a fresh unique id (set in attributes) and returns its record;
		/// null when the name is taken or does not fit the tree: a part of it is empty, a folder of it
		/// is a store, or it is a folder of a store.
		/// </summary>
		public virtual ChannelRecord addChannel(nChannelAttributes attributes, fAclList acl, long initialEID)
		{
			lock (this)
			{
				string name = attributes.getName();
				if (myChannels.ContainsKey(name) || Array.IndexOf(name.Substring(1).Split('/'), "") >= 0)
				{
					return null;
				}
				foreach (string held in myChannels.Keys)
				{
					if (name.StartsWith(held + "/", StringComparison.Ordinal) || held.StartsWith(name + "/", StringComparison.Ordinal))
					{
						return null;
					}
				}
				attributes.setUniqueId(myNextUniqueId++);
				ChannelRecord record = new ChannelRecord(new nSecureChannel(attributes, acl), initialEID, false);
				myChannels[attributes.getName()] = record;
				return record;
			}
		}

		/// <summary>
		/// The channel or queue of that name, or null.
		/// </summary>
		public virtual ChannelRecord findChannel(string name)
		{
			lock (this)
			{
				ChannelRecord record;
				if (name != null && (myChannels.TryGetValue(name, out record) || myChannels.TryGetValue(canonicalName(name), out record)))
				{
					return record;
				}
				return null;
			}
		}

		/// <summary>
		/// The channel or queue with that unique id, or null.
		/// </summary>
		public virtual ChannelRecord findChannel(long uniqueId)
		{
			lock (this)
			{
				foreach (ChannelRecord record in myChannels.Values)
				{
					if (record.getUniqueId() == uniqueId)
					{
						return record;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Deletes a channel or queue: its subscribers are dropped, and so are the joins that lead
		/// to it. False when it was not there.
		/// </summary>
		public virtual bool removeChannel(ChannelRecord record)
		{
			List<ChannelRecord> others;
			lock (this)
			{
				if (!holds(record))
				{
					return false;
				}
				myChannels.Remove(record.getName());
				others = new List<ChannelRecord>(myChannels.Values);
			}
			record.unsubscribeAll();
			foreach (ChannelRecord other in others)
			{
				foreach (JoinRecord join in other.getJoins())
				{
					if (join.getLocal() == record)
					{
						other.removeJoin(join);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// The realm's status channel.
		/// </summary>
		public virtual ChannelRecord getStatusChannel()
		{
			return myStatusChannel;
		}

		/// <summary>
		/// Forgets a session that closed: it is no longer subscribed anywhere.
		/// </summary>
		public virtual void sessionClosed(ServerConnection con)
		{
			foreach (ChannelRecord record in getAllChannels())
			{
				record.unsubscribe(con);
			}
		}

		private List<ChannelRecord> getAllChannels()
		{
			lock (this)
			{
				return new List<ChannelRecord>(myChannels.Values);
			}
		}

		/// <summary>
		/// The channels and queues a client sees: all but the realm's own (under /RealmSpecific/).
		/// </summary>
		public virtual List<ChannelRecord> getChannels()
		{
			lock (this)
			{
				List<ChannelRecord> list = new List<ChannelRecord>();
				foreach (ChannelRecord record in myChannels.Values)
				{
					if (!record.getName().StartsWith(sRealmSpecificFolder, StringComparison.Ordinal))
					{
						list.Add(record);
					}
				}
				return list;
			}
		}

		/// <summary>
		/// The interfaces (a copy of the list).
		/// </summary>
		public virtual ArrayList getInterfaces()
		{
			lock (this)
			{
				return new ArrayList(myInterfaces);
			}
		}

		/// <summary>
		/// The plugins HTTP interfaces can host (a copy of the list of nPluginDetails).
		/// </summary>
		public virtual ArrayList getPlugins()
		{
			lock (this)
			{
				return new ArrayList(myPlugins);
			}
		}

		/// <summary>
		/// The remote interest entries (a copy).
		/// </summary>
		public virtual List<nRemoteInterestEntry> getRemoteInterest()
		{
			lock (this)
			{
				return new List<nRemoteInterestEntry>(myRemoteInterest);
			}
		}

		/// <summary>
		/// Changes the remote interest entries (by channel name): command 0 adds or updates them,
		/// 1 removes them, 3 replaces all entries with them (nRemoteInterestEvent's commands).
		/// </summary>
		public virtual void changeRemoteInterest(int command, IEnumerable<nRemoteInterestEntry> entries)
		{
			lock (this)
			{
				if (command == 3)
				{
					myRemoteInterest.Clear();
				}
				foreach (nRemoteInterestEntry entry in entries)
				{
					myRemoteInterest.RemoveAll(delegate (nRemoteInterestEntry held) { return held.getChannelName().Equals(entry.getChannelName()); });
					if (command != 1)
					{
						myRemoteInterest.Add(entry);
					}
				}
			}
		}

		/// <summary>
		/// The zone's name, or null when the realm is in no zone.
		/// </summary>
		public virtual string getZoneName()
		{
			lock (this)
			{
				return myZoneName;
			}
		}

		public virtual string getZoneId()
		{
			lock (this)
			{
				return myZoneId;
			}
		}

		/// <summary>
		/// The security groups (a copy of the list).
		/// </summary>
		public virtual List<fAclGroup> getSecurityGroups()
		{
			lock (this)
			{
				return new List<fAclGroup>(mySecurityGroups);
			}
		}

		/// <summary>
		/// The cluster's name, or null when the realm is not clustered.
		/// </summary>
		public virtual string getClusterName()
		{
			return myClusterName;
		}

		/// <summary>
		/// The realm that is master of the realm's cluster; the realm itself when it is in none.
		/// </summary>
		public virtual string getMasterRealm()
		{
			lock (this)
			{
				return myClusterMaster == null ? myName : myClusterMaster;
			}
		}

		/// <summary>
		/// Counts a session that logged in.
		/// </summary>
		public virtual void connectionOpened()
		{
			lock (this)
			{
				myTotalConnections++;
			}
		}

		/// <summary>
		/// Sessions that have logged in since the realm started.
		/// </summary>
		public virtual long getTotalConnections()
		{
			lock (this)
			{
				return myTotalConnections;
			}
		}

		/// <summary>
		/// Events published to the realm's channels and queues.
		/// </summary>
		public virtual long getPublished()
		{
			long published = 0;
			foreach (ChannelRecord record in getAllChannels())
			{
				published += record.getTotalPublished();
			}
			return published;
		}

		/// <summary>
		/// Events sent to the subscribers of the realm's channels and queues.
		/// </summary>
		public virtual long getConsumed()
		{
			long consumed = 0;
			foreach (ChannelRecord record in getAllChannels())
			{
				consumed += record.getTotalConsumed();
			}
			return consumed;
		}

		/// <summary>
		/// The realms the realm map lists: this one and those added to it.
		/// </summary>
		public virtual int getRealmCount()
		{
			lock (this)
			{
				return 1 + myOtherRealms.Count;
			}
		}

		/// <summary>
		/// The unique id of the default data group, which holds every data stream.
		/// </summary>
		public virtual long getDefaultGroupId()
		{
			return myDefaultGroupId;
		}

		/// <summary>
		/// Counts one data-stream event sent to the given number of sessions.
		/// </summary>
		public virtual void countDataStream(int sessions)
		{
			lock (this)
			{
				myStreamPublished++;
				myStreamConsumed += sessions;
			}
		}

		/// <summary>
		/// The data groups' counters as "DataGroupStatus" records: the default group, whose last event
		/// id and fanout latency (ms; the record carries tenths of a ms) the data stream's sender gives,
		/// and the data streams that have joined it.
		/// </summary>
		public virtual List<nDataGroupStatus> getDataGroupStatus(long lastEID, long fanoutLatency)
		{
			lock (this)
			{
				List<nDataGroupStatus> list = new List<nDataGroupStatus>();
				list.Add(new nDataGroupStatus(myDefaultGroupId, lastEID, fanoutLatency * 10, myStreamPublished, myStreamConsumed, myStreamsJoined));
				return list;
			}
		}
	}
}
