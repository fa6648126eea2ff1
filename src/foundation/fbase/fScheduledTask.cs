// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.fbase
{
	public abstract class fScheduledTask
	{
		public virtual long reSchedule()
		{
			throw new System.NotImplementedException();
		}
		public virtual void execute()
		{
			throw new System.NotImplementedException();
		}
		public virtual void setup(long interval)
		{
			throw new System.NotImplementedException();
		}
	}
}
