// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nRequestTimedOutException : global::com.lanritro.nirvana.client.nBaseClientException
	{
		public nRequestTimedOutException(string message) : base(message)
		{
		}
	}
}
