using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// The realm's permissions (NirvanaRealm.RealmPermissionSet). The export model names
	/// no content for it, so it serializes as an empty element.
	/// </summary>
	[Serializable]
	public class RealmPermissionSet
	{
	}
}
