// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nChannel : global::com.lanritro.nirvana.client.nAbstractChannel
	{
		public nChannel(nChannelImpl channel)
		{
		}
		public virtual global::com.lanritro.nirvana.nbase.events.nEvent writeEvent(global::com.lanritro.nirvana.nbase.events.nEvent evt)
		{
			throw new System.NotImplementedException();
		}
		public virtual string getName()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getLastStoredEID()
		{
			throw new System.NotImplementedException();
		}
		public virtual void purgeEvents(long startEid, long endEid)
		{
			throw new System.NotImplementedException();
		}
		public virtual void removeConnectionListener()
		{
			throw new System.NotImplementedException();
		}
		public virtual void joinChannel(nAbstractChannel dest, bool isRouted, int hopCount, string selector, bool allowPurge)
		{
			throw new System.NotImplementedException();
		}
		public virtual void joinChannel(nAbstractChannel dest, bool isRouted, int hopCount, string selector)
		{
			throw new System.NotImplementedException();
		}
		public virtual void joinChannelToArchive(nAbstractChannel dest, string selector)
		{
			throw new System.NotImplementedException();
		}
		public virtual nJoinInformation[] getJoinInformation()
		{
			throw new System.NotImplementedException();
		}
		public virtual nClientChannelList getChannelList()
		{
			throw new System.NotImplementedException();
		}
		protected internal nChannelImpl myChannel;
		public virtual nSession getSession()
		{
			throw new System.NotImplementedException();
		}
		public virtual nChannelAttributes getChannelAttributes()
		{
			throw new System.NotImplementedException();
		}
		public virtual void deleteJoin(nAbstractChannel dest)
		{
			throw new System.NotImplementedException();
		}
		public virtual long getLastEID()
		{
			throw new System.NotImplementedException();
		}
		public virtual void addSubscriber(nEventListener listener, long eid)
		{
			throw new System.NotImplementedException();
		}
		public virtual void removeSubscriber(nEventListener listener)
		{
			throw new System.NotImplementedException();
		}
		public virtual void addConnectionListener(nChannelConnectionListener listener)
		{
			throw new System.NotImplementedException();
		}
		public virtual void joinChannel(nAbstractChannel dest)
		{
			throw new System.NotImplementedException();
		}
		public virtual void joinChannel(nAbstractChannel dest, string selector)
		{
			throw new System.NotImplementedException();
		}
		public virtual global::com.lanritro.nirvana.nbase.nChannelAttributes getAttributes()
		{
			throw new System.NotImplementedException();
		}
	}
}
