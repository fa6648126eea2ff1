/*
 * Adds SSL settings to the HTTP interface: key store, trust store and their passwords, certificate
 * alias, cipher lists, random source, CRL and PKCS#11 options. The config constructor copies each
 * of these from an fHTTPSConfig. convert writes the HTTP settings first and then these back. Only
 * the setters for the cipher list, key and trust stores, passwords and alias check their input;
 * the other setters store values as given.
 */
using System;
using com.lanritro.foundation.drivers.configuration;

namespace com.lanritro.nirvana.nAdminAPI
{
    public class nHTTPSInterface : nHTTPInterface, nSSLInterfaceAPI
	{
		/// <summary>
		/// Client certificates are required unless a setter or the config says otherwise.
		/// </summary>
		internal bool myClientCertRequired = true;
		internal System.String myKeyStore;
		internal System.String myKeyStorePassword;
		internal System.String myAlias;
		internal System.String myTruststore;
		internal System.String myTruststorePassword;
		internal System.String myPrivatePassword;
		internal System.String[] myCiphers;
		/// <summary>
		/// Holds the cipher names that setEnabledCiphers accepts. In this class it is filled only
		/// from the config's configured ciphers.
		/// </summary>
		internal System.String[] mySupportedCiphers;
		internal System.String myRndAlg;
		internal System.String myRndProv;
		internal System.String myCRL;
		internal System.String myCRLClassName;
		internal System.String myProvider;
		internal System.String myPKCS11Location;
		internal System.String myPKCS11NSSName;


		
		public nHTTPSInterface(System.String adapter, int port):this(adapter, port, true)
		{
		}
		
		/// <summary>
		/// Public instances use the name "unassigned" and protocol "nhps". Adapter and port are
		/// checked as for the HTTP interface.
		/// </summary>
		public nHTTPSInterface(System.String adapter, int port, bool autostart):base("unassigned", "nhps", adapter, port, autostart)
		{
		}

		public virtual System.String[] getEnabledCiphers()
		{
			return myCiphers;
		}
		
		public virtual void  setEnabledCiphers(System.String[] ciphers)
		{
			// Every requested name is checked by linear search before anything is stored, so one
			// unsupported cipher throws and leaves the enabled list unchanged. Example: with
			// supported {A, B} and request {B, C}, B matches at index 1, while C scans both
			// entries and throws. An empty request stores an empty list.
			for (int i = 0; i < ciphers.Length; i++)
			{
				int z = 0;
				bool matched = false;
				while (z < mySupportedCiphers.Length && !matched)
				{
					if (ciphers[i].Equals(mySupportedCiphers[z]))
					{
						matched = true;
					}
					else
					{
						z++;
					}
				}
				if (!matched)
				{
					throw new nAdminIllegalArgumentException("Cipher not found in supported cipher list :" + ciphers[i]);
				}
			}
			myCiphers = ciphers;
		}
		
		/// <summary>
		/// Passing false skips the supported-list check and stores the array as given.
		/// </summary>
		public virtual void  setEnabledCiphers(System.String[] ciphers, bool checkSupported)
		{
			if (checkSupported)
				setEnabledCiphers(ciphers);
			else
				myCiphers = ciphers;
		}
		
		public virtual System.String getAlias()
		{
			return myAlias;
		}
		/// <summary>
		/// An invalid password throws before the stored one is replaced.
		/// </summary>
		public virtual void  setPrivateKeyPassword(System.String password)
		{
			validatePassword(password);
			myPrivatePassword = password;
		}
		
		public virtual void  setAlias(System.String alias)
		{
			// A non-null alias equal to any listed value is rejected, so a single space or an
			// empty string throws, while null is stored.
			System.String[] test = new System.String[]{"\0000", " ", "", null};
			for (int i = 0; i < test.Length; i++)
			{
				if (alias != null && alias.Equals(test[i]))
				{
					throw new nAdminIllegalArgumentException("Certificate alias can not be " + alias);
				}
			}
			myAlias = alias;
		}
		
		public virtual bool getCertRequired()
		{
			return myClientCertRequired;
		}
		
		public virtual System.String getProvider()
		{
			return myProvider;
		}
		
		public virtual void  setProvider(System.String provider)
		{
			this.myProvider = provider;
		}
		
		public virtual void  setPKCS11ConfigFile(System.String location)
		{
			myPKCS11Location = location;
		}
		
		public virtual System.String getPKCS11ConfigFile()
		{
			return myPKCS11Location;
		}
		
		public virtual void  setPKCS11NSSName(System.String name)
		{
			myPKCS11NSSName = name;
		}
		
		public virtual System.String getPKCS11NSSName()
		{
			return myPKCS11NSSName;
		}
		
		/// <summary>
		/// Shared by setKeyStore and setTrustStore. It only rejects a non-null value equal to one
		/// of the listed ones, so it does not check whether a given path exists.
		/// </summary>
		private void  validateKeystore(System.String keystore)
		{
			System.String[] test = new System.String[]{"\0000", " ", "", null};
			for (int i = 0; i < test.Length; i++)
			{
				if (keystore != null && keystore.Equals(test[i]))
				{
					throw new nAdminIllegalArgumentException("Keystore supplied is invalid");
				}
			}
		}
		
		/// <summary>
		/// Shared by the key store, trust store and private key password setters, and applies the
		/// same rule as validateKeystore.
		/// </summary>
		private void  validatePassword(System.String password)
		{
			System.String[] test = new System.String[]{"\0000", " ", "", null};
			for (int i = 0; i < test.Length; i++)
			{
				if (password != null && password.Equals(test[i]))
				{
					throw new nAdminIllegalArgumentException("Password supplied is invalid");
				}
			}
		}
		
		public virtual void  setCertRequired(bool required)
		{
			myClientCertRequired = required;
		}
		
		public virtual System.String getKeyStore()
		{
			return myKeyStore;
		}
		
		public virtual void  setKeyStore(System.String keyStore)
		{
			validateKeystore(keyStore);
			myKeyStore = keyStore;
		}
		
		public virtual void  setKeyStorePassword(System.String keyStorePassword)
		{
			validatePassword(keyStorePassword);
			myKeyStorePassword = keyStorePassword;
		}
		
		public virtual System.String getTrustStore()
		{
			return myTruststore;
		}
		
		public virtual void  setTrustStore(System.String trustStore)
		{
			validateKeystore(trustStore);
			myTruststore = trustStore;
		}
		
		/// <summary>
		/// Returns the stored array itself, so changing its elements changes what setEnabledCiphers
		/// accepts.
		/// </summary>
		public virtual System.String[] getSupportedCiphers()
		{
			return mySupportedCiphers;
		}
		
		public virtual void  setTrustStorePassword(System.String trustStorePassword)
		{
			validatePassword(trustStorePassword);
			myTruststorePassword = trustStorePassword;
		}
		
		public virtual System.String getRandomAlgorithm()
		{
			return myRndAlg;
		}
		
		public virtual System.String getRandomProvider()
		{
			return myRndProv;
		}
		
		public virtual void  setRandomAlgorithm(System.String alg)
		{
			myRndAlg = alg;
		}
		
		public virtual void  setRandomProvider(System.String prov)
		{
			myRndProv = prov;
		}
		
		public virtual void  setCRLFile(System.String fileName)
		{
			myCRL = fileName;
		}
		
		public virtual System.String getCRLFile()
		{
			return myCRL;
		}
		
		public virtual System.String getCRLValidationClassName()
		{
			return myCRLClassName;
		}
		
		public virtual void  setCRLValidationClassName(System.String className)
		{
			myCRLClassName = className;
		}



        internal nHTTPSInterface()
		{
		}
        /// <summary>
        /// The HTTP constructor runs first and loads the common and HTTP settings. This constructor
        /// then copies the SSL fields without validation, including the supported cipher list.
        /// </summary>
        internal nHTTPSInterface(fHTTPSConfig cfg, nInterfaceManager im)
			: base(cfg, im)
		{
			this.myClientCertRequired = cfg.getCertRequired();
			this.myKeyStore = cfg.getKeyStore();
			this.myKeyStorePassword = cfg.getKeyStorePassword();
			this.myAlias = cfg.getAlias();
			this.myTruststore = cfg.getTrustStore();
			this.myTruststorePassword = cfg.getTrustStorePassword();
			this.myPrivatePassword = cfg.getPrivateKeyPassword();
			this.myCiphers = cfg.getEnabledCiphers();
			this.mySupportedCiphers = cfg.getConfiguredCiphers();
			this.myRndProv = cfg.getRandomProvider();
			this.myRndAlg = cfg.getRandomAlgorithm();
			this.myCRL = cfg.getCRL();
			this.myCRLClassName = cfg.getCRLClassName();
			this.myProvider = cfg.getProvider();
			this.myPKCS11Location = cfg.getPKCS11ConfigFile();
			this.myPKCS11NSSName = cfg.getPKCS11NSSName();
		}

        internal override fDriverConfig convert()
		{
			// Builds a new SSL config with name, adapter and port, then fills it in through
			// convert(fHTTPSConfig).
			fHTTPSConfig cfg = new fHTTPSConfig(Name, getAdapter(), getPort());
			convert(cfg);
			return cfg;
		}

        internal void convert(fHTTPSConfig cfg)
		{
			// The cast selects the HTTP overload, so the common and HTTP settings are written
			// before the SSL ones.
			base.convert((fHTTPConfig) cfg);
			
			cfg.setCertRequired(myClientCertRequired);
			cfg.setAlias(myAlias);
			cfg.setKeyStore(myKeyStore);
			cfg.setKeyStorePassword(myKeyStorePassword);
			cfg.setPrivateKeyPassword(myPrivatePassword);
			cfg.setTrustStore(myTruststore);
			cfg.setTrustStorePassword(myTruststorePassword);
			// Only the enabled ciphers are written. The supported list read by the constructor is
			// not set back.
			cfg.setEnabledCiphers(myCiphers);
			cfg.setRandomAlgorithm(myRndAlg);
			cfg.setRandomProvider(myRndProv);
			cfg.setCRL(myCRL);
			cfg.setCRLClassName(myCRLClassName);
			cfg.setProvider(myProvider);
			cfg.setPKCS11ConfigFile(myPKCS11Location);
			cfg.setPKCS11NSSName(myPKCS11NSSName);
		}
	}
}
