using System;
using System.Collections.Generic;
using com.lanritro.foundation.io;
using nJoinInformation = com.lanritro.nirvana.client.nJoinInformation;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Asks for the joins from a channel (by unique id). The reply is the same event with one entry per
	/// join: the destination's name ("name@realm" for one in another realm), selector, hop count,
	/// allow-purge and archival flags.
	/// </summary>
	public class nJoinInfoRequest : nSynchronous
	{
		private long myChannelId;
		private List<nJoinInformation> myJoins = new List<nJoinInformation>();

		public nJoinInfoRequest() : base(nId.JOIN_INFO_ID)
		{
		}

		public nJoinInfoRequest(long channelId) : base(nId.JOIN_INFO_ID)
		{
			myChannelId = channelId;
		}

		public virtual long getChannelId()
		{
			return myChannelId;
		}

		public virtual List<nJoinInformation> getJoins()
		{
			return myJoins;
		}

		public virtual void setJoins(List<nJoinInformation> joins)
		{
			myJoins = joins;
		}

		/// <summary>
		/// Order: channel id, int count, per join: string destination, string selector, int hop count,
		/// bool allow purge, bool archival.
		/// </summary>
		public override void performRead(fEventInputStream eis)
		{
			base.performRead(eis);
			myChannelId = eis.readLong();
			int count = eis.readInt();
			myJoins = new List<nJoinInformation>(Math.Max(count, 0));
			for (int i = 0; i < count; i++)
			{
				string destination = eis.readString();
				string selector = eis.readString();
				int hopCount = eis.readInt();
				bool allowPurge = eis.readBoolean();
				bool archival = eis.readBoolean();
				myJoins.Add(new nJoinInformation(destination, selector, hopCount, allowPurge, archival));
			}
		}

		public override void performWrite(fEventOutputStream eos)
		{
			base.performWrite(eos);
			eos.writeLong(myChannelId);
			eos.writeInt(myJoins == null ? 0 : myJoins.Count);
			if (myJoins != null)
			{
				foreach (nJoinInformation join in myJoins)
				{
					eos.writeString(join.getDestination());
					eos.writeString(join.getSelector());
					eos.writeInt(join.getHopCount());
					eos.writeBoolean(join.allowPurgeRequests());
					eos.writeBoolean(join.isArchival());
				}
			}
		}
	}
}
