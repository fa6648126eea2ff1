using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// A handle on a channel or queue of the session's server: it names the store by its attributes
	/// and sends its requests through the session (see nChannelImpl).
	/// </summary>
	public class nAbstractChannel
	{
		/// <summary>
		/// The implementation the handle sends its requests through (an nChannelQueue when built by a
		/// session).
		/// </summary>
		protected internal nChannelImpl myChannel;

		protected nAbstractChannel(nChannelImpl channel)
		{
			if (channel == null)
			{
				throw new nIllegalArgumentException("No channel implementation supplied");
			}
			myChannel = channel;
		}

		public virtual nSession getSession()
		{
			return myChannel.getSession();
		}

		/// <summary>
		/// The store's attributes as the server gave them.
		/// </summary>
		public virtual global::com.lanritro.nirvana.nbase.nChannelAttributes getAttributes()
		{
			return myChannel.getAttributes();
		}

		public virtual string getName()
		{
			return myChannel.getAttributes().getName();
		}

		/// <summary>
		/// The store's attributes as this session names it from another: with the realm set when the
		/// store lives in another realm than the one the given session is connected to.
		/// </summary>
		internal global::com.lanritro.nirvana.nbase.nChannelAttributes getAttributesAsSeenFrom(nSession session)
		{
			global::com.lanritro.nirvana.nbase.nChannelAttributes attr = new global::com.lanritro.nirvana.nbase.nChannelAttributes();
			attr.copy(getAttributes());
			if (attr.getRealm() == null && !string.Equals(getSession().getServerRealmName(), session.getServerRealmName()))
			{
				attr.setRealm(getSession().getRealm(getSession().getServerRealmName(), false));
			}
			return attr;
		}
	}
}
