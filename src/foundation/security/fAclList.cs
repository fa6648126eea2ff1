using System;
using System.Collections.Generic;
using com.lanritro.foundation.io;

namespace com.lanritro.foundation.security
{
	/// <summary>
	/// An access control list: entries in the order added, at most one per subject (subjects are
	/// keyed by fSubject.getKey(), so case is ignored). A subject's privileges are the union of every
	/// entry that applies to it: its own, wildcard entries ("*@host", "user@*", "*@*") and the groups
	/// it belongs to.
	/// Wire form: int count, then each entry's writeExternal.
	/// </summary>
	public class fAclList
	{
		/// <summary>
		/// Message of the exception add throws for a subject already in the list.
		/// </summary>
		public const string sDuplicateMessage = "Duplicates not allowed";

		private readonly List<fAclEntry> myEntries = new List<fAclEntry>();

		/// <summary>
		/// Adds an entry; throws if the list already holds one for the same subject.
		/// </summary>
		public virtual void add(fAclEntry fe)
		{
			if (fe == null || fe.getSubject() == null)
			{
				throw new ArgumentNullException("fe");
			}
			lock (myEntries)
			{
				if (indexOf(fe.getSubject().getKey()) >= 0)
				{
					throw new Exception(sDuplicateMessage);
				}
				myEntries.Add(fe);
			}
		}

		public virtual void add(fSubject subject, long priv)
		{
			add(new fAclEntry(subject, priv));
		}

		/// <summary>
		/// The entry for exactly this subject name (case ignored), or null.
		/// </summary>
		public virtual fAclEntry find(string subjectName)
		{
			if (subjectName == null)
			{
				return null;
			}
			lock (myEntries)
			{
				int index = indexOf(subjectName.ToLowerInvariant());
				return index < 0 ? null : myEntries[index];
			}
		}

		/// <summary>
		/// Removes the entry for this subject name (case ignored); returns it, or null if none.
		/// </summary>
		public virtual fAclEntry remove(string subjectName)
		{
			if (subjectName == null)
			{
				return null;
			}
			lock (myEntries)
			{
				int index = indexOf(subjectName.ToLowerInvariant());
				if (index < 0)
				{
					return null;
				}
				fAclEntry removed = myEntries[index];
				myEntries.RemoveAt(index);
				return removed;
			}
		}

		public virtual void clear()
		{
			lock (myEntries)
			{
				myEntries.Clear();
			}
		}

		/// <summary>
		/// Iterates over a copy of the entries, so the list may change meanwhile.
		/// </summary>
		public virtual IEnumerator<fAclEntry> getIterator()
		{
			return ((IEnumerable<fAclEntry>)snapshot()).GetEnumerator();
		}

		public virtual void writeExternal(fEventOutputStream oos)
		{
			fAclEntry[] entries = snapshot();
			oos.writeInt(entries.Length);
			foreach (fAclEntry e in entries)
			{
				e.writeExternal(oos);
			}
		}

		/// <summary>
		/// Replaces the entries with those read.
		/// </summary>
		public virtual void readExternal(fEventInputStream ois)
		{
			int count = ois.readInt();
			List<fAclEntry> read = new List<fAclEntry>(Math.Max(count, 0));
			for (int i = 0; i < count; i++)
			{
				fAclEntry e = new fAclEntry();
				e.readExternal(ois);
				read.Add(e);
			}
			lock (myEntries)
			{
				myEntries.Clear();
				myEntries.AddRange(read);
			}
		}

		private fAclEntry[] snapshot()
		{
			lock (myEntries)
			{
				return myEntries.ToArray();
			}
		}

		private int indexOf(string key)
		{
			for (int i = 0; i < myEntries.Count; i++)
			{
				if (myEntries[i].getSubject().getKey() == key)
				{
					return i;
				}
			}
			return -1;
		}
	}
}
