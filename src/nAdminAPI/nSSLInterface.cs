using System;
using com.lanritro.foundation.fExceptions;
using fConstants=com.lanritro.foundation.fConstants;
using com.lanritro.nirvana.nAdminAPI.utils;
using com.lanritro.foundation.drivers.configuration;


namespace com.lanritro.nirvana.nAdminAPI
{
	
	/// <summary> <P>The SSL interface which is used to configure Nirvana server to accept encrypted SSL connections.</P>
	/// </summary>
	public class nSSLInterface:nSocketInterface, nSSLInterfaceAPI
	{
		/// <summary>Returns the list of ciphers for this interface
		/// </summary>
		/// <returns> list of ciphers
		/// </returns>
		public virtual System.String[] getEnabledCiphers()
		{
			// Returns the stored array itself, not a copy, so a caller that changes it changes
			// this interface's cipher list.
			return myCiphers;
		}
		/// <summary>Sets the ciphers for this interface
		/// </summary>
		/// <param name="ciphers">list of ciphers
		/// 
		/// </param>
		public virtual void  setEnabledCiphers(System.String[] ciphers)
		{
			// Each requested cipher must exactly and case-sensitively match an entry in the
			// supported list. A null array throws on Length, and an empty array passes and clears
			// the enabled list.
			for (int i = 0; i < ciphers.Length; i++)
			{
				int j = 0;
				bool found = false;
				while (j < mySupportedCiphers.Length && !found)
				{
					if (ciphers[i].Equals(mySupportedCiphers[j]))
					{
						found = true;
					}
					else
					{
						j++;
					}
				}

				// Throws on the first unsupported cipher, before anything is assigned, so a
				// rejected call leaves the previous cipher list in place.
				if (!found)
				{
					throw new nAdminIllegalArgumentException("Cipher not found in supported cipher list :" + ciphers[i]);
				}
			}

			// Keeps the caller's array reference, so later changes to that array show up here.
			myCiphers = ciphers;
		}
		
		/// <summary>Sets the ciphers for this interface
		/// </summary>
		/// <param name="ciphers">list of ciphers
		/// </param>
		/// <param name="checkSupported">if true then check supported ciphers
		/// 
		/// </param>
		public virtual void  setEnabledCiphers(System.String[] ciphers, bool checkSupported)
		{
			if (checkSupported)
			{
				setEnabledCiphers(ciphers);
			}
			else
			{
				// Skips the supported-list check entirely, so any names, or null, are accepted as
				// given.
				myCiphers = ciphers;
			}
		}

		/// <summary>Returns the alias for the certificate
		/// </summary>
		/// <returns> certificate alias
		/// 
		/// </returns>
		public virtual System.String getAlias()
		{
			return myAlias;
		}
       
        /// <summary> Returns the name of preferred provider.</summary>
        /// <returns> preferred provider.
        /// </returns>
        public virtual System.String getProvider()
        {
            return myProvider;
        }

        /// <summary> Sets the name of preferred provider.</summary>
        /// <param name="provider">preferred provider.
        /// </param>
        public virtual void setProvider(System.String provider)
        {
            this.myProvider = provider;
        }


        public virtual void setPKCS11ConfigFile(String location)
        {
            this.myPKCS11Location = location;
        }

        public virtual System.String getPKCS11ConfigFile()
        {
            return myPKCS11Location;
        }

        public virtual void setPKCS11NSSName(System.String name)
        {
            this.myPKCS11NSSName = name;
        }

        public virtual System.String getPKCS11NSSName()
        {
            return myPKCS11NSSName;
        }


		/// <summary>Sets the password to use for accessing the private key in the server's keystore
		/// 
		/// </summary>
        /// <param name="password">password string
		/// </param>
		public virtual void  setPrivateKeyPassword(System.String password)
		{		
            validatePassword(password);
			myPrivatePassword = password;
		}
		
		
		/// <summary>Sets the certificate to use from the server's keystore
		/// 
		/// </summary>
        /// <param name="alias">certificate alias
		/// </param>
		public virtual void  setAlias(System.String alias)
		{
            // An alias equal to any entry here, such as a single space or the empty string, is
            // rejected. Matching is exact, so other whitespace passes, and a null alias skips the
            // check and is stored.
            System.String[] invalidAliasList = {"\0000", " ", ""};
			for (int i = 0; i < invalidAliasList.Length; i++)
			{	
				if (alias != null)
				{
					if (alias.Equals(invalidAliasList[i]))
					{				
						throw new nAdminIllegalArgumentException("Certificate alias can not be " + alias);
					}
				}
			}

			myAlias = alias;
		}
		
		/// <summary> Returns the client certificate required flag
		/// 
		/// </summary>
        /// <returns> true iff client certificate required
		/// </returns>
		public virtual bool getCertRequired()
		{
			return myClientCertRequired;
		}
		
		/// <summary> Sets the client certificate required flag
		/// 
		/// </summary>
        /// <param name="required">true iff client certificate required
		/// </param>
		public virtual void  setCertRequired(bool required)
		{
            myClientCertRequired = required;
		}


		/// <summary>Returns the path of the keystore to use
		/// 
		/// </summary>
        /// <returns> keystore path
		/// </returns>
		public virtual System.String getKeyStore()
		{
			return myKeyStore;
		}
		
		/// <summary>Sets the keystore to use
		/// 
		/// </summary>
        /// <param name="keyStore">path of keystore file
		/// </param>
		public virtual void  setKeyStore(System.String keyStore)
		{
            // Validation runs before assignment, so a rejected path leaves the earlier keystore
            // unchanged.
            validateKeystore(keyStore);
			myKeyStore = keyStore;
		}

        /// <summary>
        /// Shared by the keystore and trust store setters, so both follow the same rules: null is
        /// allowed, and only exact matches against the list are rejected.
        /// </summary>
        private void validateKeystore(String keystore)
        {
            System.String[] invalidKeystoreList = { "\0000", " ", "" };
            for (int i = 0; i < invalidKeystoreList.Length; i++)
            {
                if (keystore != null)
                {
                    if (keystore.Equals(invalidKeystoreList[i]))
                    {
                        throw new nAdminIllegalArgumentException("Keystore supplied is invalid");
                    }
                }
            }
        }
		
		/// <summary>Sets the password to use for accesing the data contained within the server's
		/// keystore
		/// 
		/// </summary>
		/// <param name="keyStorePassword">password
		/// </param>
		public virtual void  setKeyStorePassword(System.String keyStorePassword)
		{
            validatePassword(keyStorePassword);
			myKeyStorePassword = keyStorePassword;
		}

        private void validatePassword(String password)
        {
        }

        /// <summary> Sets the certificate revocation file to use this is a PEM encoded file with entries
        /// for all certificates that have been revoked by the Certificate signing authority.
        /// </summary>
        /// <param name="fileName">PEM file name.
        /// </param>
        public virtual void setCRLFile(String fileName)
        {
            myCRL = fileName;
        }

        /// <summary> Returns the certificate revocation file.
        /// </summary>
        /// <returns> filename PEM file.
        /// </returns>
        public virtual String getCRLFile()
        {
            return myCRL;
        }

        public virtual String getCRLValidationClassName()
        {
            return myCRLClassName;
        }

        public virtual void setCRLValidationClassName(String className)
        {
            myCRLClassName = className;
        }

		/// <summary>Returns the trust store for this interface
		/// 
		/// </summary>
        /// <returns> trust store
		/// </returns>
		public virtual System.String getTrustStore()
		{
			return myTruststore;
		}
		
		/// <summary>Sets the trust store for this interface
		/// 
		/// </summary>
        /// <param name="trustStore">trust store
		/// </param>
		public virtual void  setTrustStore(System.String trustStore)
		{
            // Trust store paths are checked by the same rules as keystore paths.
            validateKeystore(trustStore);
            myTruststore = trustStore;
		}
		
		/// <summary>Returns the list of supported ciphers for this interface
        /// 
		/// </summary>
        /// <returns> list of supported ciphers
		/// </returns>
        public virtual System.String[] getSupportedCiphers()
		{
			return mySupportedCiphers;
		}


		/// <summary>Sets the password to use for accesing the data contained within the trust store 
		/// 
		/// </summary>
        /// <param name="trustStorePassword">password
		/// </param>
		public virtual void  setTrustStorePassword(System.String trustStorePassword)
		{
            validatePassword(trustStorePassword);
			myTruststorePassword = trustStorePassword;
		}
		
        /// <summary>Returns the secure random algorithm selected  
        /// 
        /// </summary>
        /// <returns> algorithm name
        /// </returns>
        public virtual System.String getRandomAlgorithm()
        {
            return myRndAlg;
        }


        /// <summary>Set the secure random algorithm selected  
        /// 
        /// </summary>
        /// <param name="alg">algorithm name
        /// </param>
        public virtual void setRandomAlgorithm(System.String alg)
        {
            myRndAlg = alg;
        }



        /// <summary>Returns the secure random algorithm provider
        /// 
        /// </summary>
        /// <returns> provider
        /// </returns>
        public virtual System.String getRandomProvider()
        {
            return myRndProv;
        }


        /// <summary>Set the secure random algorithm provider
        /// 
        /// </summary>
        /// <param name="prov">provider
        /// </param>
        public virtual void setRandomProvider(System.String prov)
        {
            myRndProv = prov;
        }



		// ==============================================================================
		//	
		//  ---[ PRIVATE STUFF ]---
		//	
		// ==============================================================================


        internal System.String myKeyStore;
		internal System.String myKeyStorePassword;
		internal System.String myAlias;
		internal System.String myTruststore;
		internal System.String myTruststorePassword;
		internal System.String myPrivatePassword;
		/// <summary>
		/// Defaults to true for instances built by the adapter and deserialization constructors;
		/// the configuration constructor overwrites it.
		/// </summary>
		internal bool myClientCertRequired = true;
		internal System.String[] myCiphers;
		internal System.String[] mySupportedCiphers;
        internal System.String myRndAlg;
        internal System.String myRndProv;
        internal System.String myCRL;
        internal System.String myCRLClassName;
        internal System.String myProvider = null;
        internal System.String myPKCS11Location = null;
        internal System.String myPKCS11NSSName = null;
	
		/// <summary>Constructs nSSLInterface, required by de-serialization
		/// </summary>
		internal nSSLInterface() : base()
		{
			
			return ;
		}

		/// <summary>Constructs nSSLInterface
		/// </summary>
		/// <param name="cfg">interface configuartion object

		/// </param>
		/// <param name="im">interface manager
		/// 
		/// </param>
		internal nSSLInterface(fSSLConfig cfg, nInterfaceManager im) : base((fSocketConfig) cfg, im)
		{
			// Copies every SSL setting out of the driver configuration, so this object reflects
			// the configuration as it was at construction time.
			myClientCertRequired = cfg.getCertRequired();
			myKeyStore = cfg.getKeyStore();
			myKeyStorePassword = cfg.getKeyStorePassword();
			myAlias = cfg.getAlias();
			myTruststore = cfg.getTrustStore();
			myTruststorePassword = cfg.getTrustStorePassword();
			myPrivatePassword = cfg.getPrivateKeyPassword();
			myCiphers = cfg.getEnabledCiphers();
			// The supported list is only read from the configuration here, and convert never
			// writes it back; it only serves as the reference list for setEnabledCiphers.
			mySupportedCiphers = cfg.getConfiguredCiphers();
            myRndProv = cfg.getRandomProvider();
            myRndAlg = cfg.getRandomAlgorithm();
            myCRL = cfg.getCRL();
            myCRLClassName = cfg.getCRLClassName();
            myProvider = cfg.getProvider();
            myPKCS11Location = cfg.getPKCS11ConfigFile();
            myPKCS11NSSName = cfg.getPKCS11NSSName();
		}

		/// <summary>Constructs nSSLInterface
		/// </summary>
		/// <param name="adapter">adapter name
		/// </param>
		/// <param name="port">adapter port
		/// 
		/// </param>
		public nSSLInterface(System.String adapter, int port): this(adapter, port, true)
		{
			
			// Delegates with autostart set to true.
			return ;
		}
		
		/// <summary>Constucts nSSLInterface
		/// </summary>
		/// <param name="adapter">adapter name
		/// </param>
		/// <param name="port">adapter port
		/// </param>
		/// <param name="autostart">if true then interface is automatically started
        /// </param>
		public nSSLInterface(System.String adapter, int port, bool autostart): base("unassigned", "nsps", adapter, port, autostart)
		{
			
			return ;
		}
		
		/// <summary>Packs this connection into a fConstants.fSSLConfig configuration object
		/// </summary>
		/// <returns> Object
		/// </returns>
		internal override fDriverConfig convert()
		{
			// Name, adapter and port go into the constructor, and every other setting is copied by
			// convert(cfg).
			fSSLConfig cfg = new fSSLConfig(Name, getAdapter(), getPort());
			this.convert(cfg);
			return cfg;
		}
		
		/// <summary>Packs this connection into a fConstants.fSSLConfig configuration object
		/// </summary>
		/// <param name="cfg">configuration object where data is to be saved to
		/// </param>
		internal void  convert(fSSLConfig cfg)
		{
			// The base call fills in the shared socket settings before the SSL-specific fields are
			// written onto the same object.
			base.convert(cfg);
			cfg.setCertRequired(myClientCertRequired);		
			cfg.setAlias(myAlias);
			cfg.setKeyStore(myKeyStore);
			cfg.setKeyStorePassword(myKeyStorePassword);
			cfg.setPrivateKeyPassword(myPrivatePassword);
			cfg.setTrustStore(myTruststore);
			cfg.setTrustStorePassword(myTruststorePassword);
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
