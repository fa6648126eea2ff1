using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// The interfaces of the realm (NirvanaRealm.RealmInterfaces). The export model names
	/// no content for it, so it serializes as an empty element.
	/// </summary>
	[Serializable]
	public class RealmInterfaceSet
	{
	}
}
