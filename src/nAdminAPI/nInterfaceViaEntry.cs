namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// Class to represent entries on the 'via' access control list page for an interface
    /// </summary>
    public class nInterfaceViaEntry : nACLEntry
    {

        /// <summary>
        /// Bit index in the entry's permission set that grants connection through this interface.
        /// </summary>
        private const int INTERFACE_CONNECT = 5;

        public nInterfaceViaEntry(string name, string host) : base(name, host)
        {
            // Public constructors always grant connect and mark the entry changed, so it is sent
            // to the server.
            setConnect(true);
        }

        public nInterfaceViaEntry(string subject) : base(subject)
        {
            setConnect(true);
        }

        public nInterfaceViaEntry(nSecurityGroup grp) : base(grp)
        {
            setConnect(true);
        }

        private void setConnect(bool val)
        {
            @set(INTERFACE_CONNECT,val);
            // Flagged as changed even when the bit was already set.
            hasChanged = true;
        }

         /// <summary>
         /// This class shouldn't be directly instantiated.
         /// </summary>
         internal nInterfaceViaEntry() : base()
         {
         }

         /// <summary>
         /// This class shouldn't be directly instantiated.
         /// </summary>
         internal nInterfaceViaEntry(string name, string host, System.Collections.BitArray bitset) : base(name, host, bitset)
         {
         }

         /// <summary>
         /// This class shouldn't be directly instantiated.
         /// </summary>
         internal nInterfaceViaEntry(string subject, System.Collections.BitArray bitset) : base(subject, bitset)
         {
         }


    }
}
