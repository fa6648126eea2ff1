/*
 * Writes status, cluster, security, durable and remote-interest records with writeExternal and
 * reads them into fresh objects with readExternal or readEntry. It then checks the field values
 * and that the stream is fully consumed. The cluster test also edits the written bytes by hand, to
 * check that an event read from them writes back byte for byte.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.lanritro.foundation.drivers.configuration;
using com.lanritro.foundation.io;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nAdmin.events;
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
			// Arguments are positional. The second, 2000, is read back as getBytesSent and the
			// last, 40, as getTotalPacketsSent. In setMulticastStatus the third argument, 9,
			// becomes getUnackedPacketQueueSize, and the address becomes the resource name.
			nInterfaceStatus multicast = new nInterfaceStatus("multicast1", 10, 2000, 4, 1, 5, 6, 2, 3, 100, 200, 30, 40);
			multicast.setMulticastStatus(7, 8, 9, 2, "239.0.0.1");
			MemoryStream ms = new MemoryStream();
			fEventOutputStream eos = new fEventOutputStream(ms);
			// The first argument, 77, is read back as the unique id, the sixth, 0.5f, as the cache
			// hit ratio, and the tenth, 30, as the total consumed.
			new nChannelStatus(77L, 9L, 3L, 1024L, 80, 0.5f, 2L, 10L, 20L, 30L, new ArrayList { "/a:/b@east>4" }).writeExternal(eos);
			multicast.writeExternal(eos);
			ms.Position = 0;
			fEventInputStream eis = new fEventInputStream(ms);
			nChannelStatus channel = new nChannelStatus();
			channel.readExternal(eis);
			// The record written by the admin-side nInterfaceStatus is read into the nbase type,
			// which nMulticastStatus then wraps.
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

		/// <summary>
		/// write and read go through a plain byte array, so a test can edit the bytes between them.
		/// </summary>
		private static byte[] write(nClusterEvent evt)
		{
			MemoryStream ms = new MemoryStream();
			evt.writeExternal(new fEventOutputStream(ms));
			return ms.ToArray();
		}

		private static nClusterEvent read(byte[] data)
		{
			nClusterEvent evt = new nClusterEvent();
			evt.readExternal(new fEventInputStream(new MemoryStream(data)));
			return evt;
		}

		[Fact]
		public void ClusterEventsForwardedOrCopiedAreWrittenAsTheyWereRead()
		{
			// another member's status, as a realm forwards it: written again, it reads the same
			nLatticeMember remote = new nLatticeMember("here", new nClusterMember("there", true), null, null);
			remote.add(new nLatticeEntry("there", true));
			remote.setOffline();
			nClusterEvent status = new nClusterEvent(nClusterEvent.sStatus, remote);
			status.setRemoteId("con1");
			status.setClusterRequestId(4);
			byte[] sent = write(status);
			// the same event as a realm sends it with its unique realm byte (flag 0x400, last field)
			sent[10] |= 0x04;
			// The received copy is the sent bytes plus one trailing byte, 7. Writing the event
			// read from it must reproduce all of received, extra byte included, so a read that
			// dropped the flag or the byte would fail the comparison.
			byte[] received = new byte[sent.Length + 1];
			sent.CopyTo(received, 0);
			received[sent.Length] = 7;
			nClusterEvent forwarded = read(received);
			// 3 is the state the member had after setOffline, and it must survive the read.
			Assert.Equal(3, forwarded.getUpdate().getState());
			Assert.Equal(received, write(forwarded));

			fMulticastConfig config = new fMulticastConfig("multicast1", "0.0.0.0", 9000);
			config.setMulticastAddress("239.0.0.2");
			// The event made by the copy constructor is written and read, so the multicast address
			// and port must survive both the copy and the wire.
			nClusterEvent copy = read(write(new nClusterEvent(new nClusterEvent(config))));
			Assert.Equal("239.0.0.2", copy.getConfig().getMulticastAddress());
			Assert.Equal(9000, copy.getConfig().getPort());
		}

		[Fact]
		public void SecurityDurableAndRemoteInterestRecordsReadBackWorkAsTheWrittenOnes()
		{
			MemoryStream ms = new MemoryStream();
			fEventOutputStream eos = new fEventOutputStream(ms);
			// The null string argument is written as well, and the ACL entry's subject and
			// privilege must still read back.
			new nSecurityEvent(51, (string) null, new fAclEntry(new fSubject("single@box"), 6)).writeExternal(eos);
			new nNamedSubscriber("durable1", 0, 5, null, false, 10, false, true).writeExternal(eos);
			nRemoteInterestEntry entry = new nRemoteInterestEntry("/a/channel", true, false);
			entry.writeExternal(eos);
			ms.Position = 0;
			fEventInputStream eis = new fEventInputStream(ms);
			nSecurityEvent security = new nSecurityEvent();
			security.readExternal(eis);
			nNamedSubscriber durable = new nNamedSubscriber();
			durable.readExternal(eis);
			nRemoteInterestEntry back = nRemoteInterestEntry.readEntry(eis);

			Assert.Equal("single@box", security.getAclEntry().getSubject().getName());
			Assert.Equal(6, security.getAclEntry().getPriv());
			// After one priority is added, the read subscriber must hold exactly one entry, so its
			// queue reads back empty and usable.
			durable.addPriority("first");
			Assert.Single(durable.getPriorityQueue());
			// The HashSet lookup passes only if the read entry matches the written one in both
			// hash code and Equals.
			Assert.Contains(back, new HashSet<nRemoteInterestEntry> { entry });
		}
	}
}
