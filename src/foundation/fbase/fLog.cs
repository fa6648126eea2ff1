using System;

namespace com.lanritro.foundation.fbase
{
	/// <summary>
	/// Log levels for fLogger: the higher the number, the more severe. Callers also pass the plain
	/// numbers 1 to 6 on the same scale.
	/// </summary>
	public static class fLog
	{
		public const int DEBUG = 1;
		public const int WARN = 4;
		public const int ERR = 5;
		public const int CRIT = 6;
	}
}
