// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.io
{
	public class fBaseEventFactory
	{
		public virtual fBaseEvent getEvent(int typeId)
		{
			throw new System.NotImplementedException();
		}
		public virtual int getEventId(fBaseEvent evt)
		{
			throw new System.NotImplementedException();
		}
	}
}
