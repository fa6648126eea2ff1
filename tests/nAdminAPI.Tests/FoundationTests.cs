/*
 * Checks the byte layout that fEventOutputStream writes, that a short read throws, and the message
 * fSortedList gives for a duplicate key.
 */
using System;
using System.IO;
using com.lanritro.foundation.collections;
using com.lanritro.foundation.io;
using Xunit;

namespace nAdminAPI.Tests
{
	public class FoundationTests
	{
		[Fact]
		public void WireFormIsBigEndianWithLengthPrefixedStringsAndAShortReadThrows()
		{
			MemoryStream ms = new MemoryStream();
			fEventOutputStream eos = new fEventOutputStream(ms);
			eos.writeInt(1);
			eos.writeString(null);
			eos.writeString("h\u00e9");

			// The int 1 comes most significant byte first. A null string becomes four 0xFF bytes.
			// "hé" becomes a length of 3 followed by its UTF-8 bytes, since é takes two.
			Assert.Equal(new byte[] { 0, 0, 0, 1, 0xFF, 0xFF, 0xFF, 0xFF, 0, 0, 0, 3, (byte) 'h', 0xC3, 0xA9 }, ms.ToArray());
			// Three bytes cannot make up a four-byte int.
			fEventInputStream eis = new fEventInputStream(new MemoryStream(new byte[] { 0, 0, 1 }));
			Assert.Throws<EndOfStreamException>(() => eis.readInt());
		}

		[Fact]
		public void SortedListRefusesAHeldKeyWithTheMessageTheTreeChecks()
		{
			fSortedList<string, object> nodes = new fSortedList<string, object>();
			nodes.Add("channel", 1);

			Exception duplicate = Assert.ThrowsAny<Exception>(() => nodes.Add("channel", 2));
			Assert.Equal("Duplicates not allowed", duplicate.Message);
		}
	}
}
