using System;

namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// <para>
    /// This exception is thrown if an admin operation is refused for security reasons
    /// </para>
    /// </summary>
    public class nAdminSecurityException : nBaseAdminException
    {
        /// <summary>
        /// <para>
        /// This constructor initializes a new instance with no detailed message.
        /// </para>
        /// </summary>
        public nAdminSecurityException()
            : base("Admin security exception generated for attempted operation")
        {
        }

        /// <summary>
        /// <para>
        /// This constructor initializes a new instance with the specified message.
        /// </para>
        /// </summary>
        public nAdminSecurityException(String message)
            : base("Admin Security : " + message)
        {
        }
    }
}
