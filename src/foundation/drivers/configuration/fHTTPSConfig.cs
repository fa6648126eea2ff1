/*
 * Holds an HTTPS driver's settings by putting one private fSSLSettings object on top of the
 * inherited HTTP settings. Each SSL getter and setter reads or writes one field of that object
 * directly. The SSL fields therefore have the same names, defaults and wire layout as in
 * fSSLConfig. writeExternal and readExternal handle the base HTTP fields first and the SSL block
 * second, and both sides must keep that order.
 */
using System;
using com.lanritro.foundation.io;

namespace com.lanritro.foundation.drivers.configuration
{
	/// <summary>
	/// Configuration of an HTTPS driver ("nhps"): the HTTP settings plus the same SSL settings an
	/// fSSLConfig carries.
	/// </summary>
	public class fHTTPSConfig : fHTTPConfig
	{
		/// <summary>
		/// Created with the object and readonly, so it is never null. On a fresh config the getters
		/// return false for the certificate flag and null for the strings and enabled ciphers. The
		/// configured ciphers start as the platform's TLS suite names.
		/// </summary>
		private readonly fSSLSettings mySSL = new fSSLSettings();

		public fHTTPSConfig()
		{
		}

		public fHTTPSConfig(string name, string adapter, int port) : base(name, adapter, port)
		{
		}

		public override int getType()
		{
			// Overrides the inherited HTTP type code, so this object reports itself as an HTTPS
			// driver.
			return fConstants.sHTTPSType;
		}

		public virtual bool getCertRequired()
		{
			return mySSL.myCertRequired;
		}

		public virtual void setCertRequired(bool clientCertRequired)
		{
			mySSL.myCertRequired = clientCertRequired;
		}

		public virtual string getKeyStore()
		{
			return mySSL.myKeyStore;
		}

		public virtual void setKeyStore(string keyStore)
		{
			mySSL.myKeyStore = keyStore;
		}

		public virtual string getKeyStorePassword()
		{
			return mySSL.myKeyStorePassword;
		}

		public virtual void setKeyStorePassword(string keyStorePassword)
		{
			mySSL.myKeyStorePassword = keyStorePassword;
		}

		public virtual string getPrivateKeyPassword()
		{
			return mySSL.myPrivateKeyPassword;
		}

		public virtual void setPrivateKeyPassword(string privatePassword)
		{
			mySSL.myPrivateKeyPassword = privatePassword;
		}

		public virtual string getTrustStore()
		{
			return mySSL.myTrustStore;
		}

		public virtual void setTrustStore(string truststore)
		{
			mySSL.myTrustStore = truststore;
		}

		public virtual string getTrustStorePassword()
		{
			return mySSL.myTrustStorePassword;
		}

		public virtual void setTrustStorePassword(string truststorePassword)
		{
			mySSL.myTrustStorePassword = truststorePassword;
		}

		/// <summary>
		/// The ciphers the driver enables; null when it uses the platform's defaults.
		/// </summary>
		public virtual string[] getEnabledCiphers()
		{
			// Returns the stored array reference, not a copy, so a caller that changes an element
			// also changes this config.
			return mySSL.myEnabledCiphers;
		}

		public virtual void setEnabledCiphers(string[] ciphers)
		{
			// Stores the caller's array reference as given; passing null means the platform
			// defaults are used.
			mySSL.myEnabledCiphers = ciphers;
		}

		/// <summary>
		/// The ciphers the server can enable; the list nSSLInterface.setEnabledCiphers checks against.
		/// </summary>
		public virtual string[] getConfiguredCiphers()
		{
			// There is no setter. This list changes only when readExternal replaces it with the
			// list read from the stream.
			return mySSL.myConfiguredCiphers;
		}

		public virtual string getRandomProvider()
		{
			return mySSL.myRandomProvider;
		}

		public virtual void setRandomProvider(string rndProv)
		{
			mySSL.myRandomProvider = rndProv;
		}

		public virtual string getRandomAlgorithm()
		{
			return mySSL.myRandomAlgorithm;
		}

		public virtual void setRandomAlgorithm(string rndAlg)
		{
			mySSL.myRandomAlgorithm = rndAlg;
		}

		public virtual string getCRL()
		{
			return mySSL.myCRL;
		}

		public virtual void setCRL(string cRL)
		{
			mySSL.myCRL = cRL;
		}

		public virtual string getCRLClassName()
		{
			return mySSL.myCRLClassName;
		}

		public virtual void setCRLClassName(string cRLClassName)
		{
			mySSL.myCRLClassName = cRLClassName;
		}

		public virtual string getProvider()
		{
			return mySSL.myProvider;
		}

		public virtual void setProvider(string provider)
		{
			mySSL.myProvider = provider;
		}

		public virtual string getPKCS11ConfigFile()
		{
			return mySSL.myPKCS11ConfigFile;
		}

		public virtual void setPKCS11ConfigFile(string pKCS11Location)
		{
			mySSL.myPKCS11ConfigFile = pKCS11Location;
		}

		public virtual string getPKCS11NSSName()
		{
			return mySSL.myPKCS11NSSName;
		}

		public virtual void setPKCS11NSSName(string pKCS11NSSName)
		{
			mySSL.myPKCS11NSSName = pKCS11NSSName;
		}

		public override void writeExternal(fEventOutputStream oos)
		{
			// The base HTTP fields go first; readExternal must read them in the same order, or
			// every SSL field after them is misread.
			base.writeExternal(oos);
			mySSL.writeExternal(oos);
		}

		public override void readExternal(fEventInputStream ois)
		{
			// Mirrors writeExternal: base fields first, then the 15 values of the SSL block.
			base.readExternal(ois);
			mySSL.readExternal(ois);
		}
	}
}
