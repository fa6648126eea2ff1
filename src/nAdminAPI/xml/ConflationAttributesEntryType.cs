using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// The conflation type of a data group (ConflationAttributesEntry.type, written only when
	/// typeSpecified). The export model names no value, but XmlSerializer refuses an enum without
	/// members, so it holds the two ways of conflating: merge the queued updates into one, or drop
	/// all but the latest.
	/// </summary>
	[Serializable]
	public enum ConflationAttributesEntryType
	{
		Merge,
		Drop,
	}
}
