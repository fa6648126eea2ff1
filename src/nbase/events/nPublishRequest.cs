using System;
using System.Collections.Generic;
using com.lanritro.foundation.io;
using nConsumeEvent = com.lanritro.nirvana.client.nConsumeEvent;
using nEventProperties = com.lanritro.nirvana.client.nEventProperties;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Publishes a batch of events to a channel (by unique id) as one transaction: the server stores
	/// all of them, in order, under consecutive event ids, or none. The reply is the same event with
	/// the ids the first and last event got.
	/// </summary>
	public class nPublishRequest : nSynchronous
	{
		private long myChannelId;
		private List<nConsumeEvent> myEvents = new List<nConsumeEvent>();
		private long myFirstEID = -1;
		private long myLastEID = -1;

		public nPublishRequest() : base(nId.PUBLISH_ID)
		{
		}

		public nPublishRequest(long channelId, List<nConsumeEvent> events) : this(nId.PUBLISH_ID, channelId, events)
		{
		}

		protected nPublishRequest(int id, long channelId, List<nConsumeEvent> events) : base(id)
		{
			myChannelId = channelId;
			myEvents = events;
		}

		public virtual long getChannelId()
		{
			return myChannelId;
		}

		public virtual List<nConsumeEvent> getEvents()
		{
			return myEvents;
		}

		public virtual long getLastEID()
		{
			return myLastEID;
		}

		/// <summary>
		/// Sets the result the server replies with.
		/// </summary>
		public virtual void setStoredRange(long firstEID, long lastEID)
		{
			myFirstEID = firstEID;
			myLastEID = lastEID;
		}

		/// <summary>
		/// Order: channel id, event batch (see nEventBatch), first and last stored event id.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myChannelId = eis.readLong();
			myEvents = nEventBatch.read(eis, false);
			myFirstEID = eis.readLong();
			myLastEID = eis.readLong();
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeLong(myChannelId);
			nEventBatch.write(eos, myEvents, false);
			eos.writeLong(myFirstEID);
			eos.writeLong(myLastEID);
		}
	}

	/// <summary>
	/// Wire form of a list of events in the client requests: int count, then per event [long event id
	/// when ids are carried], string tag, byte[] data, bool has-properties, [nEventProperties].
	/// </summary>
	internal static class nEventBatch
	{
		internal static void write(fEventOutputStream eos, List<nConsumeEvent> events, bool withIds)
		{
			eos.writeInt(events == null ? 0 : events.Count);
			if (events == null)
			{
				return;
			}
			foreach (nConsumeEvent evt in events)
			{
				if (withIds)
				{
					eos.writeLong(evt.getEventID());
				}
				eos.writeString(evt.getEventTag());
				eos.writeByteArray(evt.getEventData());
				nEventProperties props = evt.getProperties();
				eos.writeBoolean(props != null);
				if (props != null)
				{
					props.writeExternal(eos);
				}
			}
		}

		/// <param name="channelName">the channel name the events read are marked with</param>
		internal static List<nConsumeEvent> read(fEventInputStream eis, bool withIds, string channelName = null)
		{
			int count = eis.readInt();
			List<nConsumeEvent> events = new List<nConsumeEvent>(Math.Max(count, 0));
			for (int i = 0; i < count; i++)
			{
				long eid = withIds ? eis.readLong() : -1;
				string tag = eis.readString();
				byte[] data = eis.readByteArray();
				nEventProperties props = null;
				if (eis.readBoolean())
				{
					props = new nEventProperties();
					props.readExternal(eis);
				}
				events.Add(new nConsumeEvent(tag, data, props, eid, channelName));
			}
			return events;
		}
	}
}
