using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// The encryption level of a multicast interface
	/// (RealmMulticastSecurityConfigurationEntry.encryptionlevel); the model names only its default.
	/// </summary>
	[Serializable]
	public enum RealmMulticastSecurityConfigurationEntryEncryptionlevel
	{
		NONE,
	}
}
