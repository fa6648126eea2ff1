using System;

using com.lanritro.nirvana.client;

namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// This class encapsulates the Channel specific connection details.
    /// </summary>

    public class nChannelConnectionDetails : nConnectionDetails
    {
        private String mySelector;
        private String myNamedSubscriber;
        private String myChan;
        /// <summary>
        /// Gets the subscription selector
        /// </summary>
        /// <returns>The Channel subscription selector.</returns>
        public virtual String getSelector()
        {
            return mySelector;
        }

        /// <summary>
        /// Gets the named subscription name
        /// </summary>
        /// <returns>
        /// The name of the subscription or an empty string if no named subscription
        /// is used
        /// </returns>
        public virtual String getNamedSubscriber()
        {
            // May be empty when no named subscription is used.
            return myNamedSubscriber;
        }

        /// <summary>
        /// Gets the name of the channel the connection is attached to
        /// </summary>
        /// <returns>The channel name</returns>
        public virtual String getChannel()
        {
            return myChan;
        }
        internal nChannelConnectionDetails(nConnectionDataContainer data, String selector,
                                            String name, String channel)
            : base(data)
        {
            // Values are fixed at construction; unlike the base getters, these do not follow later
            // container updates.
            mySelector = selector;
            myNamedSubscriber = name;
            myChan = channel;
        }
    }
}
