using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// One record of the "ConnectionStatus" stream: the traffic counters of a connection (by id).
	/// </summary>
	public class nConnectionStatus
	{
		private string myId;
		private int myQueueSize;
		private long myUptime;
		private long mySentBytes;
		private long mySentTime;
		private long mySentCount;
		private int mySentEventId;
		private long myReceivedBytes;
		private long myReceivedTime;
		private long myReceivedCount;
		private int myReceivedEventId;
		private int myLatency;

		public nConnectionStatus()
		{
		}

		/// <param name="id">the connection's id</param>
		/// <param name="queueSize">the events waiting to be sent to it</param>
		/// <param name="uptime">how long it has been connected (ms)</param>
		/// <param name="sentBytes">bytes sent to it</param>
		/// <param name="sentTime">when the last event was sent (ms)</param>
		/// <param name="sentCount">events sent to it</param>
		/// <param name="sentEventId">the id of the last event sent</param>
		/// <param name="receivedBytes">bytes received from it</param>
		/// <param name="receivedTime">when the last event was received (ms)</param>
		/// <param name="receivedCount">events received from it</param>
		/// <param name="receivedEventId">the id of the last event received</param>
		/// <param name="latency">its round-trip latency (ms)</param>
		public nConnectionStatus(string id, int queueSize, long uptime, long sentBytes, long sentTime, long sentCount, int sentEventId,
			long receivedBytes, long receivedTime, long receivedCount, int receivedEventId, int latency)
		{
			myId = id;
			myQueueSize = queueSize;
			myUptime = uptime;
			mySentBytes = sentBytes;
			mySentTime = sentTime;
			mySentCount = sentCount;
			mySentEventId = sentEventId;
			myReceivedBytes = receivedBytes;
			myReceivedTime = receivedTime;
			myReceivedCount = receivedCount;
			myReceivedEventId = receivedEventId;
			myLatency = latency;
		}

		public virtual string getId()
		{
			return myId;
		}

		public virtual int getQueueSize()
		{
			return myQueueSize;
		}

		public virtual long getUptime()
		{
			return myUptime;
		}

		public virtual long getSentBytes()
		{
			return mySentBytes;
		}

		public virtual long getSentTime()
		{
			return mySentTime;
		}

		public virtual long getSentCount()
		{
			return mySentCount;
		}

		public virtual int getSentEventId()
		{
			return mySentEventId;
		}

		public virtual long getReceivedBytes()
		{
			return myReceivedBytes;
		}

		public virtual long getReceivedTime()
		{
			return myReceivedTime;
		}

		public virtual long getReceivedCount()
		{
			return myReceivedCount;
		}

		public virtual int getReceivedEventId()
		{
			return myReceivedEventId;
		}

		public virtual int getLatency()
		{
			return myLatency;
		}

		/// <summary>
		/// Order: id, queue size, uptime, sent bytes/time/count/event id, received bytes/time/count/event
		/// id, latency.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream outputStream)
		{
			outputStream.writeString(myId);
			outputStream.writeInt(myQueueSize);
			outputStream.writeLong(myUptime);
			outputStream.writeLong(mySentBytes);
			outputStream.writeLong(mySentTime);
			outputStream.writeLong(mySentCount);
			outputStream.writeInt(mySentEventId);
			outputStream.writeLong(myReceivedBytes);
			outputStream.writeLong(myReceivedTime);
			outputStream.writeLong(myReceivedCount);
			outputStream.writeInt(myReceivedEventId);
			outputStream.writeInt(myLatency);
		}

		public virtual void readExternal(fEventInputStream inputStream)
		{
			myId = inputStream.readString();
			myQueueSize = inputStream.readInt();
			myUptime = inputStream.readLong();
			mySentBytes = inputStream.readLong();
			mySentTime = inputStream.readLong();
			mySentCount = inputStream.readLong();
			mySentEventId = inputStream.readInt();
			myReceivedBytes = inputStream.readLong();
			myReceivedTime = inputStream.readLong();
			myReceivedCount = inputStream.readLong();
			myReceivedEventId = inputStream.readInt();
			myLatency = inputStream.readInt();
		}
	}
}
