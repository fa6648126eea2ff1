// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.fbase
{
	public class fEventDictionary
	{
		public virtual bool containsKey(string key)
		{
			throw new System.NotImplementedException();
		}
		public virtual long getLong(byte[] key)
		{
			throw new System.NotImplementedException();
		}
		public virtual int getInt(byte[] key)
		{
			throw new System.NotImplementedException();
		}
		public virtual void readExternal(global::com.lanritro.foundation.io.fEventInputStream eis)
		{
			throw new System.NotImplementedException();
		}
		public virtual void writeExternal(global::com.lanritro.foundation.io.fEventOutputStream eos)
		{
			throw new System.NotImplementedException();
		}
		public virtual string getString(byte[] key)
		{
			throw new System.NotImplementedException();
		}
	}
}
