/*
 * Holds a multicast driver's settings as 23 plain fields after the shared driver fields. The
 * setters store values without any range or consistency check. The string-name tables, mode
 * constants and use bits give meaning to the byte-valued settings. writeExternal and readExternal
 * move every field in one fixed order and with fixed widths: 15 ints, 5 bytes, one string, one
 * long and one short. A new config has a null address, a mode of sNackMode and zero in every other
 * numeric field until setters or readExternal change them.
 */
using System;
using com.lanritro.foundation.io;

namespace com.lanritro.foundation.drivers.configuration
{
	/// <summary>
	/// Configuration of a multicast driver ("multicast"): the group address and the window, packet,
	/// peak-detection, security and use settings that nMulticastConfiguration edits. The signature type
	/// and encryption level are indexes into sDigestNames and sEncryptionName; the use is a set of the
	/// s*Use bits; the mode is one of sAckMode, sNackMode, sBroadcast (consecutive, in that order).
	/// </summary>
	public class fMulticastConfig : fDriverConfig
	{
		/// <summary>Names of the packet signature (CRC) types, indexed by signature type.</summary>
		public static readonly string[] sDigestNames = { "None", "MD5", "SHA1", "SHA256" };
		/// <summary>Names of the encryption levels, indexed by encryption level.</summary>
		public static readonly string[] sEncryptionName = { "None", "AES128", "AES192", "AES256" };

		/// <summary>
		/// The three mode values are 0, 1 and 2. setMode stores any byte, so values outside these
		/// three are not rejected here.
		/// </summary>
		public static readonly byte sAckMode = 0;
		public static readonly byte sNackMode = 1;
		public static readonly byte sBroadcast = 2;

		/// <summary>
		/// The use values are separate powers of two so they can be combined with OR. For example,
		/// cluster plus channel use is 1 | 8 = 9, and testing (9 &amp; sChannelUse) != 0 finds
		/// channel use.
		/// </summary>
		public static readonly byte sClusterUse = 1;
		public static readonly byte sDataGroupUse = 2;
		public static readonly byte sStatusUpdateUse = 4;
		public static readonly byte sChannelUse = 8;

		/// <summary>
		/// Null until setMulticastAddress or readExternal sets it.
		/// </summary>
		private string myMulticastAddress;
		private int myOutstandingPacketsQueueSize;
		private int myAckWindowSize;
		private int myUnAckedWindowSize;
		private int myRotateEncryptionKeyCount;
		private int myRotateEncryptionKeyTime;
		/// <summary>
		/// Stored as a byte index into sDigestNames, which has four entries (0 to 3).
		/// setSignatureType does not check the range, so a stored 4 would make sDigestNames[4]
		/// throw IndexOutOfRangeException.
		/// </summary>
		private byte mySignatureType;
		/// <summary>
		/// Indexes sEncryptionName (0 to 3) in the same way, with the same lack of a range check.
		/// </summary>
		private byte myEncryptionLevel;
		private int myFlushInterval;
		private int myKeepAliveTime;
		private int myMaxOutstandingPackets;
		private int myPeakTime;
		private int myPeakTimeIntervals;
		private int myPeakTimeDelay;
		private int myPeakTimeThreshold;
		/// <summary>
		/// Holds an OR of the s*Use bits; zero means no use bit is set.
		/// </summary>
		private byte myMulticastUse;
		private int myPacketSize;
		private byte myQOS;
		private int myAdapterBufferSize;
		private int myUniqueSessionIdSize;
		private long myClientEstablishmentTimeout;
		private short myTTL;
		/// <summary>
		/// The only field with a non-zero default. A new config is in sNackMode (1) until setMode
		/// or readExternal changes it.
		/// </summary>
		private byte myMode = sNackMode;

		public fMulticastConfig()
		{
		}

		public fMulticastConfig(string name, string adapter, int port) : base(name, adapter, port)
		{
		}

		public override int getType()
		{
			return fConstants.sMulticastType;
		}

		public virtual string getMulticastAddress()
		{
			return myMulticastAddress;
		}

		public virtual void setMulticastAddress(string multicastAddress)
		{
			myMulticastAddress = multicastAddress;
		}

		public virtual int getOutstandingPacketsQueueSize()
		{
			return myOutstandingPacketsQueueSize;
		}

		public virtual void setOutstandingPacketsQueueSize(int outstandingPacketsQueueSize)
		{
			myOutstandingPacketsQueueSize = outstandingPacketsQueueSize;
		}

		public virtual int getAckWindowSize()
		{
			return myAckWindowSize;
		}

		public virtual void setAckWindowSize(int ackWindowSize)
		{
			myAckWindowSize = ackWindowSize;
		}

		public virtual int getUnAckedWindowSize()
		{
			return myUnAckedWindowSize;
		}

		public virtual void setUnAckedWindowSize(int serverUnAckedWindowSize)
		{
			myUnAckedWindowSize = serverUnAckedWindowSize;
		}

		public virtual int getRotateEncryptionKeyCount()
		{
			return myRotateEncryptionKeyCount;
		}

		public virtual void setRotateEncryptionKeyCount(int rotateEncryptionKeyCount)
		{
			myRotateEncryptionKeyCount = rotateEncryptionKeyCount;
		}

		public virtual int getRotateEncryptionKeyTime()
		{
			return myRotateEncryptionKeyTime;
		}

		public virtual void setRotateEncryptionKeyTime(int rotateEncryptionKeyTime)
		{
			myRotateEncryptionKeyTime = rotateEncryptionKeyTime;
		}

		/// <summary>
		/// Index into sDigestNames.
		/// </summary>
		public virtual byte getSignatureType()
		{
			return mySignatureType;
		}

		public virtual void setSignatureType(byte cRCType)
		{
			mySignatureType = cRCType;
		}

		/// <summary>
		/// Index into sEncryptionName.
		/// </summary>
		public virtual byte getEncryptionLevel()
		{
			return myEncryptionLevel;
		}

		/// <summary>
		/// Stores the level without checking it against the four entries of sEncryptionName.
		/// </summary>
		public virtual void setsEncryptionLevel(byte encryptionLevel)
		{
			myEncryptionLevel = encryptionLevel;
		}

		public virtual int getFlushInterval()
		{
			return myFlushInterval;
		}

		public virtual void setFlushInterval(int flusherInterval)
		{
			myFlushInterval = flusherInterval;
		}

		public virtual int getKeepAliveTime()
		{
			return myKeepAliveTime;
		}

		public virtual void setKeepAliveTime(int keepAliveInterval)
		{
			myKeepAliveTime = keepAliveInterval;
		}

		public virtual int getMaxOutstandingPackets()
		{
			return myMaxOutstandingPackets;
		}

		public virtual void setMaxOutstandingPackets(int maxOutstandingPackets)
		{
			myMaxOutstandingPackets = maxOutstandingPackets;
		}

		public virtual int getPeakTime()
		{
			return myPeakTime;
		}

		public virtual void setPeakTime(int peakTime)
		{
			myPeakTime = peakTime;
		}

		public virtual int getPeakTimeIntervals()
		{
			return myPeakTimeIntervals;
		}

		public virtual void setPeakTimeIntervals(int peakTimeIntervals)
		{
			myPeakTimeIntervals = peakTimeIntervals;
		}

		public virtual int getPeakTimeDelay()
		{
			return myPeakTimeDelay;
		}

		public virtual void setPeakTimeDelay(int peakTimeDelay)
		{
			myPeakTimeDelay = peakTimeDelay;
		}

		public virtual int getPeakTimeThreshold()
		{
			return myPeakTimeThreshold;
		}

		public virtual void setPeakTimeThreshold(int peakTimeThreshold)
		{
			myPeakTimeThreshold = peakTimeThreshold;
		}

		/// <summary>
		/// A set of the s*Use bits.
		/// </summary>
		public virtual byte getMulticastUse()
		{
			return myMulticastUse;
		}

		/// <summary>
		/// Accepts any byte, including bits that no s*Use constant defines.
		/// </summary>
		public virtual void setMulticastUse(byte multicastUse)
		{
			myMulticastUse = multicastUse;
		}

		public virtual int getPacketSize()
		{
			return myPacketSize;
		}

		public virtual void setPacketSize(int packetSize)
		{
			myPacketSize = packetSize;
		}

		/// <summary>
		/// The traffic class of the outgoing packets.
		/// </summary>
		public virtual byte getQOS()
		{
			return myQOS;
		}

		public virtual void setQOS(byte qOS)
		{
			myQOS = qOS;
		}

		public virtual int getAdapeterBufferSize()
		{
			return myAdapterBufferSize;
		}

		public virtual void setAdapterBufferSize(int adapterBufferSize)
		{
			myAdapterBufferSize = adapterBufferSize;
		}

		public virtual int getUniqueSessionIdSize()
		{
			return myUniqueSessionIdSize;
		}

		public virtual void setUniqueSessionIdSize(int uniqueSessionIDSize)
		{
			myUniqueSessionIdSize = uniqueSessionIDSize;
		}

		public virtual long getClientEstablishmentTimeout()
		{
			return myClientEstablishmentTimeout;
		}

		public virtual void setClientEstablishmentTimeout(long clientEstablishmentTimeout)
		{
			myClientEstablishmentTimeout = clientEstablishmentTimeout;
		}

		public virtual short getTTL()
		{
			return myTTL;
		}

		/// <summary>
		/// The TTL is a short, and writeExternal writes it as a short, so a change of type here
		/// would also change the wire layout.
		/// </summary>
		public virtual void setTTL(short tTL)
		{
			myTTL = tTL;
		}

		/// <summary>
		/// One of sAckMode, sNackMode, sBroadcast.
		/// </summary>
		public virtual byte getMode()
		{
			return myMode;
		}

		public virtual void setMode(byte mode)
		{
			myMode = mode;
		}

		/// <summary>
		/// After the shared driver fields, every multicast setting in declaration order, the mode last.
		/// </summary>
		public override void writeExternal(fEventOutputStream oos)
		{
			// The shared driver fields come first, then the multicast fields. readExternal must
			// consume them in exactly this sequence.
			base.writeExternal(oos);
			oos.writeString(myMulticastAddress);
			// Each write call's width is part of the layout. The queue size and the window and
			// key-rotation settings are ints, and the signature type and encryption level follow
			// as single bytes.
			oos.writeInt(myOutstandingPacketsQueueSize);
			oos.writeInt(myAckWindowSize);
			oos.writeInt(myUnAckedWindowSize);
			oos.writeInt(myRotateEncryptionKeyCount);
			oos.writeInt(myRotateEncryptionKeyTime);
			oos.writeByte(mySignatureType);
			oos.writeByte(myEncryptionLevel);
			oos.writeInt(myFlushInterval);
			oos.writeInt(myKeepAliveTime);
			oos.writeInt(myMaxOutstandingPackets);
			oos.writeInt(myPeakTime);
			oos.writeInt(myPeakTimeIntervals);
			oos.writeInt(myPeakTimeDelay);
			oos.writeInt(myPeakTimeThreshold);
			// The use bits, the QOS and the mode are also single bytes, so values up to 255 fit.
			oos.writeByte(myMulticastUse);
			oos.writeInt(myPacketSize);
			oos.writeByte(myQOS);
			oos.writeInt(myAdapterBufferSize);
			oos.writeInt(myUniqueSessionIdSize);
			// The establishment timeout is the only 8-byte value, followed by the 2-byte TTL.
			oos.writeLong(myClientEstablishmentTimeout);
			oos.writeShort(myTTL);
			// The mode is written last. A new field must be added at the same position in both
			// writeExternal and readExternal.
			oos.writeByte(myMode);
		}

		public override void readExternal(fEventInputStream ois)
		{
			// Reads in the same order and with the same widths as writeExternal. Reading one int
			// as a long, or skipping a field, shifts every value after it.
			base.readExternal(ois);
			myMulticastAddress = ois.readString();
			myOutstandingPacketsQueueSize = ois.readInt();
			myAckWindowSize = ois.readInt();
			myUnAckedWindowSize = ois.readInt();
			myRotateEncryptionKeyCount = ois.readInt();
			myRotateEncryptionKeyTime = ois.readInt();
			mySignatureType = ois.readByte();
			myEncryptionLevel = ois.readByte();
			myFlushInterval = ois.readInt();
			myKeepAliveTime = ois.readInt();
			myMaxOutstandingPackets = ois.readInt();
			myPeakTime = ois.readInt();
			myPeakTimeIntervals = ois.readInt();
			myPeakTimeDelay = ois.readInt();
			myPeakTimeThreshold = ois.readInt();
			myMulticastUse = ois.readByte();
			myPacketSize = ois.readInt();
			myQOS = ois.readByte();
			myAdapterBufferSize = ois.readInt();
			myUniqueSessionIdSize = ois.readInt();
			myClientEstablishmentTimeout = ois.readLong();
			myTTL = ois.readShort();
			// Replaces the sNackMode default with the mode the sender wrote.
			myMode = ois.readByte();
		}
	}
}
