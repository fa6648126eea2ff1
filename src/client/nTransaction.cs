// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nTransaction
	{
		public virtual void push(nConsumeEvent evt)
		{
			throw new System.NotImplementedException();
		}
		public virtual void commit()
		{
			throw new System.NotImplementedException();
		}
		public virtual void publish(List<nConsumeEvent> p_events)
		{
			throw new System.NotImplementedException();
		}
	}
}
