// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase.events
{
	public class nSynchronous : global::com.lanritro.nirvana.nbase.events.nEvent
	{
		public nSynchronous(int id)
		{
		}
		protected internal bool isSync;
		public virtual void setRequestId(int requestId)
		{
			throw new System.NotImplementedException();
		}
		public nSynchronous()
		{
		}
		public nSynchronous(int id, int requestId)
		{
		}
		public virtual int getRequestId()
		{
			throw new System.NotImplementedException();
		}
	}
}
