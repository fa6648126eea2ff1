// A stand-in for the realm server: its log and its audit trail, kept in memory, and the ACL snapshots an audit record compares.
using System;
using System.Collections.Generic;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.nAdmin.events;

namespace stubs.RealmServer
{
	/// <summary>
	/// The realm's log (the lines of its current log file, the last sLogCapacity of them) and its
	/// audit trail (the records of its current audit file, as nAuditEvent). Each is a generation that
	/// rolling ends: a new log or audit "file" is a new generation, named realm.log.n or realm.audit.n.
	/// Both outlive a restart of the server, as files would.
	/// </summary>
	public partial class RealmState
	{
		/// <summary>How many lines of the current log the realm keeps (older ones are dropped).</summary>
		public const int sLogCapacity = 10000;

		private RolledFile<string> myLog;
		private RolledFile<nAuditEvent> myAudit;

		/// <summary>
		/// The realm's log: its lines, time first.
		/// </summary>
		public virtual RolledFile<string> getLog()
		{
			lock (this)
			{
				return myLog ?? (myLog = new RolledFile<string>(myName + ".log.", sLogCapacity));
			}
		}

		/// <summary>
		/// The realm's audit trail: its records (all of the current audit file).
		/// </summary>
		public virtual RolledFile<nAuditEvent> getAudit()
		{
			lock (this)
			{
				return myAudit ?? (myAudit = new RolledFile<nAuditEvent>(myName + ".audit.", int.MaxValue));
			}
		}

		/// <summary>
		/// Every ACL as it is now: the realm's and each channel's and queue's.
		/// </summary>
		public virtual AclSnapshot snapshotAcls()
		{
			lock (this)
			{
				AclSnapshot snapshot = new AclSnapshot(permissions(myRealmAcl));
				foreach (ChannelRecord record in myChannels.Values)
				{
					snapshot.myStores[record] = permissions(getAcl(record));
				}
				return snapshot;
			}
		}

		private static Dictionary<string, long> permissions(fAclList acl)
		{
			Dictionary<string, long> held = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
			IEnumerator<fAclEntry> entries = acl.getIterator();
			while (entries.MoveNext())
			{
				held[entries.Current.getSubject().getName()] = entries.Current.getPriv();
			}
			return held;
		}

		/// <summary>
		/// A file the realm writes, in memory: the entries of its current generation (the last
		/// capacity of them), named by a prefix and the generation's number. Rolling starts the next
		/// generation, empty. Members lock the file.
		/// </summary>
		public sealed class RolledFile<T>
		{
			private readonly string myPrefix;
			private readonly int myCapacity;
			private readonly LinkedList<T> myEntries = new LinkedList<T>();
			private int myGeneration = 1;
			private long myWritten;

			internal RolledFile(string prefix, int capacity)
			{
				myPrefix = prefix;
				myCapacity = capacity;
			}

			/// <summary>
			/// Adds an entry to the current generation; returns how many entries the file has had
			/// (this one's number, from 1).
			/// </summary>
			public long add(T entry)
			{
				lock (this)
				{
					myEntries.AddLast(entry);
					if (myEntries.Count > myCapacity)
					{
						myEntries.RemoveFirst();
					}
					return ++myWritten;
				}
			}

			/// <summary>
			/// The entries of the current generation, oldest first (a copy).
			/// </summary>
			public List<T> getEntries()
			{
				lock (this)
				{
					return new List<T>(myEntries);
				}
			}

			public string getName()
			{
				lock (this)
				{
					return myPrefix + myGeneration;
				}
			}

			/// <summary>
			/// Ends the current generation and starts the next, empty; returns the new one's name.
			/// </summary>
			public string roll()
			{
				lock (this)
				{
					myGeneration++;
					myEntries.Clear();
					return getName();
				}
			}
		}

		/// <summary>
		/// The permissions each subject held in the realm ACL and in each store's ACL at one time
		/// (subjects without regard to case).
		/// </summary>
		public sealed class AclSnapshot
		{
			internal readonly Dictionary<string, long> myRealm;
			internal readonly Dictionary<ChannelRecord, Dictionary<string, long>> myStores = new Dictionary<ChannelRecord, Dictionary<string, long>>();

			internal AclSnapshot(Dictionary<string, long> realm)
			{
				myRealm = realm;
			}
		}
	}
}
