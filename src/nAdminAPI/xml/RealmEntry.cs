using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// A realm known to this realm (an item of NirvanaRealm.RealmSet). The export model names
	/// no content for it, so it serializes as an empty element.
	/// </summary>
	[Serializable]
	public class RealmEntry
	{
	}
}
