/*
 * Admin exception for operations denied for lack of privileges. A supplied message replaces the
 * default text entirely.
 */
using System;

namespace com.lanritro.nirvana.nAdminAPI
{
    [Serializable]
	public class nInsufficientPrivilegesException : nBaseAdminException
	{
		public nInsufficientPrivilegesException()
			: base("Insufficient privileges for attempted operation")
		{
		}
		public nInsufficientPrivilegesException(System.String message)
            : base(message)
		{
		}
	}
}
