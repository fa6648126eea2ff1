using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.lanritro.foundation.drivers;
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

			fSSLConfig read = Assert.IsType<fSSLConfig>(roundTrip(cfg));

			Assert.Equal("nsps0", read.Name);
			Assert.Equal("nsps", read.getProtocol());
			Assert.Equal(9443, read.getPort());
			Assert.False(read.isAllowNIO());
			Assert.Equal("realm.example", read.getAlias());
			Assert.Equal(12, read.getThreadCount());
			Assert.False(read.getAutoStart());
			Assert.True(read.getCertRequired());
			Assert.Equal("/keys/server.jks", read.getKeyStore());
			Assert.Equal("secret", read.getKeyStorePassword());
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
		public void HttpConfigComesBackWithHeadersAndPlugins()
		{
			fHTTPConfig cfg = new fHTTPConfig("nhp0", "127.0.0.1", 8080);
			cfg.setWebSocketEnabled(false);
			cfg.setAjaxLPIdleDelay(30000);
			cfg.setAllowedOrigins("http://a.example");
			cfg.setMinimumBytesBeforeGZIP(2048);
			cfg.getCustomHeaders().Add(new fCustomHeader("X-Realm", "r1", "Mozilla;Chrome"));
			cfg.getCustomHeaders().Add(new fCustomHeader("Cache-Control", "no-cache", null));
			Hashtable pairs = new Hashtable();
			pairs.Add("BasePath", "/www");
			pairs.Add("Index", "index.html");
			ArrayList plugins = new ArrayList();
			plugins.Add(new fPluginConfig("FileServer", "/files", pairs));
			cfg.setPlugin(plugins);

			fHTTPConfig read = Assert.IsType<fHTTPConfig>(roundTrip(cfg));

			Assert.Equal("nhp", read.getProtocol());
			Assert.False(read.isWebSocketEnabled());
			Assert.Equal(30000, read.getAjaxLPIdleDelay());
			Assert.Equal("http://a.example", read.getAllowedOrigins());
			Assert.Equal(2048, read.getMinimumBytesBeforeGZIP());
			List<fCustomHeader> headers = read.getCustomHeaders();
			Assert.Equal(2, headers.Count);
			Assert.Equal("X-Realm", headers[0].getMyKey());
			Assert.Equal("r1", headers[0].getMyValue());
			Assert.Equal("Mozilla;Chrome", headers[0].getMyUserAgents());
			Assert.Equal("Cache-Control", headers[1].getMyKey());
			Assert.Null(headers[1].getMyUserAgents());
			fPluginConfig plugin = Assert.IsType<fPluginConfig>(Assert.Single(read.getPlugin()));
			Assert.Equal("FileServer", plugin.Name);
			Assert.Equal("/files", plugin.getMount());
			Assert.Equal(2, plugin.getConfig().Count);
			Assert.Equal("/www", plugin.getConfig()["BasePath"]);
			Assert.Equal("index.html", plugin.getConfig()["Index"]);
		}

		[Fact]
		public void UnknownTypeTagIsRejected()
		{
			MemoryStream ms = new MemoryStream();
			new fEventOutputStream(ms).writeInt(99);
			ms.Position = 0;
			Assert.Throws<IOException>(() => fStreamHelper.read(new fEventInputStream(ms)));
		}

		[Fact]
		public void ConfigProtocolsMatchTheInterfaceProtocols()
		{
			Assert.Equal("nsp", new fSocketConfig("a", "h", 1).getProtocol());
			Assert.Equal("nhp", new fHTTPConfig("a", "h", 1).getProtocol());
			Assert.Equal("nsps", new fSSLConfig("a", "h", 1).getProtocol());
			Assert.Equal("nhps", new fHTTPSConfig("a", "h", 1).getProtocol());
			Assert.Equal("shm", new fSharedMemoryConfig("a", "/tmp/shm", 1024, 500).getProtocol());
		}

		[Fact]
		public void ConnectionUrlParsesTypeHostPortAndInterRealmFlag()
		{
			fConnectionDetails det = new fConnectionDetails("nsps://realm-host:9443?inter=true");
			Assert.Equal(2, det.getType());
			Assert.Equal("realm-host", det.getHost());
			Assert.Equal(9443, det.getPort());
			Assert.True(det.getAllowForInterRealm());
			Assert.Equal("nsps://realm-host:9443", det.ToString());
			Assert.False(new fConnectionDetails("nhp://h:80").getAllowForInterRealm());
			Assert.Throws<ArgumentException>(() => new fConnectionDetails("nsp://h"));
		}
	}
}
