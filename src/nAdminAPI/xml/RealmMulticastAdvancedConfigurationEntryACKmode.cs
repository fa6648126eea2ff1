using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// The acknowledgement mode of a multicast interface
	/// (RealmMulticastAdvancedConfigurationEntry.ACKmode); the model names only its default.
	/// </summary>
	[Serializable]
	public enum RealmMulticastAdvancedConfigurationEntryACKmode
	{
		ACKWINDOW,
	}
}
