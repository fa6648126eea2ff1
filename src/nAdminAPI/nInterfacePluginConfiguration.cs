namespace com.lanritro.nirvana.nAdminAPI
{
    using nPluginDetails = com.lanritro.nirvana.nbase.nPluginDetails;
    using System;
    using System.Collections;

    /// <summary>
    /// Details of a plugin configured on the server.
    /// </summary>
    public class nInterfacePluginConfiguration
    {
        /// <summary>
        /// This method returns the plugin name
        /// </summary>
        /// <returns> Plugin name. </returns>
        virtual public string Name
        {
            get
            {
                return myDetails.Name;
            }
        }


        /// <summary>
        /// This method returns the plugin description
        /// </summary>
        /// <returns> Plugin description. </returns>
        virtual public string Description
        {
            get
            {
                return myDetails.Description;
            }
        }
        private nPluginDetails myDetails;


        /// <summary>
        /// This method returns the keys belongs to plugin description
        /// </summary>
        /// <returns>  Keys belongs to plugin description in Enumeration object. </returns>
        public virtual System.Collections.IEnumerator getKeys()
        {
            // Keys are the plugin's config entries, and getDescription looks up the value stored
            // for each one.
            return myDetails.getConfig().Keys.GetEnumerator();
        }


        /// <summary>
        /// This method returns the description for given key.
        /// </summary>
        /// <param name="key">
        ///            String format key.
        /// </param>
        /// <returns>  Description for given key. </returns>
        public virtual string getDescription(string key)
        {
            // The cast assumes every config value is a string. A missing key depends on the
            // underlying map's indexer.
            return (string) myDetails.getConfig()[key];
        }

        internal nInterfacePluginConfiguration(nPluginDetails details)
        {
            myDetails = details;
        }
    }
}
