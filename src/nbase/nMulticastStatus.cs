using System;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// The multicast view of an "InterfaceStatus" record: bytes and packets sent are the record's sent
	/// bytes and writes, the rest its multicast counters.
	/// </summary>
	public class nMulticastStatus
	{
		private string myMulticastName;
		private int myBytesSent;
		private int myTotalPacketsSent;
		private int myResetsSent;
		private int myRetransmittedPackets;
		private int myUnackedPacketQueueSize;
		private int myConnectedClients;
		private string myResourceName;

		public nMulticastStatus(nInterfaceStatus obj)
		{
			myMulticastName = obj.Name;
			myBytesSent = (int) obj.getByteTX();
			myTotalPacketsSent = (int) obj.getWriteTotal();
			myResetsSent = obj.getResetsSent();
			myRetransmittedPackets = obj.getRetransmittedPackets();
			myUnackedPacketQueueSize = obj.getUnackedPacketQueueSize();
			myConnectedClients = obj.getConnectedClients();
			myResourceName = obj.getResourceName();
		}

		/// <summary>
		/// The multicast interface's name.
		/// </summary>
		public virtual string getMulticastName()
		{
			return myMulticastName;
		}

		public virtual int getBytesSent()
		{
			return myBytesSent;
		}

		public virtual int getTotalPacketsSent()
		{
			return myTotalPacketsSent;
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

		/// <summary>
		/// The multicast address the interface uses.
		/// </summary>
		public virtual string getResourceName()
		{
			return myResourceName;
		}
	}
}
