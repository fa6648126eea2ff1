// A stand-in for the realm server: its data groups and the data streams in them.
using System;
using System.Collections.Generic;
using com.lanritro.nirvana.nbase.events;

namespace stubs.RealmServer
{
	/// <summary>
	/// The realm's data groups (by unique id): the default group, read only, that every data stream
	/// is in. A data stream is a session that logged in with a data-stream listener; it is named
	/// after its connection id.
	/// </summary>
	public partial class RealmState
	{
		private Dictionary<long, nDataGroupEvent.GroupRecord> myDataGroups;
		private long myStreamsJoined;

		/// <summary>
		/// The name of the data stream of the session with that connection id: the id with ':' for
		/// '/' (the admin tree keeps a stream as a node named after it, and node paths use '/').
		/// </summary>
		public static string dataStreamName(string connectionId)
		{
			return connectionId.Replace('/', ':');
		}

		/// <summary>
		/// The groups, made with the default group on first use (call with the state locked).
		/// </summary>
		private Dictionary<long, nDataGroupEvent.GroupRecord> dataGroups()
		{
			if (myDataGroups == null)
			{
				myDataGroups = new Dictionary<long, nDataGroupEvent.GroupRecord>();
				myDataGroups[myDefaultGroupId] = new nDataGroupEvent.GroupRecord(myDefaultGroupId, sDefaultGroupName, true);
			}
			return myDataGroups;
		}

		/// <summary>
		/// A copy of every group's record (id, name, read-only flag, streams, groups in it).
		/// </summary>
		public virtual List<nDataGroupEvent.GroupRecord> getDataGroups()
		{
			lock (this)
			{
				List<nDataGroupEvent.GroupRecord> records = new List<nDataGroupEvent.GroupRecord>();
				foreach (nDataGroupEvent.GroupRecord group in dataGroups().Values)
				{
					nDataGroupEvent.GroupRecord copy = new nDataGroupEvent.GroupRecord(group.myId, group.myName, group.myReadOnly);
					copy.myStreams.AddRange(group.myStreams);
					copy.myGroups.AddRange(group.myGroups);
					records.Add(copy);
				}
				return records;
			}
		}

		/// <summary>
		/// Puts the data stream of the session with that connection id in the default group; returns
		/// its name, or null when it is there already.
		/// </summary>
		public virtual string addDataStream(string connectionId)
		{
			string name = dataStreamName(connectionId);
			lock (this)
			{
				nDataGroupEvent.GroupRecord group = dataGroups()[myDefaultGroupId];
				if (group.myStreams.Contains(name))
				{
					return null;
				}
				group.myStreams.Add(name);
				myStreamsJoined++;
				return name;
			}
		}

		/// <summary>
		/// Takes the data stream of the session with that connection id out of every group; returns
		/// the ids of the groups it was in (empty when it was no data stream).
		/// </summary>
		public virtual List<long> removeDataStream(string connectionId)
		{
			string name = dataStreamName(connectionId);
			List<long> left = new List<long>();
			lock (this)
			{
				foreach (nDataGroupEvent.GroupRecord group in dataGroups().Values)
				{
					if (group.myStreams.Remove(name))
					{
						left.Add(group.myId);
					}
				}
			}
			return left;
		}

		/// <summary>
		/// Whether the session with that connection id is a data stream (it is in the default group).
		/// </summary>
		public virtual bool isDataStream(string connectionId)
		{
			lock (this)
			{
				return dataGroups()[myDefaultGroupId].myStreams.Contains(dataStreamName(connectionId));
			}
		}
	}
}
