// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nRealmNotFoundException : global::com.lanritro.nirvana.client.nBaseClientException
	{
		public nRealmNotFoundException(string message) : base(message)
		{
		}
	}
}
