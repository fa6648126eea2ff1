// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase.events
{
	public class nEventFactory : global::com.lanritro.foundation.io.fBaseEventFactory
	{
		public virtual string getName(int id)
		{
			throw new System.NotImplementedException();
		}
		public virtual global::com.lanritro.foundation.io.fBaseEvent getEvent(int id)
		{
			throw new System.NotImplementedException();
		}
		public static int sTracerMask;
		protected virtual nEvent getObject(int id)
		{
			throw new System.NotImplementedException();
		}
		public static int MainVersion;
		public static nEventFactory getInstance(int version)
		{
			throw new System.NotImplementedException();
		}
		public static void setInstance(nEventFactory factory, int version)
		{
			throw new System.NotImplementedException();
		}
		public static nEventFactory getDefault()
		{
			throw new System.NotImplementedException();
		}
		protected internal nEvent[] myEventGenerator;
	}
}
