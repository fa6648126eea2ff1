// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.drivers.configuration
{
	public class fMulticastConfig : global::com.lanritro.foundation.drivers.configuration.fDriverConfig
	{
		public virtual void writeExternal(global::com.lanritro.foundation.io.fEventOutputStream oos)
		{
			throw new System.NotImplementedException();
		}
		public virtual void readExternal(global::com.lanritro.foundation.io.fEventInputStream ois)
		{
			throw new System.NotImplementedException();
		}
		public static string[] sDigestNames;
		public static string[] sEncryptionName;
		public virtual string getMulticastAddress()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getAckWindowSize()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getUnAckedWindowSize()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getRotateEncryptionKeyCount()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getRotateEncryptionKeyTime()
		{
			throw new System.NotImplementedException();
		}
		public virtual byte getSignatureType()
		{
			throw new System.NotImplementedException();
		}
		public virtual byte getEncryptionLevel()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getFlushInterval()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getKeepAliveTime()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getMaxOutstandingPackets()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getPeakTime()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getPeakTimeIntervals()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getPeakTimeDelay()
		{
			throw new System.NotImplementedException();
		}
		public virtual byte getMulticastUse()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getPeakTimeThreshold()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getPacketSize()
		{
			throw new System.NotImplementedException();
		}
		public virtual byte getQOS()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getAdapeterBufferSize()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getUniqueSessionIdSize()
		{
			throw new System.NotImplementedException();
		}
		public virtual long getClientEstablishmentTimeout()
		{
			throw new System.NotImplementedException();
		}
		public virtual int getOutstandingPacketsQueueSize()
		{
			throw new System.NotImplementedException();
		}
		public virtual short getTTL()
		{
			throw new System.NotImplementedException();
		}
		public static byte sAckMode;
		public static byte sBroadcast;
		public static byte sClusterUse;
		public static byte sDataGroupUse;
		public static byte sStatusUpdateUse;
		public static byte sChannelUse;
		public virtual void setMulticastAddress(string multicastAddress)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setOutstandingPacketsQueueSize(int outstandingPacketsQueueSize)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setAckWindowSize(int ackWindowSize)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setUnAckedWindowSize(int serverUnAckedWindowSize)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setRotateEncryptionKeyCount(int rotateEncryptionKeyCount)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setRotateEncryptionKeyTime(int rotateEncryptionKeyTime)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setSignatureType(byte cRCType)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setsEncryptionLevel(byte encryptionLevel)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setFlushInterval(int flusherInterval)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setKeepAliveTime(int keepAliveInterval)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setMaxOutstandingPackets(int maxOutstandingPackets)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setPeakTime(int peakTime)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setPeakTimeIntervals(int peakTimeIntervals)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setPeakTimeDelay(int peakTimeDelay)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setPeakTimeThreshold(int peakTimeThreshold)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setMulticastUse(byte multicastUse)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setPacketSize(int packetSize)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setQOS(byte qOS)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setUniqueSessionIdSize(int uniqueSessionIDSize)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setClientEstablishmentTimeout(long clientEstablishmentTimeout)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setTTL(short tTL)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setMode(byte mode)
		{
			throw new System.NotImplementedException();
		}
		public static byte sNackMode;
		public fMulticastConfig()
		{
		}
		public fMulticastConfig(string name, string adapter, int port) : base(name, adapter, port)
		{
		}
		public virtual void setAdapterBufferSize(int adapterBufferSize)
		{
			throw new System.NotImplementedException();
		}
	}
}
