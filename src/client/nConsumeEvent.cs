// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nConsumeEvent
	{
		public virtual nEventProperties getProperties()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getChannelName()
		{
			throw new System.NotImplementedException();
		}
		public nConsumeEvent(string tag, byte[] data)
		{
		}
		public virtual byte[] getEventData()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getEventID()
		{
			throw new System.NotImplementedException();
		}
	}
}
