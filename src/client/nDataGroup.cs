using System;
using System.Collections;
using System.Collections.Generic;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// A data group of the server, as the session last heard of it: its id and name, the data streams
	/// in it, the groups in it and the groups it is in. The session keeps one instance per group and
	/// updates it as the server reports changes.
	/// </summary>
	public class nDataGroup
	{
		private readonly long myId;
		private bool myReadOnly;
		private readonly List<nDataStream> myStreams = new List<nDataStream>();
		private readonly List<nDataGroup> myGroups = new List<nDataGroup>();
		private readonly List<nDataGroup> myContainers = new List<nDataGroup>();

		public nDataGroup(long id, string name, bool readOnly)
		{
			myId = id;
			Name = name;
			myReadOnly = readOnly;
		}

		public virtual long getID()
		{
			return myId;
		}

		public string Name { get; set; }

		/// <summary>
		/// True for a group the server maintains itself (such as the default group), which clients
		/// cannot change.
		/// </summary>
		public virtual bool isReadOnly()
		{
			return myReadOnly;
		}

		/// <summary>
		/// True when the group is inside another group.
		/// </summary>
		public virtual bool isNested()
		{
			lock (this)
			{
				return myContainers.Count > 0;
			}
		}

		/// <summary>
		/// The number of data streams directly in the group.
		/// </summary>
		public virtual long size()
		{
			lock (this)
			{
				return myStreams.Count;
			}
		}

		/// <summary>
		/// A copy of the data streams directly in the group.
		/// </summary>
		public virtual IEnumerable<nDataStream> getStreams()
		{
			lock (this)
			{
				return new List<nDataStream>(myStreams);
			}
		}

		/// <summary>
		/// A copy of the groups directly in this group (nDataGroup elements).
		/// </summary>
		public virtual IEnumerable getGroups()
		{
			lock (this)
			{
				return new List<nDataGroup>(myGroups);
			}
		}

		/// <summary>
		/// The groups this group is directly in.
		/// </summary>
		public virtual nDataGroup[] getGroupsContaining()
		{
			lock (this)
			{
				return myContainers.ToArray();
			}
		}

		/// <summary>
		/// Adds a stream (once); returns the number of streams after.
		/// </summary>
		internal int addStream(nDataStream stream)
		{
			lock (this)
			{
				if (!myStreams.Contains(stream))
				{
					myStreams.Add(stream);
				}
				return myStreams.Count;
			}
		}

		/// <summary>
		/// Removes the stream of that name; returns the stream removed (null if not in the group).
		/// </summary>
		internal nDataStream removeStream(string name)
		{
			lock (this)
			{
				for (int i = 0; i < myStreams.Count; i++)
				{
					if (string.Equals(myStreams[i].Name, name))
					{
						nDataStream stream = myStreams[i];
						myStreams.RemoveAt(i);
						return stream;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Puts group inside this group (once) and records this group as its container; returns the
		/// number of groups in this group after.
		/// </summary>
		internal int addGroup(nDataGroup group)
		{
			lock (this)
			{
				if (!myGroups.Contains(group))
				{
					myGroups.Add(group);
				}
			}
			lock (group)
			{
				if (!group.myContainers.Contains(this))
				{
					group.myContainers.Add(this);
				}
			}
			lock (this)
			{
				return myGroups.Count;
			}
		}

		/// <summary>
		/// Takes group out of this group; returns the number of groups in this group after.
		/// </summary>
		internal int removeGroup(nDataGroup group)
		{
			lock (group)
			{
				group.myContainers.Remove(this);
			}
			lock (this)
			{
				myGroups.Remove(group);
				return myGroups.Count;
			}
		}
	}
}
