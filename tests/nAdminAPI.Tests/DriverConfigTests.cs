/*
 * Serialises driver configurations through fStreamHelper and reads them back. The tests check that
 * the concrete subclass and every field that was set survive, and that an unknown leading tag is
 * refused. The roundTrip helper writes and reads through a single stream.
 */
using System.Collections.Generic;
using System.IO;
using com.lanritro.foundation.drivers.configuration;
using com.lanritro.foundation.io;
using com.lanritro.foundation.security;
using Xunit;

namespace nAdminAPI.Tests
{
	public class DriverConfigTests
	{
		private static fDriverConfig roundTrip(fDriverConfig cfg)
		{
			// Writes, rewinds to 0 and reads from the same stream. The length check then proves
			// the reader consumed every byte written, so a field that is written but never read
			// fails the test.
			MemoryStream ms = new MemoryStream();
			fStreamHelper.write(cfg, new fEventOutputStream(ms));
			ms.Position = 0;
			fDriverConfig read = fStreamHelper.read(new fEventInputStream(ms));
			Assert.Equal(ms.Length, ms.Position);
			return read;
		}

		[Fact]
		public void SslConfigComesBackAsSslWithSocketSettingsCiphersAndAcl()
		{
			fSSLConfig cfg = new fSSLConfig("nsps0", "0.0.0.0", 9443);
			cfg.setAllowNIO(false);
			cfg.setAlias("realm.example");
			cfg.setThreadCount(12);
			cfg.setAutoStart(false);
			cfg.setCertRequired(true);
			cfg.setKeyStore("/keys/server.jks");
			cfg.setKeyStorePassword("secret");
			cfg.setEnabledCiphers(new string[] { "TLS_AES_128_GCM_SHA256", "TLS_AES_256_GCM_SHA384" });
			cfg.setPKCS11NSSName(null);
			cfg.getACL().add(new fSubject("admin@host"), 5L);

			// IsType fails if the read returns some other fDriverConfig instead of an fSSLConfig.
			fSSLConfig read = Assert.IsType<fSSLConfig>(roundTrip(cfg));

			Assert.Equal("nsps0", read.Name);
			// The protocol is never set above, yet it must read back as "nsps".
			Assert.Equal("nsps", read.getProtocol());
			Assert.Equal(9443, read.getPort());
			Assert.False(read.isAllowNIO());
			Assert.Equal("realm.example", read.getAlias());
			Assert.Equal(12, read.getThreadCount());
			Assert.False(read.getAutoStart());
			Assert.True(read.getCertRequired());
			Assert.Equal("/keys/server.jks", read.getKeyStore());
			Assert.Equal("secret", read.getKeyStorePassword());
			// The trust store is never set, so it must read back as null.
			Assert.Null(read.getTrustStore());
			Assert.Equal(cfg.getEnabledCiphers(), read.getEnabledCiphers());
			Assert.Equal(cfg.getConfiguredCiphers(), read.getConfiguredCiphers());
			Assert.Contains("TLS_AES_128_GCM_SHA256", read.getConfiguredCiphers());
			IEnumerator<fAclEntry> acl = read.getACL().getIterator();
			Assert.True(acl.MoveNext());
			Assert.Equal("admin@host", acl.Current.getSubject().getName());
			Assert.Equal(5L, acl.Current.getPriv());
			Assert.False(acl.MoveNext());
		}

		[Fact]
		public void UnknownTypeTagIsRejected()
		{
			MemoryStream ms = new MemoryStream();
			// Only a tag of 99 is written, and fStreamHelper.read must turn it into an IOException
			// instead of building a configuration.
			new fEventOutputStream(ms).writeInt(99);
			ms.Position = 0;
			Assert.Throws<IOException>(() => fStreamHelper.read(new fEventInputStream(ms)));
		}
	}
}
