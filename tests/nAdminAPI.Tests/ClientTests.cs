using System;
using System.Collections.Generic;
using System.IO;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase.events;
using Xunit;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// The client library's own wire forms and the URL forms sessions are built from.
	/// </summary>
	public class ClientTests
	{
		[Fact]
		public void EventPropertiesKeepEveryTypeAndNestingThroughTheStreams()
		{
			nEventProperties pool = new nEventProperties();
			pool.put("Size", 8);
			pool.put("Total", 123456789012L);
			nEventProperties props = new nEventProperties();
			props.put("Name", "ThreadPool");
			props.put("Compressed", true);
			props.put("Data", new byte[] { 9, 8, 7 });
			props.put("Rate", 1.5);
			props.put("Small", (short) 3);
			props.put("Fanout", pool);

			MemoryStream ms = new MemoryStream();
			props.writeExternal(new fEventOutputStream(ms));
			ms.Position = 0;
			nEventProperties read = new nEventProperties();
			read.readExternal(new fEventInputStream(ms));

			Assert.Equal(ms.Length, ms.Position);
			Assert.Equal("ThreadPool", read.getString("Name"));
			Assert.True(read.getBoolean("Compressed"));
			Assert.Equal(new byte[] { 9, 8, 7 }, read.getByteArray("Data"));
			Assert.Equal(1.5, read.get("Rate"));
			Assert.Equal(3L, read.getLong("Small"));
			nEventProperties nested = Assert.IsType<nEventProperties>(read.get("Fanout"));
			Assert.Equal(8, nested.getInt("Size"));
			Assert.Equal(123456789012L, nested.getLong("Total"));
			// absent keys read as empty values, as the status handlers expect
			Assert.Equal(0, read.getInt("Missing"));
			Assert.False(read.getBoolean("Missing"));
			Assert.Null(read.getString("Missing"));
		}

		[Fact]
		public void SessionAttributesTakeTheUrlFormsTheApiBuildsAndRefuseOthers()
		{
			nSessionAttributes attr = new nSessionAttributes(new string[] { "nsp://127.0.0.1:9000?inter=true", "nhp:localhost:9001" });
			nSessionAttributes list = new nSessionAttributes("nsp://127.0.0.1:9002,nsps://[::1]:9003/");

			Assert.Equal(2, attr.getNumberOfConnections());
			Assert.Equal("nsp://127.0.0.1:9000?inter=true", attr.getConnectionDetail(0));
			Assert.Equal("127.0.0.1", attr.getHost(0));
			Assert.Equal(9000, attr.getPort(0));
			Assert.Equal("localhost", attr.getHost(1));
			Assert.Equal(9001, attr.getPort(1));
			Assert.Equal(2, list.getNumberOfConnections());
			Assert.Equal("::1", list.getHost(1));
			Assert.Equal(9003, list.getPort(1));
			Assert.Throws<nIllegalArgumentException>(() => new nSessionAttributes("nsp://127.0.0.1"));
			Assert.Throws<nIllegalArgumentException>(() => new nSessionAttributes("nsp://127.0.0.1:notaport"));
		}

		[Fact]
		public void QueuePeekReplyKeepsEventsIdsAndMoreFlagThroughTheAdminFactory()
		{
			nEventFactory.setInstance(new nAdminEventFactory(), nEventFactory.MainVersion);
			nEventProperties props = new nEventProperties();
			props.put("k", "v");
			nQueuePeekRequest reply = new nQueuePeekRequest(7L, 3L, 2);
			reply.setRequestId(5);
			reply.setResult(new List<nConsumeEvent> { new nConsumeEvent("a", new byte[] { 1 }, props, 4L, null), new nConsumeEvent("b", null, null, 6L, null) }, true);

			MemoryStream ms = new MemoryStream();
			new fEventOutputStream(ms).writeEvent(reply);
			ms.Position = 0;
			fEventInputStream eis = new fEventInputStream(ms);
			nEvent read = (nEvent) nEventFactory.getDefault().getEvent(eis.readInt());
			read.readExternal(eis);

			nQueuePeekRequest peek = Assert.IsType<nQueuePeekRequest>(read);
			Assert.Equal(ms.Length, ms.Position);
			Assert.Equal(5, peek.getRequestId());
			Assert.Equal(7L, peek.getQueueId());
			Assert.Equal(3L, peek.getAfterEID());
			Assert.True(peek.hasMore());
			Assert.Equal(2, peek.getEvents().Count);
			Assert.Equal(4L, peek.getEvents()[0].getEventID());
			Assert.Equal("v", peek.getEvents()[0].getProperties().getString("k"));
			Assert.Equal(6L, peek.getEvents()[1].getEventID());
			Assert.Null(peek.getEvents()[1].getEventData());
		}
	}
}
