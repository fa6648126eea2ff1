// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nbase
{
	public class nMulticastStatus
	{
		public virtual int getBytesSent()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getResetsSent()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getRetransmittedPackets()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getTotalPacketsSent()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getUnackedPacketQueueSize()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getConnectedClients()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getResourceName()
		{
			throw new System.NotImplementedException();
		}
		public nMulticastStatus(nInterfaceStatus obj)
		{
		}
		public virtual string getMulticastName()
		{
			throw new System.NotImplementedException();
		}
	}
}
