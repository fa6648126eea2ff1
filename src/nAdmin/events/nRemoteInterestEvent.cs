/*
 * Carries remote interest entries for a command (add, delete, get or replace) as a synchronous
 * event with id 111. Entries are kept in a linked list in insertion order, and the enumerator,
 * getEntries and the stream all use that order. Every constructor chains to the no-argument one,
 * so the id is always set. The list can be filled from one entry, a sequence, or a channel name
 * with send and receive flags, or later through addEntries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase.events;
using com.lanritro.nirvana.nbase;

namespace com.lanritro.nirvana.nAdmin.events
{
	public class nRemoteInterestEvent : nSynchronous, IEnumerable
	{
		public override nEvent createInstance()
		{
			return new nRemoteInterestEvent();
		}
		public nRemoteInterestEvent() : base(111)
		{
		}
		public const int ADD = 0;
		public const int DELETE = 1;
		public const int GET = 2;
		public const int REPLACE = 3;


		private System.Collections.Generic.LinkedList<nRemoteInterestEntry> remoteInterestEntries = new System.Collections.Generic.LinkedList<nRemoteInterestEntry>();

		private int myCommand;

		public nRemoteInterestEvent(int command) : this()
		{
			myCommand = command;
		}

		public nRemoteInterestEvent(int command, nRemoteInterestEntry entry) : this(command)
		{
			remoteInterestEntries.AddLast(entry);
		}

		public nRemoteInterestEvent(int command, System.Collections.Generic.IEnumerable<nRemoteInterestEntry> entries) : this(command)
		{
			foreach (nRemoteInterestEntry entry in entries)
			{
				remoteInterestEntries.AddLast(entry);
			}
		}

		public nRemoteInterestEvent(int command, string channelName, bool canSend, bool canReceive) : this(command)
		{
			remoteInterestEntries.AddLast(new nRemoteInterestEntry(channelName, canSend, canReceive));
		}

		public int getCommand()
		{
			return myCommand;
		}

		/// <summary>
		/// A non-generic enumerator over the same list, so items come back as object and must be
		/// cast to nRemoteInterestEntry.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return remoteInterestEntries.GetEnumerator();
		}


		public int iteratorSize()
		{
			return remoteInterestEntries.Count;
		}

		public void clearEntries()
		{
			remoteInterestEntries.Clear();
		}

		public void addEntries(System.Collections.Generic.IEnumerable<nRemoteInterestEntry> entries)
		{
			foreach (nRemoteInterestEntry entry in entries)
			{
				remoteInterestEntries.AddLast(entry);
			}
		}

		/// <summary>
		/// Returns the list itself, not a copy, so calling clearEntries or addEntries while
		/// enumerating it throws InvalidOperationException.
		/// </summary>
		public System.Collections.Generic.IEnumerable<nRemoteInterestEntry> getEntries()
		{
			return remoteInterestEntries;
		}

		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);
			myCommand = ois.readInt();
			// The command comes first, then the entry count; entries are appended after any
			// already held.
			int size = ois.readInt();
			for (int i = 0; i < size; i++)
			{
				nRemoteInterestEntry entry = nRemoteInterestEntry.readEntry(ois);
				remoteInterestEntries.AddLast(entry);
			}
		}

		public override void writeExternal(fEventOutputStream oos)
		{
			base.writeExternal(oos);
			oos.writeInt(myCommand);
			oos.writeInt(remoteInterestEntries.Count);
			foreach (nRemoteInterestEntry aEntry in remoteInterestEntries)
			{
				aEntry.writeExternal(oos);
			}
		}
	}
}
