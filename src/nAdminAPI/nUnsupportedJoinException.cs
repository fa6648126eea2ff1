using System;

namespace com.lanritro.nirvana.nAdminAPI
{
	/// <summary> <P>This exception is raised when performing a join operation that is not supported by the server.	
	/// </P>
	/// 
	/// </summary>
	public class nUnsupportedJoinException:nBaseAdminException
	{
		/// <summary> Construct a new exception
		/// 
		/// </summary>
		public nUnsupportedJoinException():base("Join operation attempted is not supported")
		{
		}
		
		
		/// <summary> Construct a new exception
		/// 
		/// </summary>
		/// <param name="message">detail string
		/// </param>
		public nUnsupportedJoinException(System.String message):base("Join operation attempted is not supported: " + message)
		{
		}
	}
}
