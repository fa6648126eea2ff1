using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// A cipher an SSL interface supports (an item of RealmInterfaceSupportedCipherSet). The export model names
	/// no content for it, so it serializes as an empty element.
	/// </summary>
	[Serializable]
	public class RealmInterfaceSupportedCipher
	{
	}
}
