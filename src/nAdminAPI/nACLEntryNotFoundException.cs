using System;

namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// <para>
    /// This exception is thrown if an nACLEntry can not be found
    /// </para>
    /// </summary>
    public class nACLEntryNotFoundException : nBaseAdminException
    {
        /// <summary>
        /// <para>
        /// This constructor initializes a new instance with no detailed message.
        /// </para>
        /// </summary>
        public nACLEntryNotFoundException()
            : base("ACL Entry not found for the specified object")
        {
        }

        /// <summary>
        /// <para>
        /// This constructor initializes a new instance with the specified message.
        /// </para>
        /// </summary>
        public nACLEntryNotFoundException(String message)
            : base("ACL Entry not found for the specified object: " + message)
        {
        }
    }
}
