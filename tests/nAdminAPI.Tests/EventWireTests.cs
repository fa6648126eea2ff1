using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.lanritro.foundation.configuration;
using com.lanritro.foundation.drivers;
using com.lanritro.foundation.drivers.configuration;
using com.lanritro.foundation.io;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase;
using com.lanritro.nirvana.nbase.events;
using Xunit;
using nChannelAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;
using nId = com.lanritro.nirvana.nbase.events.nId;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// Events written as id + writeExternal and read back through the admin factory, as a session and
	/// the server exchange them.
	/// </summary>
	public class EventWireTests
	{
		private static T roundTrip<T>(nEvent evt) where T : nEvent
		{
			nEventFactory.setInstance(new nAdminEventFactory(), nEventFactory.MainVersion);
			MemoryStream ms = new MemoryStream();
			fEventOutputStream eos = new fEventOutputStream(ms);
			eos.writeInt(evt.getId());
			evt.writeExternal(eos);
			ms.Position = 0;
			fEventInputStream eis = new fEventInputStream(ms);
			nEvent read = (nEvent) new nAdminEventFactory().getEvent(eis.readInt());
			read.readExternal(eis);
			Assert.Equal(ms.Length, ms.Position);
			Assert.Equal(evt.getId(), read.getId());
			return Assert.IsType<T>(read);
		}

		private static List<fAclEntry> entries(fAclList acl)
		{
			List<fAclEntry> list = new List<fAclEntry>();
			IEnumerator<fAclEntry> it = acl.getIterator();
			while (it.MoveNext())
			{
				list.Add(it.Current);
			}
			return list;
		}

		[Fact]
		public void ChannelAclEventKeepsRequestIdChannelAndEntries()
		{
			fAclList acl = new fAclList();
			acl.add(new fSubject("admin@host"), 7L);
			acl.add(new fAclGroup("operators"), 3L);
			nSecurityEvent evt = new nSecurityEvent(com.lanritro.nirvana.nAdmin.events.nId.CHANNEL_SET_ACL_ID, 42L, acl);
			evt.setRequestId(9);

			nSecurityEvent read = roundTrip<nSecurityEvent>(evt);

			Assert.Equal(9, read.getRequestId());
			Assert.Equal(42L, read.getChannelId());
			List<fAclEntry> got = entries(read.getAcl());
			Assert.Equal(2, got.Count);
			Assert.Equal("admin@host", got[0].getSubject().getName());
			Assert.Equal(7L, got[0].getPriv());
			Assert.True(got[1].getSubject().isGroup());
			Assert.Equal("operators", got[1].getSubject().getName());
		}

		[Fact]
		public void ConfigurationAndAdapterEventsKeepTheirObjects()
		{
			fConfigObject group = new fConfigObject("GlobalValues", "Realm wide values", false);
			group.addKey("StatusBroadcast", "5000", fConfigObject.sLong, 1000, 60000, "Status interval");
			nConfiguration cfg = new nConfiguration(53, new ArrayList { group });
			fSocketConfig socket = new fSocketConfig("nsp1", "0.0.0.0", 9001);
			socket.getACL().add(new fSubject("*@*"), 1L);
			nManageAdapters manage = new nManageAdapters(socket, nManageAdapters.MOD, 3);

			fConfigObject readGroup = (fConfigObject) Assert.Single(roundTrip<nConfiguration>(cfg).getConfigObjects());
			nManageAdapters readManage = roundTrip<nManageAdapters>(manage);

			Assert.Equal("GlobalValues", readGroup.getGroupName());
			Assert.Equal("5000", readGroup.getValue("StatusBroadcast"));
			Assert.Equal(60000L, readGroup.getMax("StatusBroadcast"));
			Assert.Equal(nManageAdapters.MOD, readManage.getCommand());
			Assert.Equal(3, readManage.getStatus());
			fSocketConfig readSocket = Assert.IsType<fSocketConfig>(readManage.getConfig());
			Assert.Equal("nsp1", readSocket.Name);
			Assert.Equal(9001, readSocket.getPort());
			Assert.Equal("*@*", Assert.Single(entries(readSocket.getACL())).getSubject().getName());
		}

		[Fact]
		public void RealmMapKeepsMountPointAddressesAndAclAndGivesTheClientRealm()
		{
			nSecureRealm realm = new nSecureRealm("west", new string[] { "nsp://127.0.0.1:9000?inter=true", "nhp://127.0.0.1:9080" });
			realm.setMountPoint("/links/west");
			realm.getACL().add(new fSubject("admin@host"), 15L);
			nRealmMap map = new nRealmMap();
			map.addRealm(realm);

			nSecureRealm read = (nSecureRealm) Assert.Single(roundTrip<nRealmMap>(map).getRealms());

			Assert.Equal("west", read.Name);
			Assert.Equal("/links/west", read.getMountPoint());
			Assert.Equal(2, read.getConnections().Count);
			Assert.True(read.getConnections()[0].getAllowForInterRealm());
			Assert.Equal(1, read.getConnections()[1].getType());
			Assert.Equal(15L, Assert.Single(entries(read.getACL())).getPriv());
			nRealm client = read.getClientRealm();
			Assert.Equal("west", client.getName());
			Assert.Equal("/links/west", client.getMountPoint());
			Assert.Equal(new string[] { "nsp://127.0.0.1:9000?inter=true", "nhp://127.0.0.1:9080" }, client.getProtocols());
		}

		[Fact]
		public void ChannelMapKeepsQueueAttributesAndAcl()
		{
			nChannelAttributes attrs = new nChannelAttributes("/orders/in", 500, 60000L, 2);
			attrs.setUniqueId(77L);
			attrs.setChannelMode(nChannelAttributes.QUEUE_TYPE);
			attrs.setDeadEventHandler(78L);
			attrs.setClusterWide(true);
			fAclList acl = new fAclList();
			acl.add(new fSubject("app@host"), 2L);
			nChannelMap map = new nChannelMap("/orders/in");
			map.addChannel(new nSecureChannel(attrs, acl));

			nChannelMap readMap = roundTrip<nChannelMap>(map);
			nSecureChannel read = (nSecureChannel) Assert.Single(readMap.getChannels());

			Assert.Equal("/orders/in", readMap.getRequestChannel());
			Assert.Equal("/orders/in", read.Name);
			com.lanritro.nirvana.client.nChannelAttributes client = read.getClientChannelAttributes();
			Assert.Equal(77L, client.getUniqueId());
			Assert.Equal(nChannelAttributes.QUEUE_TYPE, client.getChannelMode());
			Assert.Equal(500, client.getMaxEvents());
			Assert.Equal(60000L, client.getTTL());
			Assert.Equal(2, client.getType());
			Assert.Equal(78L, client.getDeadEventHandler());
			Assert.True(client.isClusterWide());
			Assert.Null(client.getRealm());
			Assert.Equal("app@host", Assert.Single(entries(read.getACL())).getSubject().getName());
		}

		[Fact]
		public void AdminContainerCarriesAJoinToAnotherRealm()
		{
			nChannelAttributes source = new nChannelAttributes("/a", 0, 0, 1);
			source.setUniqueId(5L);
			nChannelAttributes dest = new nChannelAttributes("/b", 0, 0, 1);
			dest.setUniqueId(6L);
			dest.setRealm(new nRealm("east", new string[] { "nsp://127.0.0.1:9100" }));

			nAdminContainer read = roundTrip<nAdminContainer>(new nAdminContainer(new nAddJoin(source, dest, "size > 1", 3, true, false)));

			nAddJoin join = Assert.IsType<nAddJoin>(read.getEvent());
			Assert.Equal(nId.NEW_JOIN_ID, join.getId());
			Assert.Equal(5L, join.getChannelAttributesId());
			Assert.Equal("/b", join.getDestination().getName());
			Assert.Equal(6L, join.getDestination().getUniqueId());
			Assert.Equal("east", join.getDestination().getRealm().getName());
			Assert.Equal("size > 1", join.getSelector());
			Assert.Equal(3, join.getHopCount());
			Assert.True(join.allowPurge());
			Assert.False(join.isArchival());
		}

		[Fact]
		public void ClientLibraryEventsDecodeThroughTheAdminFactory()
		{
			nChannelAttributes newAttrs = new nChannelAttributes("/RealmSpecific/NirvanaTxChannel", 100, 10L, 1);
			nChannelAttributes old = new nChannelAttributes();
			old.setUniqueId(3L);
			nConnectionUpdate update = new nConnectionUpdate(0L, nConnectionUpdate.CONNECTION_CLOSED, "conn-1", new fSubject("user@host"), "nsp");
			nExceptionEvent failure = new nExceptionEvent(4, "no such realm");
			failure.setRequestId(11);

			nChangeAttributes change = Assert.IsType<nChangeAttributes>(roundTrip<nAdminContainer>(new nAdminContainer(new nChangeAttributes(old, newAttrs, nChangeAttributes.TXCHAN))).getEvent());
			nConnectionUpdate readUpdate = roundTrip<nConnectionUpdate>(update);
			nExceptionEvent readFailure = roundTrip<nExceptionEvent>(failure);

			Assert.Equal(3L, change.getChannelAttributesId());
			Assert.Equal(nChangeAttributes.TXCHAN, change.getChanType());
			Assert.Equal(100, change.getNewAttributes().getMaxEvents());
			Assert.Equal(nConnectionUpdate.CONNECTION_CLOSED, readUpdate.getState());
			Assert.Equal("conn-1", readUpdate.getConnectionId());
			Assert.Equal("user@host", readUpdate.getSubject().getName());
			Assert.Equal("nsp", readUpdate.getProtocol());
			Assert.Equal(11, readFailure.getRequestId());
			Assert.Equal(4, readFailure.getExceptionId());
			Assert.Equal("no such realm", readFailure.getMessage());
		}

		[Fact]
		public void StatusEventKeepsChannelIdDataAndProperties()
		{
			nEventProperties props = new nEventProperties();
			props.put("Name", "ChannelStatus");
			props.put("Compressed", false);
			nStatusEvent evt = new nStatusEvent(new nPublished(12L, 40L, "status", new byte[] { 1, 2, 3 }, props));

			nStatusEvent read = roundTrip<nStatusEvent>(evt);

			Assert.Equal(12L, read.getChannelAttributesId());
			Assert.Equal(40L, read.getEID());
			Assert.Equal("status", read.getTag());
			Assert.Equal(new byte[] { 1, 2, 3 }, read.getData());
			Assert.Equal("ChannelStatus", read.getProperties().getString("Name"));
			Assert.False(read.getProperties().getBoolean("Compressed"));
		}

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
