using System;
using com.lanritro.foundation.drivers.configuration;
using com.lanritro.nirvana.client;

namespace com.lanritro.nirvana.nAdminAPI{
	
	/// <summary>
	/// Custom Header objects for use with Http realm aliases
	/// </summary>
	public class nCustomHeader{
		private fCustomHeader myHeader;
		
		/// <summary>
		/// Constructor for internal use only
		/// _no user should ever have to instantiate one of these directly
		/// </summary>
		protected internal nCustomHeader(fCustomHeader header)
		{
			myHeader = header;
		}
		
		/// <summary>
		/// Constructor for use internally only, users should use the factory methods within the nHttp class
		/// </summary>
		/// <param name="key"> </param>
		/// <param name="value"> </param>
		/// <param name="userAgents"> </param>
		public nCustomHeader(String key, String value, String userAgents)
		{
			// An empty or null key is refused here, while value and userAgents are passed through
			// unchecked.
			if (key == null || key.Length == 0)
			{
				throw new nIllegalArgumentException("Key must be at least 1 or more characters");
			}
			myHeader = new fCustomHeader(key, value, userAgents);
		}
		
		/// <summary>
		/// @return the name of the header to be sent
		/// </summary>
		public String getKey()
		{
			return myHeader.getMyKey();
		}
		
		/// <summary>
		/// @return the value of the header to be sent
		/// </summary>
		public String getValue()
		{
			return myHeader.getMyValue();
		}
		
		/// <summary>
		/// @return the semi-colon-separated pattern to compare against the User-Agent header to decide on sending
		/// </summary>
		public String getUserAgents()
		{
			return myHeader.getMyUserAgents();
		}
		
		/// <summary>
		/// Set the value of the header to be sent
		/// </summary>
		/// <param name="value"> </param>
		public void setMyValue(String value)
		{
			myHeader.setMyValue(value);
		}
		
		/// <summary>
		/// Set the semi-colon-separated pattern to compare against the User-Agent header
		/// </summary>
		/// <param name="myUserAgents"> </param>
		public void setMyUserAgents(String myUserAgents)
		{
			myHeader.setMyUserAgents(myUserAgents);
		}
		
		/// <summary>
		/// Get the header (for internal use only)
		/// </summary>
		/// <returns> </returns>
		protected internal fCustomHeader getHeader()
		{
			return myHeader;
		}
	}

}
