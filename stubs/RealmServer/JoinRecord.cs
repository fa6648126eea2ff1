// A stand-in for the realm server: a join from one of its channels to a channel or queue.
using System;
using System.Threading;
using com.lanritro.nirvana.client;
using nChannelAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;

namespace stubs.RealmServer
{
	/// <summary>
	/// A join from a channel: events published to the source are also stored in the destination,
	/// which is a store of this realm (getLocal) or of another realm (getRemoteRealm, reached as a
	/// client). It counts the events it passed on. It keeps and reports the join's selector but does
	/// not evaluate it (a realm server does): every event passes.
	/// </summary>
	public class JoinRecord
	{
		private readonly ChannelRecord myLocal;
		private readonly nChannelAttributes myRemote;
		private readonly string mySelector;
		private readonly int myHopCount;
		private readonly bool isPurgeAllowed;
		private readonly bool isArchival;
		private long myCount;

		/// <param name="local">the destination in this realm, or null</param>
		/// <param name="remote">the destination in another realm (its realm set), or null</param>
		public JoinRecord(ChannelRecord local, nChannelAttributes remote, string selector, int hopCount, bool allowPurge, bool archival)
		{
			myLocal = local;
			myRemote = remote;
			mySelector = selector;
			myHopCount = hopCount;
			isPurgeAllowed = allowPurge;
			isArchival = archival;
		}

		public virtual ChannelRecord getLocal()
		{
			return myLocal;
		}

		/// <summary>
		/// The destination in another realm (with its realm), or null.
		/// </summary>
		public virtual nChannelAttributes getRemote()
		{
			return myRemote;
		}

		/// <summary>
		/// The destination's name, with "@realm" appended when it is in another realm.
		/// </summary>
		public virtual string getDestinationName()
		{
			return myLocal != null ? myLocal.getName() : myRemote.getName() + "@" + myRemote.getRealm().getName();
		}

		/// <summary>
		/// Whether the join leads to the destination named by attributes (unique id, else name; the
		/// realm's name as well for another realm's store).
		/// </summary>
		public virtual bool leadsTo(nChannelAttributes attributes)
		{
			if (attributes.getRealm() != null)
			{
				return myRemote != null && myRemote.getRealm().getName().Equals(attributes.getRealm().getName(), StringComparison.OrdinalIgnoreCase)
					&& (attributes.getUniqueId() != 0 && attributes.getUniqueId() == myRemote.getUniqueId() || myRemote.getName().Equals(attributes.getName()));
			}
			return myLocal != null && (attributes.getUniqueId() != 0 ? attributes.getUniqueId() == myLocal.getUniqueId() : myLocal.getName().Equals(attributes.getName()));
		}

		public virtual string getSelector()
		{
			return mySelector;
		}

		/// <summary>
		/// How many joins an event may still pass after this one (-1: no limit).
		/// </summary>
		public virtual int getHopCount()
		{
			return myHopCount;
		}

		public virtual bool allowPurge()
		{
			return isPurgeAllowed;
		}

		public virtual bool getArchival()
		{
			return isArchival;
		}

		/// <summary>
		/// Counts events passed to the destination.
		/// </summary>
		public virtual void passed(int events)
		{
			Interlocked.Add(ref myCount, events);
		}

		/// <summary>
		/// The join's counter as the "ChannelStatus" stream carries it:
		/// "source:destination@realm>count", realm being the destination's realm.
		/// </summary>
		public virtual string getCounter(string source, string realm)
		{
			string destination = myLocal != null ? myLocal.getName() + "@" + realm : getDestinationName();
			return source + ":" + destination + ">" + Interlocked.Read(ref myCount);
		}
	}
}
