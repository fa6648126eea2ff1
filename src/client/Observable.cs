// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class Observable
	{
		public virtual void setChanged()
		{
			throw new System.NotImplementedException();
		}
		public virtual void notifyObservers()
		{
			throw new System.NotImplementedException();
		}
		public virtual void notifyObservers(object arg)
		{
			throw new System.NotImplementedException();
		}
		public virtual void addObserver(IObserver o)
		{
			throw new System.NotImplementedException();
		}
		public virtual void deleteObserver(IObserver o)
		{
			throw new System.NotImplementedException();
		}
	}
}
