// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.configuration
{
	public class fConfigObject
	{
		public virtual void readExternal(global::com.lanritro.foundation.io.fEventInputStream ois)
		{
			throw new System.NotImplementedException();
		}
		public virtual void writeExternal(global::com.lanritro.foundation.io.fEventOutputStream oos)
		{
			throw new System.NotImplementedException();
		}
		public virtual string getGroupName()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getGroupDescription()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isReadOnly()
		{
			throw new System.NotImplementedException();
		}
		public virtual IEnumerator getKeys()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getDescription(string key)
		{
			throw new System.NotImplementedException();
		}
		public virtual string getWarning(string key)
		{
			throw new System.NotImplementedException();
		}
		public virtual int getType(string name)
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isAdvanced(string name)
		{
			throw new System.NotImplementedException();
		}
		public virtual long getMin(string name)
		{
			throw new System.NotImplementedException();
		}
		public virtual long getMax(string name)
		{
			throw new System.NotImplementedException();
		}
		public static long fConfig_NO_MIN;
		public static long fConfig_NO_MAX;
		public virtual void changeKeyValuePair(string name, string value, bool flag)
		{
			throw new System.NotImplementedException();
		}
		public virtual string getValue(string key)
		{
			throw new System.NotImplementedException();
		}
	}
}
