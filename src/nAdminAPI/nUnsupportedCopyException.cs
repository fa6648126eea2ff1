using System;

namespace com.lanritro.nirvana.nAdminAPI
{
	/// <summary> <P>This exception is raised when performing a copy operation that is not supported 
	/// by the server.</P>
	/// 
	/// </summary>
	public class nUnsupportedCopyException:nBaseAdminException
	{
		/// <summary> Construct a new exception
		/// 
		/// </summary>
		public nUnsupportedCopyException():base("Copy operation attempted is not supported")
		{
		}
		
		
		/// <summary> Construct a new exception
		/// 
		/// </summary>
		/// <param name="message">detail string
		/// </param>
		public nUnsupportedCopyException(System.String message):base("Copy operation attempted is not supported: " + message)
		{
		}
	}
}
