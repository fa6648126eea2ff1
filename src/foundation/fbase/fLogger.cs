// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.fbase
{
	public class fLogger
	{
		public static bool canLog(int level)
		{
			throw new System.NotImplementedException();
		}
		public static void println(Exception e)
		{
			throw new System.NotImplementedException();
		}
		public static fLogger log;
		public virtual void report(int level, string message)
		{
			throw new System.NotImplementedException();
		}
		public virtual void report(int level, Exception e)
		{
			throw new System.NotImplementedException();
		}
		public static void println(int level, string message)
		{
			throw new System.NotImplementedException();
		}
		public static void println(int level, Exception e)
		{
			throw new System.NotImplementedException();
		}
	}
}
