using System;

namespace com.lanritro.nirvana.nAdminAPI
{
	/// <summary> <P>This exception is raised when performing a remove operation that is not supported by the server.	
	/// </P>
	/// 
	/// </summary>
	public class nUnsupportedRemoveException:nBaseAdminException
	{
		/// <summary> Construct a new exception
		/// 
		/// </summary>
		public nUnsupportedRemoveException():base("Remove operation attempted is not supported")
		{
		}
		
		
		/// <summary> Construct a new exception
		/// 
		/// </summary>
		/// <param name="message">detail string
		/// </param>
		public nUnsupportedRemoveException(System.String message):base("Remove operation attempted is not supported: " + message)
		{
		}
	}
}
