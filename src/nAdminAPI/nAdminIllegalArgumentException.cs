using System;

namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// <para>
    /// This exception is thrown if an illegal argument is passed to the admin API
    /// </para>
    /// </summary>
    public class nAdminIllegalArgumentException : nBaseAdminException
    {
        /// <summary>
        /// <para>
        /// This constructor initializes a new instance with no detailed message.
        /// </para>
        /// </summary>
        public nAdminIllegalArgumentException()
            : base("Illegal argument passed")
        {
        }

        /// <summary>
        /// <para>
        /// This constructor initializes a new instance with the specified message.
        /// </para>
        /// </summary>
        public nAdminIllegalArgumentException(String message)
            : base("Illegal argument passed: " + message)
        {
        }
    }
}
