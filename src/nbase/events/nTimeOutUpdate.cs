// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase.events
{
	public class nTimeOutUpdate : global::com.lanritro.nirvana.nbase.events.nEvent
	{
		public nTimeOutUpdate(long eventWait, long discWait, long txPubWait, long kaWait, int low, int high, int block, int access, int push)
		{
		}
	}
}
