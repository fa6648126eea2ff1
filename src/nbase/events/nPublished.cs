using System;
using com.lanritro.foundation.io;
using nEventProperties = com.lanritro.nirvana.client.nEventProperties;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// An event on a channel (the attributes id): its event id, tag, data and properties. With
	/// attributes id 0 it is an event of the session's data stream.
	/// </summary>
	public class nPublished : nCachedChannelAttributes
	{
		private long myEID;
		private string myTag;
		private byte[] myData;
		private nEventProperties myProperties;

		public nPublished()
		{
		}

		/// <param name="channelAttributesId">the unique id of the channel (0 for the data stream)</param>
		/// <param name="eid">the event's id in the channel</param>
		/// <param name="tag">the event's tag, or null</param>
		/// <param name="data">the event's data, or null</param>
		/// <param name="properties">the event's properties, or null</param>
		public nPublished(long channelAttributesId, long eid, string tag, byte[] data, nEventProperties properties) : base(nId.PUBLISHED_ID, channelAttributesId)
		{
			myEID = eid;
			myTag = tag;
			myData = data;
			myProperties = properties;
		}

		/// <summary>
		/// The same event under another event id (as nStatusEvent or nPublishedJoin).
		/// </summary>
		public nPublished(int id, nPublished request) : base(id, request.getChannelAttributesId())
		{
			myEID = request.myEID;
			myTag = request.myTag;
			myData = request.myData;
			myProperties = request.myProperties;
		}

		public virtual long getEID()
		{
			return myEID;
		}

		public virtual string getTag()
		{
			return myTag;
		}

		public virtual byte[] getData()
		{
			return myData;
		}

		public virtual nEventProperties getProperties()
		{
			return myProperties;
		}

		/// <summary>
		/// Order after the channel id: event id, tag, data, then a flag and the properties when there
		/// are any.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myEID = eis.readLong();
			myTag = eis.readString();
			myData = eis.readByteArray();
			myProperties = null;
			if (eis.readBoolean())
			{
				myProperties = new nEventProperties();
				myProperties.readExternal(eis);
			}
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeLong(myEID);
			eos.writeString(myTag);
			eos.writeByteArray(myData);
			eos.writeBoolean(myProperties != null);
			if (myProperties != null)
			{
				myProperties.writeExternal(eos);
			}
		}
	}
}
