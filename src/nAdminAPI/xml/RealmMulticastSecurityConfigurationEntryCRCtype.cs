using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// The packet signature type of a multicast interface
	/// (RealmMulticastSecurityConfigurationEntry.CRCtype); the model names only its default.
	/// </summary>
	[Serializable]
	public enum RealmMulticastSecurityConfigurationEntryCRCtype
	{
		NONE,
	}
}
