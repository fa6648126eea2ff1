// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase.events
{
	public class nConnectionUpdate : global::com.lanritro.nirvana.nbase.events.nEvent
	{
		public virtual long getChannelAttributesId()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getState()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getConnectionId()
		{
			throw new System.NotImplementedException();
		}
		public virtual global::com.lanritro.foundation.security.fSubject getSubject()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getProtocol()
		{
			throw new System.NotImplementedException();
		}
	}
}
