// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nSessionFactory
	{
		public static List<nSession> sessionList;
		public static void close(nSession session)
		{
			throw new System.NotImplementedException();
		}
	}
}
