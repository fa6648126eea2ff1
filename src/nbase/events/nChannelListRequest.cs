using System;
using System.Collections.Generic;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Asks for the attributes of the realm's channels (and, when asked, its queues). The reply is the
	/// same event carrying the list.
	/// </summary>
	public class nChannelListRequest : nSynchronous
	{
		private bool myIncludeQueues;
		private List<nChannelAttributes> myChannels = new List<nChannelAttributes>();

		public nChannelListRequest() : base(nId.CHANNEL_LIST_ID)
		{
		}

		public nChannelListRequest(bool includeQueues) : base(nId.CHANNEL_LIST_ID)
		{
			myIncludeQueues = includeQueues;
		}

		/// <summary>
		/// The reply to a request: the stores found.
		/// </summary>
		public nChannelListRequest(nChannelListRequest request, List<nChannelAttributes> channels) : base(nId.CHANNEL_LIST_ID, request.getRequestId())
		{
			myIncludeQueues = request.myIncludeQueues;
			myChannels = channels;
		}

		public virtual bool includeQueues()
		{
			return myIncludeQueues;
		}

		public virtual List<nChannelAttributes> getChannels()
		{
			return myChannels;
		}

		/// <summary>
		/// Order: include-queues flag, int count, the attributes (a request has count 0).
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myIncludeQueues = eis.readBoolean();
			int count = eis.readInt();
			myChannels = new List<nChannelAttributes>(Math.Max(count, 0));
			for (int i = 0; i < count; i++)
			{
				nChannelAttributes attr = new nChannelAttributes();
				attr.readExternal(eis);
				myChannels.Add(attr);
			}
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeBoolean(myIncludeQueues);
			eos.writeInt(myChannels == null ? 0 : myChannels.Count);
			if (myChannels != null)
			{
				foreach (nChannelAttributes attr in myChannels)
				{
					attr.writeExternal(eos);
				}
			}
		}
	}
}
