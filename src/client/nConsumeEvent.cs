using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// One event of a channel, a queue or the data stream: a tag, the data bytes and optional
	/// properties. Events a caller builds (to publish or push) have no event id until the server
	/// stores them; events received carry the id the server gave them and the channel they came from.
	/// </summary>
	public class nConsumeEvent
	{
		private readonly string myTag;
		private readonly byte[] myData;
		private nEventProperties myProperties;
		private readonly long myEventId;
		private readonly string myChannelName;

		/// <summary>
		/// An event to publish or push.
		/// </summary>
		public nConsumeEvent(string tag, byte[] data) : this(tag, data, null, -1, null)
		{
		}

		/// <summary>
		/// An event as received from the server.
		/// </summary>
		public nConsumeEvent(string tag, byte[] data, nEventProperties properties, long eventId, string channelName)
		{
			myTag = tag;
			myData = data;
			myProperties = properties;
			myEventId = eventId;
			myChannelName = channelName;
		}

		public virtual string getEventTag()
		{
			return myTag;
		}

		public virtual byte[] getEventData()
		{
			return myData;
		}

		/// <summary>
		/// The properties, or null when the event has none.
		/// </summary>
		public virtual nEventProperties getProperties()
		{
			return myProperties;
		}

		/// <summary>
		/// The id the server stored the event under; -1 for an event not received from the server.
		/// </summary>
		public virtual long getEventID()
		{
			return myEventId;
		}

		/// <summary>
		/// The name of the channel or queue the event came from; null for the data stream and for
		/// events built by the caller.
		/// </summary>
		public virtual string getChannelName()
		{
			return myChannelName;
		}
	}
}
