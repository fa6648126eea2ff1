// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nSessionAttributes
	{
		public virtual int getNumberOfConnections()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getConnectionDetail(int i)
		{
			throw new System.NotImplementedException();
		}
		public nSessionAttributes(string url)
		{
		}
		public nSessionAttributes(string[] urls)
		{
		}
	}
}
