// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase.events
{
	public class nCachedChannelAttributes : global::com.lanritro.nirvana.nbase.events.nEvent
	{
		public nCachedChannelAttributes()
		{
		}
		public nCachedChannelAttributes(int id, long channelAttributesId)
		{
		}
		public virtual long getChannelAttributesId()
		{
			throw new System.NotImplementedException();
		}
	}
}
