// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase.events
{
	public class nUserSubscribe : global::com.lanritro.nirvana.nbase.events.nEvent
	{
		public nUserSubscribe(global::com.lanritro.nirvana.nbase.nChannelAttributes attr, long eid, string selector, int p3, int p4, bool p5)
		{
		}
	}
}
