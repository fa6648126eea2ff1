using System;
using System.Collections.Generic;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// The server's data groups. As a request (LIST) it asks for all of them; the reply is the same
	/// event with one record per group and the default group's id. The server also pushes it (request
	/// id 0, not wrapped) to tell a session that asked for the groups of each change: a group created
	/// or deleted, a group added to or removed from another, a stream added to or deleted from a group.
	/// </summary>
	public class nDataGroupEvent : nSynchronous
	{
		public const int LIST = 0;
		/// <summary>A group was created: one record.</summary>
		public const int CREATED = 1;
		/// <summary>A group was deleted: group id.</summary>
		public const int DELETED = 2;
		/// <summary>Group other id was added to group id.</summary>
		public const int GROUP_ADDED = 3;
		/// <summary>Group other id was removed from group id.</summary>
		public const int GROUP_REMOVED = 4;
		/// <summary>Stream name was added to group id.</summary>
		public const int STREAM_ADDED = 5;
		/// <summary>Stream name was deleted from group id (server removed: the stream went away).</summary>
		public const int STREAM_DELETED = 6;

		/// <summary>
		/// One data group: id, name, read-only flag, the names of its streams and the ids of the groups
		/// directly in it.
		/// </summary>
		public class GroupRecord
		{
			public long myId;
			public string myName;
			public bool myReadOnly;
			public List<string> myStreams = new List<string>();
			public List<long> myGroups = new List<long>();

			public GroupRecord()
			{
			}

			public GroupRecord(long id, string name, bool readOnly)
			{
				myId = id;
				myName = name;
				myReadOnly = readOnly;
			}

			internal void write(fEventOutputStream eos)
			{
				eos.writeLong(myId);
				eos.writeString(myName);
				eos.writeBoolean(myReadOnly);
				eos.writeInt(myStreams.Count);
				foreach (string stream in myStreams)
				{
					eos.writeString(stream);
				}
				eos.writeInt(myGroups.Count);
				foreach (long group in myGroups)
				{
					eos.writeLong(group);
				}
			}

			internal void read(fEventInputStream eis)
			{
				myId = eis.readLong();
				myName = eis.readString();
				myReadOnly = eis.readBoolean();
				int streams = eis.readInt();
				myStreams = new List<string>(Math.Max(streams, 0));
				for (int i = 0; i < streams; i++)
				{
					myStreams.Add(eis.readString());
				}
				int groups = eis.readInt();
				myGroups = new List<long>(Math.Max(groups, 0));
				for (int i = 0; i < groups; i++)
				{
					myGroups.Add(eis.readLong());
				}
			}
		}

		private int myCommand;
		private List<GroupRecord> myRecords = new List<GroupRecord>();
		private long myDefaultGroupId;
		private long myGroupId;
		private long myOtherGroupId;
		private string myStreamName;
		private bool myServerRemoved;

		public nDataGroupEvent() : base(nId.DATA_GROUP_ID)
		{
		}

		public nDataGroupEvent(int command) : base(nId.DATA_GROUP_ID)
		{
			myCommand = command;
		}

		/// <summary>
		/// A change notice about group id (see the command constants for what the other fields mean).
		/// </summary>
		public nDataGroupEvent(int command, long groupId, long otherGroupId, string streamName, bool serverRemoved) : base(nId.DATA_GROUP_ID)
		{
			myCommand = command;
			myGroupId = groupId;
			myOtherGroupId = otherGroupId;
			myStreamName = streamName;
			myServerRemoved = serverRemoved;
		}

		public virtual int getCommand()
		{
			return myCommand;
		}

		public virtual List<GroupRecord> getRecords()
		{
			return myRecords;
		}

		public virtual void setRecords(List<GroupRecord> records)
		{
			myRecords = records;
		}

		public virtual long getDefaultGroupId()
		{
			return myDefaultGroupId;
		}

		public virtual void setDefaultGroupId(long id)
		{
			myDefaultGroupId = id;
		}

		public virtual long getGroupId()
		{
			return myGroupId;
		}

		public virtual long getOtherGroupId()
		{
			return myOtherGroupId;
		}

		public virtual string getStreamName()
		{
			return myStreamName;
		}

		public virtual bool isServerRemoved()
		{
			return myServerRemoved;
		}

		/// <summary>
		/// Order: command, int count and the group records, default group id, group id, other group
		/// id, stream name, server-removed flag.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myCommand = eis.readInt();
			int count = eis.readInt();
			myRecords = new List<GroupRecord>(Math.Max(count, 0));
			for (int i = 0; i < count; i++)
			{
				GroupRecord record = new GroupRecord();
				record.read(eis);
				myRecords.Add(record);
			}
			myDefaultGroupId = eis.readLong();
			myGroupId = eis.readLong();
			myOtherGroupId = eis.readLong();
			myStreamName = eis.readString();
			myServerRemoved = eis.readBoolean();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeInt(myCommand);
			eos.writeInt(myRecords == null ? 0 : myRecords.Count);
			if (myRecords != null)
			{
				foreach (GroupRecord record in myRecords)
				{
					record.write(eos);
				}
			}
			eos.writeLong(myDefaultGroupId);
			eos.writeLong(myGroupId);
			eos.writeLong(myOtherGroupId);
			eos.writeString(myStreamName);
			eos.writeBoolean(myServerRemoved);
		}
	}
}
