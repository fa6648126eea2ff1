// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nJoinInformation
	{
		public virtual string getDestination()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getSelector()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getHopCount()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool allowPurgeRequests()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isArchival()
		{
			throw new System.NotImplementedException();
		}
	}
}
