// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.security
{
	public class fPrincipal
	{
		public virtual string getName()
		{
			throw new System.NotImplementedException();
		}
		public fPrincipal(string name)
		{
		}
	}
}
