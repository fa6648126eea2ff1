using System;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Base of the events a user sends about one channel: the channel is named by the unique id of its
	/// attributes.
	/// </summary>
	public class nBaseUser : nCachedChannelAttributes
	{
		public nBaseUser()
		{
		}

		public nBaseUser(int id, nChannelAttributes attrib) : base(id, attrib.getUniqueId())
		{
		}
	}
}
