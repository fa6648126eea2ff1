// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nClientChannelList
	{
		public nClientChannelList(nChannelImpl cl)
		{
		}
		public virtual void setAttributes(global::com.lanritro.nirvana.nbase.nChannelAttributes nca)
		{
			throw new System.NotImplementedException();
		}
		public virtual void push(nConsumeEvent consumeEvt)
		{
			throw new System.NotImplementedException();
		}
		public virtual void addSub(nEventListener listener, nChannelQueue queue)
		{
			throw new System.NotImplementedException();
		}
	}
}
