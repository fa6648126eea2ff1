using System;
using System.Diagnostics;

namespace com.lanritro.foundation.fbase
{
	/// <summary>
	/// The library's logger. fLogger.log is the shared instance; a message is written (to the error
	/// console and to System.Diagnostics.Trace) only when its level is at or above the current level
	/// (fLog: higher is more severe; default fLog.WARN).
	/// </summary>
	public class fLogger
	{
		/// <summary>
		/// The shared logger.
		/// </summary>
		public static fLogger log = new fLogger();

		/// <summary>
		/// The lowest level that is written.
		/// </summary>
		private const int sLevel = fLog.WARN;

		/// <summary>
		/// True if a message of this level would be written.
		/// </summary>
		public static bool canLog(int level)
		{
			return level >= sLevel;
		}

		public virtual void report(int level, string message)
		{
			println(level, message);
		}

		public virtual void report(int level, Exception e)
		{
			println(level, e);
		}

		public static void println(int level, string message)
		{
			if (canLog(level))
			{
				write(level, message);
			}
		}

		public static void println(int level, Exception e)
		{
			if (canLog(level))
			{
				write(level, e == null ? "null" : e.ToString());
			}
		}

		/// <summary>
		/// Writes the exception at level fLog.ERR.
		/// </summary>
		public static void println(Exception e)
		{
			println(fLog.ERR, e);
		}

		private static void write(int level, string message)
		{
			string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message;
			Console.Error.WriteLine(line);
			Trace.WriteLine(line);
		}
	}
}
