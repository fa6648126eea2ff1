// A stand-in for the realm server: the realm's own stores besides the status channel, and the names and attributes of its channels and queues.
using System;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.nbase;
using nChannelAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;

namespace stubs.RealmServer
{
	/// <summary>
	/// The realm's transaction channel (found by name like the status channel, never listed), the
	/// one form a store's name takes (a leading "/": "a/b" and "/a/b" are the same store), and
	/// changes to the attributes of a store that exists.
	/// </summary>
	public partial class RealmState
	{
		/// <summary>The realm's own transaction channel.</summary>
		public const string sTransactionChannelName = "/RealmSpecific/NirvanaTxChannel";
		/// <summary>How many transaction records the transaction channel keeps.</summary>
		public const int sTransactionChannelCapacity = 1000;

		private readonly ChannelRecord myTransactionChannel;

		/// <summary>
		/// Adds one of the realm's own stores (the status channel, the transaction channel) under the
		/// next unique id, kept in memory with an empty ACL; called when the realm is made.
		/// </summary>
		private ChannelRecord addRealmChannel(string name, int capacity, bool statusChannel)
		{
			nChannelAttributes attributes = new nChannelAttributes(name, capacity, 0, sStatusChannelType);
			attributes.setUniqueId(myNextUniqueId++);
			ChannelRecord record = new ChannelRecord(new nSecureChannel(attributes, new fAclList()), 0, statusChannel);
			myChannels[name] = record;
			return record;
		}

		/// <summary>
		/// The realm's transaction channel.
		/// </summary>
		public virtual ChannelRecord getTransactionChannel()
		{
			return myTransactionChannel;
		}

		/// <summary>
		/// Whether the record is the realm's store of its name (it was not deleted). Call with the state
		/// locked.
		/// </summary>
		private bool holds(ChannelRecord record)
		{
			ChannelRecord held;
			return myChannels.TryGetValue(record.getName(), out held) && held == record;
		}

		/// <summary>
		/// The name as the realm keeps it: with a leading "/" (null stays null).
		/// </summary>
		public static string canonicalName(string name)
		{
			return name == null || name.StartsWith("/", StringComparison.Ordinal) ? name : "/" + name;
		}

		/// <summary>
		/// Gives a store new capacity, time to live and storage type (its name, unique id, mode and
		/// dead-event store stay); the stored events beyond the new capacity are dropped, oldest
		/// first. Returns the attributes it had before, or null when the store is no longer in the
		/// realm.
		/// </summary>
		public virtual nChannelAttributes changeAttributes(ChannelRecord record, nChannelAttributes newAttributes)
		{
			lock (this)
			{
				if (!holds(record))
				{
					return null;
				}
				return record.changeAttributes(newAttributes.getMaxEvents(), newAttributes.getTTL(), newAttributes.getType());
			}
		}
	}
}
