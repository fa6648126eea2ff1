// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.io
{
	public class fDefaultSecureObject
	{
		public virtual global::com.lanritro.foundation.security.fAclList getACL()
		{
			throw new System.NotImplementedException();
		}
	}
}
