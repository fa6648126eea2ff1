// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nSession
	{
		protected virtual void mainClose()
		{
			throw new System.NotImplementedException();
		}
		protected virtual void reconnectToServer()
		{
			throw new System.NotImplementedException();
		}
		protected virtual bool handleAsynchronousEvents(global::com.lanritro.nirvana.nbase.events.nEvent evt)
		{
			throw new System.NotImplementedException();
		}
		protected internal string currentMaster;
		protected internal bool _getMasterRealm;
		public virtual nChannelImpl getChannelFromCache(global::com.lanritro.nirvana.nbase.nChannelAttributes nca)
		{
			throw new System.NotImplementedException();
		}
		public virtual void addToChannelList(nClientChannelList l)
		{
			throw new System.NotImplementedException();
		}
		public virtual nRealm getRealm(string name, bool flag)
		{
			throw new System.NotImplementedException();
		}
		public nSession(nSessionAttributes attr, NetworkCredential creds)
		{
		}
		protected internal bool isAdmin;
		public nSession(nSessionAttributes attr, nReconnectHandler handler, NetworkCredential creds)
		{
		}
		public virtual nQueue constructQueue(global::com.lanritro.nirvana.nbase.nChannelAttributes ca)
		{
			throw new System.NotImplementedException();
		}
		protected internal nDataGroupListener myGroupListener;
		public virtual nChannel constructChannel(global::com.lanritro.nirvana.nbase.nChannelAttributes ca)
		{
			throw new System.NotImplementedException();
		}
		public virtual void close()
		{
			throw new System.NotImplementedException();
		}
		public virtual nQueue findQueue(nChannelAttributes attr)
		{
			throw new System.NotImplementedException();
		}
		public virtual int getKnownGroupCount()
		{
			throw new System.NotImplementedException();
		}
		public virtual nChannelAttributes[] getChannels()
		{
			throw new System.NotImplementedException();
		}
		public virtual global::com.lanritro.nirvana.nbase.events.nEvent writeEvent(global::com.lanritro.nirvana.nbase.events.nEvent evt)
		{
			throw new System.NotImplementedException();
		}
		public virtual nChannelImpl createChannelImpl(global::com.lanritro.nirvana.nbase.nChannelAttributes nca, nSession session)
		{
			throw new System.NotImplementedException();
		}
		public virtual string getServerRealmName()
		{
			throw new System.NotImplementedException();
		}
		public virtual List<nDataGroup> getDataGroups(nDataGroupListener listener)
		{
			throw new System.NotImplementedException();
		}
		public virtual nDataGroup getDefaultDataGroup()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isConnected()
		{
			throw new System.NotImplementedException();
		}
		public virtual nChannel createChannel(nChannelAttributes attr)
		{
			throw new System.NotImplementedException();
		}
		public virtual nChannel createChannel(nChannelAttributes attr, long initialEID)
		{
			throw new System.NotImplementedException();
		}
		public virtual nQueue createQueue(nChannelAttributes attr)
		{
			throw new System.NotImplementedException();
		}
		public virtual void deleteChannel(nChannelAttributes attr)
		{
			throw new System.NotImplementedException();
		}
		public virtual void deleteQueue(nChannelAttributes attr)
		{
			throw new System.NotImplementedException();
		}
		public virtual void deleteRealm(nRealm realm)
		{
			throw new System.NotImplementedException();
		}
		protected internal global::com.lanritro.nirvana.nbase.events.nEventFactory sMyFactory;
		protected internal global::com.lanritro.foundation.io.fBaseConnection connection;
		public virtual void init(bool flag)
		{
			throw new System.NotImplementedException();
		}
		public virtual void init(nDataStreamListener listener)
		{
			throw new System.NotImplementedException();
		}
		public virtual nChannel findChannel(nChannelAttributes attr)
		{
			throw new System.NotImplementedException();
		}
		public virtual nConsumeEvent nPublishedTonConsumeEvent(global::com.lanritro.nirvana.nbase.events.nPublished evt)
		{
			throw new System.NotImplementedException();
		}
		public virtual string getRemoteId()
		{
			throw new System.NotImplementedException();
		}
		public virtual void addRealm(nRealm realm, nSession session, bool flag, string clusterName, string localClusterName)
		{
			throw new System.NotImplementedException();
		}
		public virtual void addRealm(nRealm realm, nSession session)
		{
			throw new System.NotImplementedException();
		}
		public virtual void addReconnectHandler(nReconnectHandler handler)
		{
			throw new System.NotImplementedException();
		}
		public virtual nSessionAttributes getAttributes()
		{
			throw new System.NotImplementedException();
		}
		public virtual nClientChannelList findChannel(long channelAttributesId)
		{
			throw new System.NotImplementedException();
		}
	}
}
