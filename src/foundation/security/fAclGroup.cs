using System;
using System.Collections.Generic;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.client;

namespace com.lanritro.foundation.security
{
	/// <summary>
	/// A named group of subjects (users or other groups), usable wherever a subject is. Members are
	/// looked up by name without regard to case, through nested groups as well. Observers added with
	/// addObserver receive an fDeregisterGroupUpdate when the group is deregistered.
	/// Wire form: the fSubject form, then int member count and each member's writeExternal.
	/// </summary>
	public class fAclGroup : fSubject
	{
		private readonly List<fSubject> myMembers = new List<fSubject>();
		private readonly Observable myObservers = new Observable();

		public fAclGroup()
		{
		}

		public fAclGroup(string name)
		{
			Name = name;
		}

		public override bool isGroup()
		{
			return true;
		}

		/// <summary>
		/// Adds a member; a member of the same name already present is replaced.
		/// </summary>
		public virtual void add(fSubject toAdd)
		{
			if (toAdd == null)
			{
				throw new ArgumentNullException("toAdd");
			}
			lock (myMembers)
			{
				int index = indexOf(toAdd.getName());
				if (index >= 0)
				{
					myMembers[index] = toAdd;
				}
				else
				{
					myMembers.Add(toAdd);
				}
			}
		}

		/// <summary>
		/// Removes the direct member of the given name, if present.
		/// </summary>
		public virtual void remove(string member)
		{
			lock (myMembers)
			{
				int index = indexOf(member);
				if (index >= 0)
				{
					myMembers.RemoveAt(index);
				}
			}
		}

		/// <summary>
		/// True if the named subject is a member of this group or of a group nested in it.
		/// </summary>
		public virtual bool contains(string member)
		{
			return find(member, new HashSet<fAclGroup>()) != null;
		}

		/// <summary>
		/// The member (direct or nested) with the same name as the given subject, or null.
		/// </summary>
		public virtual fSubject lookup(fSubject member)
		{
			return member == null ? null : find(member.getName(), new HashSet<fAclGroup>());
		}

		/// <summary>
		/// A copy of the direct members.
		/// </summary>
		public virtual List<fSubject> getMembers()
		{
			lock (myMembers)
			{
				return new List<fSubject>(myMembers);
			}
		}

		public virtual void addObserver(IObserver o)
		{
			myObservers.addObserver(o);
		}

		/// <summary>
		/// Tells every observer that the group is gone: update(..., fDeregisterGroupUpdate).
		/// </summary>
		public virtual void deregister()
		{
			myObservers.setChanged();
			myObservers.notifyObservers(new fDeregisterGroupUpdate(this));
		}

		protected internal override void writeFields(fEventOutputStream oos)
		{
			base.writeFields(oos);
			List<fSubject> members = getMembers();
			oos.writeInt(members.Count);
			foreach (fSubject m in members)
			{
				m.writeExternal(oos);
			}
		}

		protected internal override void readFields(fEventInputStream ois)
		{
			base.readFields(ois);
			int count = ois.readInt();
			List<fSubject> members = new List<fSubject>(Math.Max(count, 0));
			for (int i = 0; i < count; i++)
			{
				members.Add(parseFromExternal(ois));
			}
			lock (myMembers)
			{
				myMembers.Clear();
				myMembers.AddRange(members);
			}
		}

		private int indexOf(string name)
		{
			for (int i = 0; i < myMembers.Count; i++)
			{
				if (string.Equals(myMembers[i].getName(), name, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		private fSubject find(string name, HashSet<fAclGroup> visited)
		{
			if (!visited.Add(this))
			{
				return null;
			}
			foreach (fSubject m in getMembers())
			{
				if (string.Equals(m.getName(), name, StringComparison.OrdinalIgnoreCase))
				{
					return m;
				}
				fAclGroup g = m as fAclGroup;
				if (g != null)
				{
					fSubject found = g.find(name, visited);
					if (found != null)
					{
						return found;
					}
				}
			}
			return null;
		}
	}
}
