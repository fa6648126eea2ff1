// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.fbase
{
	public static class fLog
	{
		public const int CRIT = 0;
		public const int ERR = 1;
		public const int WARN = 2;
		public const int DEBUG = 3;
	}
}
