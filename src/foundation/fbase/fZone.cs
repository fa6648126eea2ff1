// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.fbase
{
	public class fZone
	{
		public fZone(string zoneName)
		{
		}
		public fZone(string zoneName, string uniqueIdentifier)
		{
		}
		public virtual string getName()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getUniqueIdentifier()
		{
			throw new System.NotImplementedException();
		}
	}
}
