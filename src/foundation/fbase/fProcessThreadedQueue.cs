// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.fbase
{
	public class fProcessThreadedQueue
	{
		public virtual void push(object item)
		{
			throw new System.NotImplementedException();
		}
		public virtual void close()
		{
			throw new System.NotImplementedException();
		}
		public fProcessThreadedQueue(fQueueHandler handler, global::com.lanritro.foundation.collections.Queue<object> queue, int p2, int p3, string name)
		{
		}
	}
}
