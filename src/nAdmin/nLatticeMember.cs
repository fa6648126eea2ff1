/*
 * Represents one cluster member as the lattice sees it: the wrapped nClusterMember, the master it
 * reports, its engine state, online and local flags, and a sorted list of nLatticeEntry keyed by
 * realm name. For the local member the state is read live from the nClusterEngineStateMonitor. For
 * other members it is the last value stored by readExternal, update or setOffline. update merges a
 * newer copy field by field and returns whether anything changed. The class is also its own
 * fallback nClusterIdFactory and returns 0 when no factory is supplied.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using com.lanritro.foundation.collections;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nAdmin
{
	public class nLatticeMember : fExternalable, nClusterIdFactory
	{
		private nClusterMember myMember;
		/// <summary>
		/// Keyed by each entry's Name exactly as given, and find looks entries up with the same
		/// key.
		/// </summary>
		private readonly fSortedList<string, object> myEntries = new fSortedList<string, object>();

		private string myMaster;
		private int myState;
		private static int sOffLineState = 3;
		private bool _isOnline;
		private bool _isLocal;
		private nClusterEngineStateMonitor myEngine;
		private nClusterIdFactory myFactory = null;
		private long myLastClusterRequestId;

		public nLatticeMember()
		{
		}

		/// <summary>
		/// A member is local, and starts online, when its name matches localName ignoring case. A
		/// null factory makes this instance the factory, so a local member then serializes 0 as its
		/// request id. engine must be non-null for a local member, because getState calls it.
		/// </summary>
		public nLatticeMember(string localName, nClusterMember member, nClusterEngineStateMonitor engine, nClusterIdFactory fac)
		{
			myMember = member;
			if (myMember.Name.ToLower().Equals(localName.ToLower()))
			{
				_isOnline = true;
				_isLocal = true;
			}
			myFactory = fac;
			if (myFactory == null)
			{
				myFactory = this;
				if (_isLocal)
				{
					Console.WriteLine("This is a potential issue, since if we are local we should have the server state manager object here");
				}
			}

			myEngine = engine;
		}

		/// <summary>
		/// Copies only the cluster member, the master and the entries. State, flags, engine and
		/// factory keep their defaults, so the copy is never local. An entry whose Add throws is
		/// skipped.
		/// </summary>
		public nLatticeMember(nLatticeMember rhs)
		{
			myMember = rhs.myMember;
			myMaster = rhs.myMaster;
			for (int i = 0; i < rhs.myEntries.Count; i++)
			{
				try
				{
					myEntries.Add(rhs.myEntries.ElementAt(i).Key, rhs.myEntries.ElementAt(i).Value);
				}
				catch (Exception)
				{
				}
			}
		}

		public virtual bool isLocal()
		{
			return _isLocal;
		}

		public virtual long getLastClusterRequestId()
		{
			return myLastClusterRequestId;
		}

		public virtual void setLastClusterRequestId(long i)
		{
			myLastClusterRequestId = i;
		}

		public virtual int getState()
		{
			if (_isLocal)
				return myEngine.getState();

			return myState;
		}

		public virtual void setMaster(string master)
		{
			myMaster = master;
		}

		public virtual string getMaster()
		{
			return myMaster;
		}

		public virtual string Name => myMember.Name;

		public virtual bool canBeMaster()
		{
			return myMember.canBeMaster();
		}

		public virtual bool isPrimeSite()
		{
			return myMember.isPrimeSite();
		}

		public virtual string getSiteName()
		{
			return myMember.getSiteName();
		}

		public virtual fSortedList<string, object> getEntries()
		{
			return myEntries;
		}

		public virtual nLatticeEntry find(string realm)
		{
			return (nLatticeEntry)myEntries.ElementAt(myEntries.IndexOfKey(realm)).Value;
		}

		/// <summary>
		/// Marks the entry online before inserting it when its name matches this member's name,
		/// ignoring case. Exceptions from the insert are logged and not rethrown.
		/// </summary>
		public virtual void add(nLatticeEntry entry)
		{
			try
			{
				if (entry.Name.ToLower().Equals(myMember.Name.ToLower()))
				{
					entry.setOnline();
				}
				myEntries.Add(entry.Name, entry);
			}
			catch (Exception e)
			{
				fLogger.println(e);
			}
		}

		public virtual bool lessThan(long aLong)
		{
			return false;
		}

		public new bool Equals(long aLong)
		{
			return false;
		}

		public virtual bool lessThan(object item)
		{
			return compare(item) < 0;
		}

		public override bool Equals(object item)
		{
			return 0 == compare(item);
		}

		private int compare(object item)
		{
			if (item is nLatticeMember)
			{
				nLatticeMember member = (nLatticeMember)item;
				return myMember.Name.CompareTo(member.Name);
			}
			if (item is string)
			{
				return myMember.Name.CompareTo((string)item);
			}

			return -1;
		}

		public virtual void writeExternal(fEventOutputStream oss)
		{
			myMember.writeExternal(oss);
			oss.writeBoolean(null != myMaster);
			if (null != myMaster)
				oss.writeString(myMaster);
			oss.writeInt(myEntries.Count);
			for (int i = 0; i < myEntries.Count; i++)
			{
				nLatticeEntry lEnt = (nLatticeEntry)myEntries.ElementAt(i).Value;
				lEnt.writeExternal(oss);
			}

			// The local member writes the live engine state, any other the last state received.
			oss.writeInt(getState());

			oss.writeBoolean(_isLocal);

			// Only a local member writes a request id, taken from its factory. readExternal reads
			// the preceding flag to know whether a long follows.
			if (_isLocal)
			{
				oss.writeLong(myFactory.getClusterRequestId());
			}
		}

		/// <summary>
		/// Reads the writeExternal layout. Entries are appended to the current list without
		/// clearing it, and an entry whose Add throws is dropped. The local flag on the stream only
		/// decides whether a request id follows; _isLocal is not set, so getState on a member read
		/// this way returns the stored state.
		/// </summary>
		public virtual void readExternal(fEventInputStream iss)
		{
			myMember = new nClusterMember();
			myMember.readExternal(iss);
			if (iss.readBoolean())
				myMaster = iss.readString();
			else
				myMaster = null;
			int count = iss.readInt();
			for (int i = 0; i < count; i++)
			{
				nLatticeEntry le = new nLatticeEntry();
				le.readExternal(iss);
				try
				{
					myEntries.Add(le.Name, le);
				}
				catch (Exception)
				{
				}
			}
			myState = iss.readInt();

			if (iss.readBoolean())
				myLastClusterRequestId = iss.readLong();
			else
				myLastClusterRequestId = 0;

		}

		public virtual void setOnline()
		{
			_isOnline = true;
		}

		/// <summary>
		/// Clears the master, sets the state to sOffLineState and marks every entry offline; the
		/// local flag is left as it is.
		/// </summary>
		public virtual void setOffline()
		{
			_isOnline = false;
			myMaster = null;
			myState = nLatticeMember.sOffLineState;
			for (int i = 0; i < myEntries.Count; i++)
			{
				nLatticeEntry lEnt = (nLatticeEntry)myEntries.ElementAt(i).Value;
				lEnt.setOffline();
			}
		}

		public virtual bool isOnline()
		{
			return _isOnline;
		}

		public virtual int getNoOnline()
		{
			int count = 0;
			for (int i = 0; i < myEntries.Count; i++)
			{
				nLatticeEntry lEnt = (nLatticeEntry)myEntries.ElementAt(i).Value;
				if (lEnt.isOnline())
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// The master is adopted when it was unset, cleared when the update has none, and replaced
		/// when both are set and differ; the final branch is reached only when both are non-null.
		/// If the entry counts differ, the whole list is replaced. If the counts are equal, only
		/// the online flag is copied, position by position, and names are not compared. Example:
		/// own A off and B on, against update A on and B on, sets A online and returns true.
		/// </summary>
		public virtual bool update(nLatticeMember update)
		{
			bool changed = false;

			if (_isOnline != update._isOnline)
			{
				changed = true;
				_isOnline = update._isOnline;
			}
			if (myMaster == null && update.myMaster != null)
			{
				changed = true;
				myMaster = update.myMaster;
			}
			else if (myMaster != null && update.myMaster == null)
			{
				myMaster = null;
				changed = true;
			}
			else if (myMaster != null || update.myMaster != null)
			{
				if (!myMaster.Equals(update.myMaster))
				{
					changed = true;
					myMaster = update.myMaster;
				}
			}
			if (myState != update.myState)
			{
				changed = true;
				myState = update.myState;
			}

			if (myEntries.Count != update.myEntries.Count)
			{
				changed = true;
				myEntries.Clear();
				for (int i = 0; i < update.myEntries.Count; i++)
				{
					try
					{
						myEntries.Add(update.myEntries.ElementAt(i).Key, (nLatticeEntry)update.myEntries.ElementAt(i).Value);
					}
					catch (Exception)
					{
					}
				}
			}
			else
			{
				for (int i = 0; i < update.myEntries.Count; i++)
				{
					nLatticeEntry myEntry = (nLatticeEntry)myEntries.ElementAt(i).Value;
					nLatticeEntry upEntry = (nLatticeEntry)update.myEntries.ElementAt(i).Value;
					if (myEntry.isOnline() != upEntry.isOnline())
					{
						changed = true;
						if (upEntry.isOnline())
						{
							myEntry.setOnline();
						}
						else
						{
							myEntry.setOffline();
						}
					}
				}
			}
			return changed;
		}

		/// <summary>
		/// Fallback factory, used when the constructor received no factory.
		/// </summary>
		public virtual long getClusterRequestId()
		{
			return 0;
		}
	}
}
