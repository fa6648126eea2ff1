/*
 * Holds an SSL socket driver's settings by putting a private fSSLSettings on top of the inherited
 * socket settings. It also defines fSSLSettings, the field holder shared with fHTTPSConfig. Every
 * SSL accessor reads or writes one of that holder's internal fields with no check. The holder's
 * writeExternal and readExternal give both driver types one SSL wire block, written after each
 * type's base fields.
 */
using System;
using System.Net.Security;
using com.lanritro.foundation.io;

namespace com.lanritro.foundation.drivers.configuration
{
	/// <summary>
	/// Configuration of an SSL socket driver ("nsps"): the socket settings plus key store, trust store,
	/// cipher, random source, CRL and provider settings (the same set fHTTPSConfig carries).
	/// </summary>
	public class fSSLConfig : fSocketConfig
	{
		/// <summary>
		/// Readonly and created with the object, so the accessors never meet a null holder.
		/// </summary>
		private readonly fSSLSettings mySSL = new fSSLSettings();

		public fSSLConfig()
		{
		}

		public fSSLConfig(string name, string adapter, int port) : base(name, adapter, port)
		{
		}

		public override int getType()
		{
			// Overrides the socket driver's type code, so this object reports itself as the SSL
			// variant.
			return fConstants.sSSLType;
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
			// Returns the stored reference, so changes to its elements reach this config. A null
			// value means the platform's defaults apply.
			return mySSL.myEnabledCiphers;
		}

		public virtual void setEnabledCiphers(string[] ciphers)
		{
			mySSL.myEnabledCiphers = ciphers;
		}

		/// <summary>
		/// The ciphers the server can enable; the list nSSLInterface.setEnabledCiphers checks against.
		/// </summary>
		public virtual string[] getConfiguredCiphers()
		{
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
			// The socket fields go first, then the SSL block; readExternal keeps the same order.
			base.writeExternal(oos);
			mySSL.writeExternal(oos);
		}

		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);
			mySSL.readExternal(ois);
		}
	}

	/// <summary>
	/// The SSL settings that fSSLConfig and fHTTPSConfig both hold, with their wire form.
	/// </summary>
	internal sealed class fSSLSettings
	{
		/// <summary>
		/// The fields are internal so the two config classes can read and write them directly.
		/// Apart from the configured ciphers, every field starts at its type's default: false or
		/// null.
		/// </summary>
		internal bool myCertRequired;
		internal string myKeyStore;
		internal string myKeyStorePassword;
		internal string myPrivateKeyPassword;
		internal string myTrustStore;
		internal string myTrustStorePassword;
		/// <summary>
		/// Null unless setEnabledCiphers or readExternal sets it.
		/// </summary>
		internal string[] myEnabledCiphers;
		/// <summary>
		/// Starts as every TLS cipher suite this platform names; a configuration read from the wire
		/// carries the server's list instead.
		/// </summary>
		internal string[] myConfiguredCiphers = Enum.GetNames(typeof(TlsCipherSuite));
		/// <summary>
		/// The random source, CRL and provider settings are plain strings that this class never
		/// interprets.
		/// </summary>
		internal string myRandomProvider;
		internal string myRandomAlgorithm;
		internal string myCRL;
		internal string myCRLClassName;
		internal string myProvider;
		internal string myPKCS11ConfigFile;
		internal string myPKCS11NSSName;

		internal void writeExternal(fEventOutputStream oos)
		{
			// The block is 15 values: one boolean, five strings, two string arrays, then seven
			// strings. readExternal reads exactly this sequence.
			oos.writeBoolean(myCertRequired);
			oos.writeString(myKeyStore);
			oos.writeString(myKeyStorePassword);
			oos.writeString(myPrivateKeyPassword);
			oos.writeString(myTrustStore);
			oos.writeString(myTrustStorePassword);
			// The enabled ciphers may be null here; writeStringArray receives the field as it
			// stands.
			oos.writeStringArray(myEnabledCiphers);
			// The configured list is written too, so the reader gets the sender's list in place of
			// its own platform default.
			oos.writeStringArray(myConfiguredCiphers);
			oos.writeString(myRandomProvider);
			oos.writeString(myRandomAlgorithm);
			oos.writeString(myCRL);
			oos.writeString(myCRLClassName);
			oos.writeString(myProvider);
			oos.writeString(myPKCS11ConfigFile);
			oos.writeString(myPKCS11NSSName);
		}

		internal void readExternal(fEventInputStream ois)
		{
			// Must stay in the same order as writeExternal. A changed position makes each later
			// value land in the wrong field.
			myCertRequired = ois.readBoolean();
			myKeyStore = ois.readString();
			myKeyStorePassword = ois.readString();
			myPrivateKeyPassword = ois.readString();
			myTrustStore = ois.readString();
			myTrustStorePassword = ois.readString();
			myEnabledCiphers = ois.readStringArray();
			// Overwrites the initializer's platform list with whatever the stream carries.
			myConfiguredCiphers = ois.readStringArray();
			myRandomProvider = ois.readString();
			myRandomAlgorithm = ois.readString();
			myCRL = ois.readString();
			myCRLClassName = ois.readString();
			myProvider = ois.readString();
			myPKCS11ConfigFile = ois.readString();
			myPKCS11NSSName = ois.readString();
		}
	}
}
