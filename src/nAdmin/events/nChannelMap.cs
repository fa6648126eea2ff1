/*
 * Carries a list of secure channels and an optional requested channel name. Each of the two parts
 * is framed by a presence boolean: writeExternal writes true followed by the data, or just false,
 * and readExternal reads the same sequence after the base part. For example, two channels and the
 * name "a" go out as true, 2, channel, channel, true, "a".
 */
using nSecureChannel = com.lanritro.nirvana.nbase.nSecureChannel;
using System.Collections;
using System;
using System.Runtime.CompilerServices;
using fBaseEventFactory = com.lanritro.foundation.io.fBaseEventFactory;
using fEventOutputStream = com.lanritro.foundation.io.fEventOutputStream;
using fDefaultSecureObject = com.lanritro.foundation.io.fDefaultSecureObject;
using fEventInputStream = com.lanritro.foundation.io.fEventInputStream;
using fCursor = com.lanritro.nirvana.nbase.events.fCursor;
using fCursorRange = com.lanritro.nirvana.nbase.events.fCursorRange;
using nEvent = com.lanritro.nirvana.nbase.events.nEvent;
using nEventFactory = com.lanritro.nirvana.nbase.events.nEventFactory;
using nSynchronous = com.lanritro.nirvana.nbase.events.nSynchronous;
namespace com.lanritro.nirvana.nAdmin.events
{
	public class nChannelMap:nSynchronous
	{

		/// <summary>
		/// Holds nSecureChannel entries. getChannels hands out this same list, so changes a caller
		/// makes show up in the next write.
		/// </summary>
		private  ArrayList myChannelList;
		/// <summary>
		/// Scratch variable that writeExternal reuses for each entry while writing.
		/// </summary>
		private  nSecureChannel myChannel;
		private string channelName;
		public override nEvent createInstance()
		{ 
			return new nChannelMap();
		}

		public nChannelMap():base(57)
		{
			myChannelList = new ArrayList();
		}

		public nChannelMap(string p_chanName):base(57)
		{
			myChannelList = new ArrayList();
			channelName = p_chanName;
		}

		public virtual void addChannel(nSecureChannel channel)
		{
			if (myChannelList == null)
			{
				myChannelList = new ArrayList();
			}
			myChannelList.Add(channel);
		}

		public virtual ArrayList getChannels()
		{
			return myChannelList;
		}

		public virtual string getRequestChannel()
		{
			return channelName;
		}

		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);
			bool value = ois.readBoolean();
			// When the presence flag is false the list is left as it was; for an instance from
			// createInstance that is the empty list from the constructor.
			if (value)
			{
				myChannelList = new ArrayList();
				int size = ois.readInt();
				for (int i = 0; i < size; i++)
				{
					// Each entry is read into a fresh nSecureChannel in stream order.
					nSecureChannel channel = new nSecureChannel();
					channel.readExternal(ois);
					myChannelList.Add(channel);
				}
			}
			value = ois.readBoolean();
			if (value)
			{
				channelName = ois.readString();
			}
			else
			{
				channelName = null;
			}
		}

		public override void writeExternal(fEventOutputStream oos)
		{
			base.writeExternal(oos);
			if (myChannelList != null)	
			{
				oos.writeBoolean(true);
				oos.writeInt(myChannelList.Count);
				for (int i = 0; i < myChannelList.Count; i++)
				{
					myChannel = (nSecureChannel) myChannelList[i];
					myChannel.writeExternal(oos);
				}
			}
			else
			{
				oos.writeBoolean(false);
			}
			if (channelName != null)
			{
				oos.writeBoolean(true);
				oos.writeString(channelName);
			}
			else
			{
				oos.writeBoolean(false);
			}
		}
	}
}
