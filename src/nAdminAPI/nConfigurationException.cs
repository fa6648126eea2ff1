using System;

namespace com.lanritro.nirvana.nAdminAPI{
	
	/// <summary>
	/// nConfigurationException is a general exception that is thrown when an attempt to carry out a configuration operation has failed.
	/// </summary>
	public class nConfigurationException : nBaseAdminException{
		
		/// <summary>
		/// Instantiate a new exception. </p>
		/// 
		/// </summary>
		public nConfigurationException():base("Exception - Attempted configuration operation failed")
		{
		}
		
		/// <summary>
		/// This method can be used to print debug information. Use a string describing a failed operation.
		/// 
		/// Example: Instantiating an nConfigurationException passing the constructor a string beginning with "Loding configuration failed:" will provide the output "Loading configuration failed:" when caught.
		/// 
		/// </summary>
		/// <param name="message"> </param>
		public nConfigurationException(String message):base("Exception - Attempted configuration operation failed: " + message)
		{
		}
		
	}
}
