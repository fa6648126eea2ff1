using System;

namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// <para>
    /// This is a base class for all exceptions thrown by the admin API
    /// </para>
    /// </summary>
    public class nBaseAdminException : Exception
    {
        /// <summary>
        /// <para>
        /// This constructor initializes a new instance with the specified message.
        /// </para>
        /// </summary>
        public nBaseAdminException(String msg) : base(msg)
        {
        }
    }
}
