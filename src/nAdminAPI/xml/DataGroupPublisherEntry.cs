using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// A publisher of a data group (DataGroupEntry.DataGroupPublisherEntry). The export model names
	/// no content for it, so it serializes as an empty element.
	/// </summary>
	[Serializable]
	public class DataGroupPublisherEntry
	{
	}
}
