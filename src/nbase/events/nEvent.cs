// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase.events
{
	public class nEvent : global::com.lanritro.foundation.io.fBaseEvent
	{
		public nEvent()
		{
		}
		public nEvent(int id)
		{
		}
		public virtual nEvent createInstance()
		{
			throw new System.NotImplementedException();
		}
		public virtual void performRead(global::com.lanritro.foundation.io.fEventInputStream eis)
		{
			throw new System.NotImplementedException();
		}
		public virtual void performWrite(global::com.lanritro.foundation.io.fEventOutputStream eos)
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
		public virtual bool isSynchronous()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isMarked()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getId()
		{
			throw new System.NotImplementedException();
		}
		public virtual void setDictionary(global::com.lanritro.foundation.fbase.fEventDictionary p_info)
		{
			throw new System.NotImplementedException();
		}
		protected internal global::com.lanritro.foundation.fbase.fEventDictionary myDictionary;
		public virtual void setId(int id)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setMarked()
		{
			throw new System.NotImplementedException();
		}
	}
}
