using System;
using com.lanritro.foundation.io;
using com.lanritro.foundation.security;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// A channel or queue as the channel map (nChannelMap) lists it: its attributes (a queue has channel
	/// mode nChannelAttributes.QUEUE_TYPE) and its ACL.
	/// </summary>
	public class nSecureChannel : fDefaultSecureObject
	{
		private nChannelAttributes myAttributes;

		public nSecureChannel()
		{
			myAttributes = new nChannelAttributes();
		}

		public nSecureChannel(nChannelAttributes attributes, fAclList acl)
		{
			myAttributes = attributes;
			setACL(acl);
		}

		/// <summary>
		/// The channel's full name (that of its attributes).
		/// </summary>
		public string Name
		{
			get
			{
				return myAttributes.getName();
			}
			set
			{
				myAttributes.setName(value);
			}
		}

		public virtual nChannelAttributes getAttributes()
		{
			return myAttributes;
		}

		/// <summary>
		/// A client copy of the channel's attributes.
		/// </summary>
		public virtual global::com.lanritro.nirvana.client.nChannelAttributes getClientChannelAttributes()
		{
			return new global::com.lanritro.nirvana.client.nChannelAttributes(myAttributes);
		}

		/// <summary>
		/// Order: attributes, ACL.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream oos)
		{
			myAttributes.writeExternal(oos);
			getACL().writeExternal(oos);
		}

		public virtual void readExternal(fEventInputStream ois)
		{
			myAttributes = new nChannelAttributes();
			myAttributes.readExternal(ois);
			getACL().readExternal(ois);
		}
	}
}
