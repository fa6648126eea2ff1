using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// A key of a channel (an item of ChannelKeySet). The export model names
	/// no content for it, so it serializes as an empty element.
	/// </summary>
	[Serializable]
	public class ChannelKeyEntry
	{
	}
}
