// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nQueueReader
	{
		public static nQueuePeekContext createContext(int count)
		{
			throw new System.NotImplementedException();
		}
		public virtual nConsumeEvent[] peek(nQueuePeekContext pc)
		{
			throw new System.NotImplementedException();
		}
	}
}
