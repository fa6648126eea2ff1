using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// The attributes a caller gives to create, find or delete a channel or queue (see
	/// nbase.nChannelAttributes for the fields), with the dead-event store named by its handle.
	/// </summary>
	public class nChannelAttributes : global::com.lanritro.nirvana.nbase.nChannelAttributes
	{
		public nChannelAttributes()
		{
		}

		/// <summary>
		/// A copy of attributes the server sent.
		/// </summary>
		public nChannelAttributes(global::com.lanritro.nirvana.nbase.nChannelAttributes from)
		{
			copy(from);
		}

		/// <summary>
		/// Sends this channel's dead events to the given channel or queue (null for none).
		/// </summary>
		public virtual void setDeadEventHandler(nAbstractChannel deadStore)
		{
			setDeadEventHandler(deadStore == null ? 0 : deadStore.getAttributes().getUniqueId());
		}

		/// <summary>
		/// The name, with "@realm" appended when the channel lives in another realm than the session's.
		/// </summary>
		public virtual string getFullName()
		{
			return getRealm() == null ? getName() : getName() + "@" + getRealm().getName();
		}
	}
}
