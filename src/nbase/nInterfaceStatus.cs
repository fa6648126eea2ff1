using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// One record of the "InterfaceStatus" stream: the counters of an interface (by name). A multicast
	/// interface (name "multicast...") also carries the counters nMulticastStatus reads.
	/// </summary>
	public class nInterfaceStatus
	{
		private long myByteRX;
		private long myByteTX;
		private long myTotalConnections;
		private long myFailedConnections;
		private long myAuthTime;
		private long myExhaustedTime;
		private int myExhaustedCount;
		private int myIdleThreads;
		private int myReadBW;
		private int myWriteBW;
		private long myReadTotal;
		private long myWriteTotal;
		private bool myIsMulticast;
		private int myResetsSent;
		private int myRetransmittedPackets;
		private int myUnackedPacketQueueSize;
		private int myConnectedClients;
		private string myResourceName;

		public nInterfaceStatus()
		{
		}

		/// <param name="name">the interface's name</param>
		/// <param name="byteRX">bytes received</param>
		/// <param name="byteTX">bytes sent</param>
		/// <param name="totalConnections">connections accepted</param>
		/// <param name="failedConnections">connections refused or failed</param>
		/// <param name="authTime">time spent authenticating (ms)</param>
		/// <param name="exhaustedTime">time the accept threads were all busy (ms)</param>
		/// <param name="exhaustedCount">times the accept threads were all busy</param>
		/// <param name="idleThreads">accept threads now idle</param>
		/// <param name="readBW">read bandwidth (bytes/s)</param>
		/// <param name="writeBW">write bandwidth (bytes/s)</param>
		/// <param name="readTotal">reads (for multicast: packets received)</param>
		/// <param name="writeTotal">writes (for multicast: packets sent)</param>
		public nInterfaceStatus(string name, long byteRX, long byteTX, long totalConnections, long failedConnections, long authTime, long exhaustedTime,
			int exhaustedCount, int idleThreads, int readBW, int writeBW, long readTotal, long writeTotal)
		{
			Name = name;
			myByteRX = byteRX;
			myByteTX = byteTX;
			myTotalConnections = totalConnections;
			myFailedConnections = failedConnections;
			myAuthTime = authTime;
			myExhaustedTime = exhaustedTime;
			myExhaustedCount = exhaustedCount;
			myIdleThreads = idleThreads;
			myReadBW = readBW;
			myWriteBW = writeBW;
			myReadTotal = readTotal;
			myWriteTotal = writeTotal;
		}

		/// <summary>
		/// The interface's name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Adds the counters of a multicast interface.
		/// </summary>
		/// <param name="resetsSent">resets sent to the clients</param>
		/// <param name="retransmittedPackets">packets sent again</param>
		/// <param name="unackedPacketQueueSize">packets not yet acknowledged</param>
		/// <param name="connectedClients">clients now connected</param>
		/// <param name="resourceName">the multicast address it uses</param>
		public virtual void setMulticastStatus(int resetsSent, int retransmittedPackets, int unackedPacketQueueSize, int connectedClients, string resourceName)
		{
			myIsMulticast = true;
			myResetsSent = resetsSent;
			myRetransmittedPackets = retransmittedPackets;
			myUnackedPacketQueueSize = unackedPacketQueueSize;
			myConnectedClients = connectedClients;
			myResourceName = resourceName;
		}

		public virtual long getByteRX()
		{
			return myByteRX;
		}

		public virtual long getByteTX()
		{
			return myByteTX;
		}

		public virtual long getTotalConnections()
		{
			return myTotalConnections;
		}

		public virtual long getFailedConnections()
		{
			return myFailedConnections;
		}

		public virtual long getAuthTime()
		{
			return myAuthTime;
		}

		public virtual long getExhaustedTime()
		{
			return myExhaustedTime;
		}

		public virtual int getExhaustedCount()
		{
			return myExhaustedCount;
		}

		public virtual int getIdleThreads()
		{
			return myIdleThreads;
		}

		public virtual int getReadBW()
		{
			return myReadBW;
		}

		public virtual int getWriteBW()
		{
			return myWriteBW;
		}

		public virtual long getReadTotal()
		{
			return myReadTotal;
		}

		public virtual long getWriteTotal()
		{
			return myWriteTotal;
		}

		public virtual int getResetsSent()
		{
			return myResetsSent;
		}

		public virtual int getRetransmittedPackets()
		{
			return myRetransmittedPackets;
		}

		public virtual int getUnackedPacketQueueSize()
		{
			return myUnackedPacketQueueSize;
		}

		public virtual int getConnectedClients()
		{
			return myConnectedClients;
		}

		public virtual string getResourceName()
		{
			return myResourceName;
		}

		/// <summary>
		/// Order: name, the counters in constructor order, then a flag and, for multicast, resets,
		/// retransmitted, unacknowledged, connected clients, resource name.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream eos)
		{
			eos.writeString(Name);
			eos.writeLong(myByteRX);
			eos.writeLong(myByteTX);
			eos.writeLong(myTotalConnections);
			eos.writeLong(myFailedConnections);
			eos.writeLong(myAuthTime);
			eos.writeLong(myExhaustedTime);
			eos.writeInt(myExhaustedCount);
			eos.writeInt(myIdleThreads);
			eos.writeInt(myReadBW);
			eos.writeInt(myWriteBW);
			eos.writeLong(myReadTotal);
			eos.writeLong(myWriteTotal);
			eos.writeBoolean(myIsMulticast);
			if (myIsMulticast)
			{
				eos.writeInt(myResetsSent);
				eos.writeInt(myRetransmittedPackets);
				eos.writeInt(myUnackedPacketQueueSize);
				eos.writeInt(myConnectedClients);
				eos.writeString(myResourceName);
			}
		}

		public virtual void readExternal(fEventInputStream eis)
		{
			Name = eis.readString();
			myByteRX = eis.readLong();
			myByteTX = eis.readLong();
			myTotalConnections = eis.readLong();
			myFailedConnections = eis.readLong();
			myAuthTime = eis.readLong();
			myExhaustedTime = eis.readLong();
			myExhaustedCount = eis.readInt();
			myIdleThreads = eis.readInt();
			myReadBW = eis.readInt();
			myWriteBW = eis.readInt();
			myReadTotal = eis.readLong();
			myWriteTotal = eis.readLong();
			myIsMulticast = eis.readBoolean();
			if (myIsMulticast)
			{
				myResetsSent = eis.readInt();
				myRetransmittedPackets = eis.readInt();
				myUnackedPacketQueueSize = eis.readInt();
				myConnectedClients = eis.readInt();
				myResourceName = eis.readString();
			}
		}
	}
}
