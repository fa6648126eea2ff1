using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.lanritro.foundation.collections;
using com.lanritro.foundation.configuration;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.io;
using com.lanritro.foundation.security;
using Xunit;

namespace nAdminAPI.Tests
{
	public class FoundationTests
	{
		[Fact]
		public void PrimitivesRoundTripBigEndianAndShortReadThrows()
		{
			MemoryStream ms = new MemoryStream();
			fEventOutputStream eos = new fEventOutputStream(ms);
			eos.writeInt(1);
			eos.writeInt(-123456789);
			eos.writeLong(long.MinValue + 7);
			eos.writeShort(-2);
			eos.writeByte(0xFE);
			eos.writeBoolean(true);
			eos.writeBoolean(false);
			eos.writeString("h\u00e9llo \u4e16");
			eos.writeString(null);
			eos.writeString("");
			eos.writeByteArray(new byte[] { 1, 2, 3 });
			eos.writeByteArray(null);
			eos.writeEvent(null);

			byte[] bytes = ms.ToArray();
			Assert.Equal(new byte[] { 0, 0, 0, 1 }, new byte[] { bytes[0], bytes[1], bytes[2], bytes[3] });

			fEventInputStream eis = new fEventInputStream(new MemoryStream(bytes));
			Assert.Equal(1, eis.readInt());
			Assert.Equal(-123456789, eis.readInt());
			Assert.Equal(long.MinValue + 7, eis.readLong());
			Assert.Equal((short)-2, eis.readShort());
			Assert.Equal((byte)0xFE, eis.readByte());
			Assert.True(eis.readBoolean());
			Assert.False(eis.readBoolean());
			Assert.Equal("h\u00e9llo \u4e16", eis.readString());
			Assert.Null(eis.readString());
			Assert.Equal("", eis.readString());
			Assert.Equal(new byte[] { 1, 2, 3 }, eis.readByteArray());
			Assert.Null(eis.readByteArray());
			Assert.Null(eis.readEvent());
			Assert.Throws<EndOfStreamException>(() => eis.readInt());
		}

		[Fact]
		public void AclListFindsRemovesRefusesDuplicatesAndCombinesPrivileges()
		{
			fAclList acl = new fAclList();
			acl.add(new fSubject("bob", "host1"), 1L << 3);
			acl.add(new fAclEntry(new fSubject("*@*"), 1L << 0));
			fAclGroup admins = new fAclGroup("admins");
			admins.add(new fSubject("alice@host2"));
			acl.add(admins, 1L << 40);

			Exception dup = Assert.ThrowsAny<Exception>(() => acl.add(new fSubject("BOB@host1"), 0));
			Assert.Equal("Duplicates not allowed", dup.Message);

			Assert.Equal(1L << 3, acl.find("Bob@Host1").getPriv());
			Assert.Equal((1L << 0) | (1L << 40), acl.getPrivileges("alice@host2"));
			Assert.True(acl.hasPrivilege("bob@host1", 3));
			Assert.False(acl.hasPrivilege("bob@host1", 40));

			Assert.NotNull(acl.remove("bob@host1"));
			Assert.Null(acl.find("bob@host1"));
			Assert.Equal(1L << 0, acl.getPrivileges("bob@host1"));
			Assert.Equal(2, acl.size());
		}

		[Fact]
		public void AclListWithGroupRoundTripsThroughStreams()
		{
			fAclList acl = new fAclList();
			List<fPrincipal> principals = new List<fPrincipal>();
			principals.Add(new fPrincipal("carol@host3"));
			acl.add(new fSubject(principals, null, null), 5);
			fAclGroup ops = new fAclGroup("ops");
			ops.add(new fSubject("dave@host4"));
			acl.add(ops, 9);

			MemoryStream ms = new MemoryStream();
			acl.writeExternal(new fEventOutputStream(ms));
			ms.Position = 0;
			fAclList read = new fAclList();
			read.readExternal(new fEventInputStream(ms));

			Assert.Equal(ms.Length, ms.Position);
			Assert.Equal("carol@host3", read.find("carol@host3").getSubject().getPrincipals()[0].getName());
			fAclGroup group = Assert.IsType<fAclGroup>(read.find("ops").getSubject());
			Assert.Equal(9, read.find("ops").getPriv());
			Assert.True(group.contains("dave@host4"));
		}

		private sealed class RecordingMerge : MergeManager
		{
			public readonly List<string> Events = new List<string>();

			public void merge(object original, object newObj)
			{
				Events.Add("merge " + original + "->" + newObj);
			}

			public void added(object obj)
			{
				Events.Add("added " + obj);
			}

			public void deleted(object obj)
			{
				Events.Add("deleted " + obj);
			}
		}

		[Fact]
		public void SortedListMergeReportsAddedDeletedAndKeptEntries()
		{
			fSortedList<string, string> list = new fSortedList<string, string>();
			list.Add("a", "A1");
			list.Add("b", "B1");
			fSortedList<string, string> changes = new fSortedList<string, string>();
			changes.Add("b", "B2");
			changes.Add("c", "C2");
			RecordingMerge manager = new RecordingMerge();

			list.merge(changes, manager);

			Assert.Equal(new[] { "deleted A1", "merge B1->B2", "added C2" }, manager.Events);
			Assert.Equal(new[] { "b", "c" }, list.Keys);
			Assert.Equal("B1", list.find("b"));
			Assert.Null(list.find("a"));
		}

		[Fact]
		public void ConfigObjectRoundTripsThroughStreams()
		{
			fConfigObject cfg = new fConfigObject("GlobalValues", "Realm wide values", false);
			cfg.addKey("StatusBroadcast", "5000", fConfigObject.sLong, 1000, fConfigObject.fConfig_NO_MAX, "Status interval");
			cfg.addKey("Name", "realm1", fConfigObject.sString, fConfigObject.fConfig_NO_MIN, fConfigObject.fConfig_NO_MAX, null, "restart needed", true);
			cfg.changeKeyValuePair("StatusBroadcast", "2000", false);
			Assert.Throws<ArgumentException>(() => cfg.changeKeyValuePair("Missing", "1", false));

			MemoryStream ms = new MemoryStream();
			cfg.writeExternal(new fEventOutputStream(ms));
			ms.Position = 0;
			fConfigObject read = new fConfigObject();
			read.readExternal(new fEventInputStream(ms));

			Assert.Equal("GlobalValues", read.getGroupName());
			Assert.Equal("Realm wide values", read.getGroupDescription());
			Assert.False(read.isReadOnly());
			IEnumerator keys = read.getKeys();
			Assert.True(keys.MoveNext());
			Assert.Equal("StatusBroadcast", keys.Current);
			Assert.Equal("2000", read.getValue("StatusBroadcast"));
			Assert.Equal(fConfigObject.sLong, read.getType("StatusBroadcast"));
			Assert.Equal(1000, read.getMin("StatusBroadcast"));
			Assert.Equal(fConfigObject.fConfig_NO_MAX, read.getMax("StatusBroadcast"));
			Assert.Equal("Status interval", read.getDescription("StatusBroadcast"));
			Assert.Equal("restart needed", read.getWarning("Name"));
			Assert.True(read.isAdvanced("Name"));
			Assert.Null(read.getDescription("Name"));
		}

		private sealed class RecordingHandler : fQueueHandler
		{
			public readonly List<object> Seen = new List<object>();
			public int HWM;
			public int LWM;
			public readonly ManualResetEventSlim Gate = new ManualResetEventSlim(false);
			public readonly CountdownEvent Done;

			public RecordingHandler(int count)
			{
				Done = new CountdownEvent(count);
			}

			public void processObject(object obj, long queueSize, bool allowClose)
			{
				Gate.Wait(5000);
				lock (Seen)
				{
					Seen.Add(obj);
				}
				Done.Signal();
			}

			public void reachedLWM()
			{
				Interlocked.Increment(ref LWM);
			}

			public void reachedHWM()
			{
				Interlocked.Increment(ref HWM);
			}
		}

		[Fact]
		public void ProcessThreadedQueueHandsObjectsOverInOrderAndSignalsWaterMarks()
		{
			RecordingHandler handler = new RecordingHandler(10);
			fProcessThreadedQueue queue = new fProcessThreadedQueue(handler, new com.lanritro.foundation.collections.Queue<object>(), 2, 5, "test");
			for (int i = 0; i < 10; i++)
			{
				queue.push(i);
			}
			handler.Gate.Set();
			Assert.True(handler.Done.Wait(5000));
			queue.close();

			Assert.Equal(new object[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, handler.Seen.ToArray());
			Assert.Equal(1, handler.HWM);
			Assert.Equal(1, handler.LWM);
		}
	}
}
