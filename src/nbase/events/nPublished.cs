// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase.events
{
	public class nPublished : global::com.lanritro.nirvana.nbase.events.nCachedChannelAttributes
	{
		public nPublished(int id, nPublished request)
		{
		}
		public virtual long getEID()
		{
			throw new System.NotImplementedException();
		}
		public nPublished()
		{
		}
	}
}
