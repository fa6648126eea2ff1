using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// A channel of the realm (an item of NirvanaRealm.ChannelSet). The export model names
	/// no content for it, so it serializes as an empty element.
	/// </summary>
	[Serializable]
	public class ChannelEntry
	{
	}
}
