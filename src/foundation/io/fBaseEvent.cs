// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.io
{
	public class fBaseEvent
	{
		public virtual global::com.lanritro.foundation.fbase.fEventDictionary getDictionary()
		{
			throw new System.NotImplementedException();
		}
	}
}
