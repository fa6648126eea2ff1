using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// A join of a channel (an item of ChannelJoinSet). The export model names
	/// no content for it, so it serializes as an empty element.
	/// </summary>
	[Serializable]
	public class ChannelJoinEntry
	{
	}
}
