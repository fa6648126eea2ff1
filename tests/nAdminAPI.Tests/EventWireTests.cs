using System.Collections;
using System.IO;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase;
using Xunit;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// Status records as the status stream carries them: the stand-in counts nothing for many of
	/// these counters, so the job tests cannot tell one from another.
	/// </summary>
	public class EventWireTests
	{
		[Fact]
		public void StatusRecordsKeepTheCountersTheNodesRead()
		{
			nInterfaceStatus multicast = new nInterfaceStatus("multicast1", 10, 2000, 4, 1, 5, 6, 2, 3, 100, 200, 30, 40);
			multicast.setMulticastStatus(7, 8, 9, 2, "239.0.0.1");
			MemoryStream ms = new MemoryStream();
			fEventOutputStream eos = new fEventOutputStream(ms);
			new nChannelStatus(77L, 9L, 3L, 1024L, 80, 0.5f, 2L, 10L, 20L, 30L, new ArrayList { "/a:/b@east>4" }).writeExternal(eos);
			multicast.writeExternal(eos);
			ms.Position = 0;
			fEventInputStream eis = new fEventInputStream(ms);
			nChannelStatus channel = new nChannelStatus();
			channel.readExternal(eis);
			com.lanritro.nirvana.nbase.nInterfaceStatus iface = new com.lanritro.nirvana.nbase.nInterfaceStatus();
			iface.readExternal(eis);

			Assert.Equal(ms.Length, ms.Position);
			Assert.Equal(77L, channel.getUniqueId());
			Assert.Equal(0.5f, channel.getCacheHitRatio());
			Assert.Equal(30L, channel.getTotalConsumed());
			Assert.Equal("/a:/b@east>4", Assert.Single(channel.getJoins()));
			nMulticastStatus mstatus = new nMulticastStatus(iface);
			Assert.Equal("multicast1", mstatus.getMulticastName());
			Assert.Equal(2000, mstatus.getBytesSent());
			Assert.Equal(40, mstatus.getTotalPacketsSent());
			Assert.Equal(9, mstatus.getUnackedPacketQueueSize());
			Assert.Equal("239.0.0.1", mstatus.getResourceName());
		}
	}
}
