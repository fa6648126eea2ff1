// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nNameSpaceConflictException : global::com.lanritro.nirvana.client.nBaseClientException
	{
		public nNameSpaceConflictException(string message) : base(message)
		{
		}
	}
}
