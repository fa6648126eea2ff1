// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nEventProperties
	{
		public virtual IEnumerator getKeysAsStrings()
		{
			throw new System.NotImplementedException();
		}
		public virtual object get(string key)
		{
			throw new System.NotImplementedException();
		}
		public virtual int getInt(string key)
		{
			throw new System.NotImplementedException();
		}
		public virtual long getLong(string key)
		{
			throw new System.NotImplementedException();
		}
		public virtual bool getBoolean(string key)
		{
			throw new System.NotImplementedException();
		}
		public virtual byte[] getByteArray(string key)
		{
			throw new System.NotImplementedException();
		}
		public virtual bool containsKey(string key)
		{
			throw new System.NotImplementedException();
		}
		public virtual string getString(string key)
		{
			throw new System.NotImplementedException();
		}
	}
}
