// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase.events
{
	public class nBaseUser : global::com.lanritro.nirvana.nbase.events.nCachedChannelAttributes
	{
		public nBaseUser(int id, global::com.lanritro.nirvana.nbase.nChannelAttributes attrib)
		{
		}
		public nBaseUser()
		{
		}
	}
}
