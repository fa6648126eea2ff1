// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase.events
{
	public class nDelJoin : global::com.lanritro.nirvana.nbase.events.nCachedChannelAttributes
	{
		public virtual global::com.lanritro.nirvana.nbase.nChannelAttributes getDestinationAttributes()
		{
			throw new System.NotImplementedException();
		}
	}
}
