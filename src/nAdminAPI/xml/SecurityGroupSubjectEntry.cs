using System;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	/// <summary>
	/// A subject in a security group (RealmSecurityGroup.SecurityGroupSubjectEntry). The export model names
	/// no content for it, so it serializes as an empty element.
	/// </summary>
	[Serializable]
	public class SecurityGroupSubjectEntry
	{
	}
}
