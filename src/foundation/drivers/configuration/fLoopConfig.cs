using System;

namespace com.lanritro.foundation.drivers.configuration
{
	/// <summary>
	/// Configuration of the server's in-process loop driver ("loop"). The admin API lists it among the
	/// drivers but skips it: it is never shown or changed as an interface.
	/// </summary>
	public class fLoopConfig : fDriverConfig
	{
		public fLoopConfig()
		{
		}

		public override int getType()
		{
			return fConstants.sLoopType;
		}
	}
}
