// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.io
{
	public class fBaseConnection
	{
		public virtual bool isAlive()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getID()
		{
			throw new System.NotImplementedException();
		}
	}
}
