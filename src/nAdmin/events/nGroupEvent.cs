/*
 * Encodes group administration requests and replies as one synchronous event with id 64, whose int
 * type decides which payload travels: ACL groups, group names, or group names with members.
 * writeExternal and readExternal must walk the same switch in the same order, because each block
 * starts with a boolean saying whether its data follows and nothing else marks where a block ends.
 * Groups travel in their fSubject form. Members being added travel as subjects, while members
 * being removed travel only as names.
 */
using System;
using com.lanritro.foundation.io;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.nbase.events;

namespace com.lanritro.nirvana.nAdmin.events
{
	public class nGroupEvent : nSynchronous
	{
		public override nEvent createInstance()
		{

			return new nGroupEvent();
		}

		/// <summary>
		/// Type codes 1 to 6 select the payload layout; any other value writes and reads nothing
		/// after the type itself.
		/// </summary>
		public const int GROUPS_STATUS = 6;
		public const int REMOVE_GROUP_MEMBER = 5;
		public const int ADD_GROUP_MEMBER = 4;
		public const int GET_GROUPS = 3;
		public const int REMOVE_GROUP = 2;
		public const int ADD_GROUP = 1;

		public nGroupEvent() : base(64)
		{
		}


		public nGroupEvent(int type) : base(64)
		{
			this.type = type;
		}

		/// <summary>
		/// Starts at 0, which matches no case, so an event built with the no-argument constructor
		/// and never given a type carries no payload.
		/// </summary>
		private int type = 0;
		virtual public int getType()
		{
			return type;
		}
		virtual public void setType(int type)
		{
			this.type = type;
		}		
		
		private System.Collections.Generic.List<fAclGroup> myGroups = new System.Collections.Generic.List<fAclGroup>();

		virtual public System.Collections.Generic.List<fAclGroup> getGroups()
		{
			return myGroups;
		}
		virtual public void setGroups(System.Collections.Generic.List<fAclGroup> myGroups)
		{
			this.myGroups = myGroups;
		}
		virtual public void addGroup(fAclGroup grp)
		{
			myGroups.Add(grp);
		}

		private System.Collections.Generic.List<fSubject> myMembers = new System.Collections.Generic.List<fSubject>();
		virtual public System.Collections.Generic.List<fSubject> getMembers()
		{
			return myMembers;
		}
		virtual public void setMembers(System.Collections.Generic.List<fSubject> mem)
		{
			myMembers = mem;
		}

		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);

			// The type has to be read before the switch because it decides how the rest of the
			// stream is parsed.
			type = ois.readInt();

			switch (type)
			{
			case ADD_GROUP:
			// ADD_GROUP and GROUPS_STATUS share one layout: a flag, then a count and that many
			// groups.
			case GROUPS_STATUS:
				if (ois.readBoolean())
				{
					int myGroupCount = ois.readInt();

					for (int lp = 0; lp < myGroupCount; lp++)
					{
						fAclGroup aGrp = new fAclGroup();
						((fSubject)aGrp).readExternal(ois);
						myGroups.Add(aGrp);
					}
				}
				break;
			case REMOVE_GROUP:
				if (ois.readBoolean())
				{
					int myCount = ois.readInt();
					groupNames = new string[myCount];
					for (int lp = 0; lp < myCount; lp++)
					{
						groupNames[lp] = ois.readString();
					}
				}
				break;
			// GET_GROUPS uses the same layout as ADD_GROUP.
			case GET_GROUPS:
				if (ois.readBoolean())
				{
					int myGroupCount = ois.readInt();

					for (int lp = 0; lp < myGroupCount; lp++)
					{
						fAclGroup aGrp = new fAclGroup();
						((fSubject)aGrp).readExternal(ois);
						myGroups.Add(aGrp);
					}
				}
				break;
			case ADD_GROUP_MEMBER:
				if (ois.readBoolean())
				{
					int myCount = ois.readInt();
					groupNames = new string[myCount];
					for (int lp = 0; lp < myCount; lp++)
					{
						groupNames[lp] = ois.readString();
					}

					// The member block is present only when group names were sent, matching the
					// nesting in writeExternal.
					if (ois.readBoolean())
					{
						myCount = ois.readInt();

						for (int lp = 0; lp < myCount; lp++)
						{

							// Each member is rebuilt through fSubject.parseFromExternal instead of
							// by constructing a known subclass, as the group loops do.
							fSubject aSubject = fSubject.parseFromExternal(ois);
							myMembers.Add(aSubject);
						}
					}
				}
				break;
			case REMOVE_GROUP_MEMBER:
				if (ois.readBoolean())
				{
					int myCount = ois.readInt();
					groupNames = new string[myCount];
					for (int lp = 0; lp < myCount; lp++)
					{
						groupNames[lp] = ois.readString();
					}

					if (ois.readBoolean())
					{
						myCount = ois.readInt();
						memberNames = new string[myCount];

						for (int lp = 0; lp < myCount; lp++)
						{

							memberNames[lp] = ois.readString();
						}
					}
				}
				break;

			}
		}
		
		public override void writeExternal(fEventOutputStream oos)
		{
			base.writeExternal(oos);
			oos.writeInt(type);

			switch (type)
			{
			case ADD_GROUP:
			case GROUPS_STATUS:
				// An empty group list is sent as a single false flag, so the reader leaves its
				// list empty rather than reading a count of zero.
				if ((myGroups.Count > 0))
				{
					oos.writeBoolean(true);
					oos.writeInt(myGroups.Count);
					for (int lp = 0; lp < myGroups.Count; lp++)
					{
						fAclGroup aGrp = myGroups[lp];
						((fSubject)aGrp).writeExternal(oos);
					}
				}
				else
				{
					oos.writeBoolean(false);
				}
				break;
			case REMOVE_GROUP:
				// A null array and an empty array are both written as false, and after reading,
				// groupNames stays null in either case.
				if ((groupNames != null) && (groupNames.Length > 0))
				{
					oos.writeBoolean(true);
					oos.writeInt(groupNames.Length);
					for (int lp = 0; lp < groupNames.Length; lp++)
					{
						oos.writeString(groupNames[lp]);
					}
				}
				else
				{
					oos.writeBoolean(false);
				}
				break;
			case GET_GROUPS:
				if ((myGroups.Count > 0))
				{
					oos.writeBoolean(true);
					oos.writeInt(myGroups.Count);
					for (int lp = 0; lp < myGroups.Count; lp++)
					{
						fAclGroup aGrp = myGroups[lp];
						((fSubject)aGrp).writeExternal(oos);
					}
				}
				else
				{
					oos.writeBoolean(false);
				}
				break;
			case ADD_GROUP_MEMBER:
				if ((groupNames != null) && (groupNames.Length > 0))
				{
					oos.writeBoolean(true);
					oos.writeInt(groupNames.Length);
					for (int lp = 0; lp < groupNames.Length; lp++)
					{
						oos.writeString(groupNames[lp]);
					}

					// Written only inside the group-name branch, so without group names any
					// members are dropped.
					if ((myMembers.Count > 0))
					{
						oos.writeBoolean(true);
						oos.writeInt(myMembers.Count);
						for (int lp = 0; lp < myMembers.Count; lp++)
						{
							fSubject mem = myMembers[lp];
							mem.writeExternal(oos);
						}
					}
					else
					{
						oos.writeBoolean(false);
					}
				}
				else
				{
					oos.writeBoolean(false);
				}
				break;
			case REMOVE_GROUP_MEMBER:
				if ((groupNames != null) && (groupNames.Length > 0))
				{
					oos.writeBoolean(true);
					oos.writeInt(groupNames.Length);
					for (int lp = 0; lp < groupNames.Length; lp++)
					{
						oos.writeString(groupNames[lp]);

					}

					// Member names follow the same null-or-empty rule as group names.
					if ((memberNames != null) && (memberNames.Length > 0))
					{
						oos.writeBoolean(true);
						oos.writeInt(memberNames.Length);
						for (int lp = 0; lp < memberNames.Length; lp++)
						{
							oos.writeString(memberNames[lp]);
						}
					}
					else
					{
						oos.writeBoolean(false);
					}
				}
				else
				{
					oos.writeBoolean(false);
				}
				break;

			}
		}

		/// <summary>
		/// Used by REMOVE_GROUP, ADD_GROUP_MEMBER and REMOVE_GROUP_MEMBER; it stays null until it
		/// is set or read.
		/// </summary>
		private string[] groupNames;
		virtual public string[] getGroupNames()
		{
			return groupNames;
		}
		virtual public void setGroupNames(string[] groupNames)
		{
			this.groupNames = groupNames;
		}


		/// <summary>
		/// Only REMOVE_GROUP_MEMBER sends these names.
		/// </summary>
		private string[] memberNames;
		virtual public void setMemberNames(string[] members)
		{
			memberNames = members;
		}
		virtual public string[] getMemberNames()
		{
			return memberNames;
		}

	}
}
