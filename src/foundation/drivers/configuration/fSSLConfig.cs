// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.drivers.configuration
{
	public class fSSLConfig : global::com.lanritro.foundation.drivers.configuration.fSocketConfig
	{
		public virtual bool getCertRequired()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getKeyStore()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getKeyStorePassword()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getTrustStore()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getTrustStorePassword()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getPrivateKeyPassword()
		{
			throw new System.NotImplementedException();
		}
		public virtual string[] getEnabledCiphers()
		{
			throw new System.NotImplementedException();
		}
		public virtual string[] getConfiguredCiphers()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getRandomProvider()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getRandomAlgorithm()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getCRL()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getCRLClassName()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getProvider()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getPKCS11ConfigFile()
		{
			throw new System.NotImplementedException();
		}
		public virtual string getPKCS11NSSName()
		{
			throw new System.NotImplementedException();
		}
		public fSSLConfig(string name, string adapter, int port) : base(name, adapter, port)
		{
		}
		public virtual void setCertRequired(bool clientCertRequired)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setKeyStore(string keyStore)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setKeyStorePassword(string keyStorePassword)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setPrivateKeyPassword(string privatePassword)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setTrustStore(string truststore)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setTrustStorePassword(string truststorePassword)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setEnabledCiphers(string[] ciphers)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setRandomAlgorithm(string rndAlg)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setRandomProvider(string rndProv)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setCRL(string cRL)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setCRLClassName(string cRLClassName)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setProvider(string provider)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setPKCS11ConfigFile(string pKCS11Location)
		{
			throw new System.NotImplementedException();
		}
		public virtual void setPKCS11NSSName(string pKCS11NSSName)
		{
			throw new System.NotImplementedException();
		}
	}
}
