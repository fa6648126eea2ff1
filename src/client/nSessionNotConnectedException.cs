// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nSessionNotConnectedException : global::com.lanritro.nirvana.client.nBaseClientException
	{
		public nSessionNotConnectedException(string message) : base(message)
		{
		}
	}
}
