// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.collections
{
	public class Queue<T>
	{
		public virtual int size()
		{
			throw new System.NotImplementedException();
		}
		public virtual void put(T item)
		{
			throw new System.NotImplementedException();
		}
		public virtual T pop()
		{
			throw new System.NotImplementedException();
		}
	}
}
