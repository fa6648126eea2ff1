/*
 * Admin exception for adding an ACL entry that already exists. A given message is appended after
 * the fixed text.
 */
using System;
namespace com.lanritro.nirvana.nAdminAPI
{
	
	[Serializable]
	public class nDuplicateACLEntryException:nBaseAdminException
	{
		public nDuplicateACLEntryException():base("ACL Entry already exists for the specified object")
		{
		}
		public nDuplicateACLEntryException(System.String message):base("ACL Entry already exists for the specified object: " + message)
		{
		}
	}
}
