using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// A cluster the realm belongs to (an item of NirvanaRealm.ClusterSet). The export model names
	/// no content for it, so it serializes as an empty element.
	/// </summary>
	[Serializable]
	public class ClusterEntry
	{
	}
}
