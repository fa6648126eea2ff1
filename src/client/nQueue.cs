// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nQueue : global::com.lanritro.nirvana.client.nAbstractChannel
	{
		public virtual string getName()
		{
			throw new System.NotImplementedException();
		}
		public virtual nChannelAttributes getQueueAttributes()
		{
			throw new System.NotImplementedException();
		}
		public virtual nQueueSyncReader createReader(nQueueReaderContext context)
		{
			throw new System.NotImplementedException();
		}
		public virtual nSession getSession()
		{
			throw new System.NotImplementedException();
		}
	}
}
