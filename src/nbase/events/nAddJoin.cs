// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase.events
{
	public class nAddJoin : global::com.lanritro.nirvana.nbase.events.nCachedChannelAttributes
	{
		public virtual string getSelector()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getHopCount()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool allowPurge()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isArchival()
		{
			throw new System.NotImplementedException();
		}
		public virtual global::com.lanritro.nirvana.nbase.nChannelAttributes getDestination()
		{
			throw new System.NotImplementedException();
		}
	}
}
