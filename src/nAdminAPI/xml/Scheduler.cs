using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// A scheduler entry of the realm (an item of NirvanaRealm.RealmSchedulerSet). The export model names
	/// no content for it, so it serializes as an empty element.
	/// </summary>
	[Serializable]
	public class Scheduler
	{
	}
}
