using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using com.lanritro.nirvana.client;
using com.lanritro.foundation.drivers.configuration;
using com.lanritro.nirvana.nbase;

using com.lanritro.foundation.fbase;

namespace com.lanritro.nirvana.nAdminAPI
{
    public class nMulticastManager:Observable {

        private nInterfaceManager myInterfaceManager;

        protected internal nMulticastManager(nInterfaceManager im) 
        {
            myInterfaceManager = im;
        }

        //////////////////////////////////////////////////////////////////////
        //
        // Multicast Configuration Methods.
        //
        //////////////////////////////////////////////////////////////////////

        public nMulticastConfiguration[] getMulticastConfigurations()
        {
            // Returns a copy of the configurations, so changing the array does not affect the
            // manager.
            nMulticastConfiguration[] multis = new nMulticastConfiguration[myInterfaceManager.myMulticastConfigurations.Count];
            myInterfaceManager.myMulticastConfigurations.Values.CopyTo(multis, 0);
            return multis;
        }

        /// <summary>
        /// Adds a new Multicast Configuration on this realm.
        /// </summary>
        /// <param name="newConfiguration">The new configuration.</param>
        public void addMulticastConfiguration(nMulticastConfiguration newConfiguration)
        {
            if (newConfiguration == null) {
                throw new nAdminIllegalArgumentException("New Configuration can not be a null object");
            }

            // Sends the configuration to the server only; the local map changes only when the
            // server's notification comes back.
            myInterfaceManager.myRealm.mySession.addInterface(newConfiguration.convert());
        }

        /// <summary>
        /// Deletes the Multicast Configuration on this realm.
        /// </summary>
        /// <param name="delConfiguration">The configuration to delete.</param>
        public void delMulticastConfiguration(nMulticastConfiguration delConfiguration)
        {
            if (delConfiguration == null) {
                throw new nAdminIllegalArgumentException("Configuration object to delete was passed as null");
            }

            // The whole configuration is converted and sent for deletion, not just its name.
            myInterfaceManager.myRealm.mySession.delInterface(delConfiguration.convert());
        }

        /// <summary>
        /// Modifys the Multicast Configuration on this realm.
        /// </summary>
        /// <param name="modMulticastConfiguration">The Multicast Configuration to modify.</param>

        public void modifyMulticastConfiguration(nMulticastConfiguration modMulticastConfiguration)
        {
            if (modMulticastConfiguration == null) {
                throw new nAdminIllegalArgumentException("Configuration object to modify was passed as null");
            }

            try
            {
                myInterfaceManager.myRealm.mySession.modInterface(modMulticastConfiguration.convert());
            }
            catch (nSessionNotConnectedException nsnce)
            {
                // Interface might have been a pain and caused the operation to fail
                // Wait for a while for it to reconnect
                fLogger.log.report(3, "nMulticastManager.modifyMulticastConfiguration() : got disconnected "+
                        "from interface [" + modMulticastConfiguration.Name + "]. Waiting to reconnect....");

                // Waiting happens only after a dropped session; any other exception passes
                // straight to the caller.
                long waitedFor = 0;
                bool reconnected = false;
                while (!reconnected)
                {
                    try
                    {
                        // Each turn sleeps 500 ms and counts 500, so the wait lasts the timeout.
                        Thread.Sleep(500);
                    }
                    catch (Exception)
                    {
                        // Failed to sleep... Stop trying
                        break;
                    }
                    waitedFor += 500;
                    if (waitedFor >= myInterfaceManager.timeout)
                    {
                        // Should have reconnected by now... Stop trying
                        break;
                    }
                    reconnected = myInterfaceManager.myRealm.mySession.isConnected();
                }
                if (reconnected)
                {
                    fLogger.log.report(3, "nMulticastManager.modifyMulticastConfiguration() : got reconnected "+
                            "to interface [" + modMulticastConfiguration.Name + "]");
                    myInterfaceManager.myRealm.mySession.modInterface(modMulticastConfiguration.convert());
                }
                else
                {
                    fLogger.log.report(3, "nMulticastManager.modifyMulticastConfiguration() : failed to reconnect "+
                            "to interface [" + modMulticastConfiguration.Name + "] after waiting for "+waitedFor);
                    // Throwing the caught object again this way resets its stack trace.
                    throw nsnce;
                }
            }
        }

        /// <summary>
        /// returns the number of multicast interfaces
        /// </summary>
        public int getNumberOfConfigurations() 
        {
            return myInterfaceManager.myMulticastConfigurations.Count;
        }

        /// <summary>
        /// Search for a multicast configuration 
        /// </summary>
        /// <param name="name">The name of the multicast configuration to find.</param>
        public nMulticastConfiguration findInterface(String name) 
        {
            if (String.ReferenceEquals(name, null)) {
                throw new nAdminIllegalArgumentException("Name can not be null");
            }

            // Whitespace-only names are rejected, but lookups use the name without trimming.
            if (name.Trim().Length == 0) {
                throw new nAdminIllegalArgumentException("Name can not be zero length");
            }
            nMulticastConfiguration h;
            // Returns null when the name is not found.
            myInterfaceManager.myMulticastConfigurations.TryGetValue(name.ToLower(nConstants.getDefaultCulture()), out h);
            return h;
        }

        /// <summary>
        /// Stops the specified multicast configuration from accepting incomming connection attempts.
        /// </summary>
        /// <param name="config">Stop the configuration to accept connections. </param>
        public void disableConfiguration(nMulticastConfiguration config) 
        {
            if (config == null) {
                throw new nAdminIllegalArgumentException("Configuration object to stop was passed as null");
            }

            myInterfaceManager.myRealm.mySession.stopInterface(config.Name);
        }

        /// <summary>
        /// Starts the specified multicast configuration to accept incoming connection attempts.
        /// </summary>
        /// <param name="config">Configuration to start accepting connections. </param>
        public void enableConfiguration(nMulticastConfiguration config) 
        {
            if (config == null) {
                throw new nAdminIllegalArgumentException("Configuration object to start was passed as null");
            }
            myInterfaceManager.myRealm.mySession.startInterface(config.Name);
        }

        /// <summary>
        /// Updates the multicast information from a notify message and alerts observers on the Dispatcher the notify arrived at
        /// </summary>
        /// <param name="cfg">the new configuration</param>
        protected internal void updateInfo(fMulticastConfig cfg) 
        {
            // The name is lowercased before lookup, so the map must be keyed by lowercase names.
            nMulticastConfiguration found = findInterface(cfg.Name.ToLower());
            if (found != null) {
                found.updateInfo(cfg);
                this.setChanged();
                this.notifyObservers(found);
            }
        }

        /// <summary>
        /// Notify observers of the Dispatcher the notify arrived at
        /// </summary>
        /// <param name="obj">Object to notify the Observers with</param>

        protected internal void callNotify(Object obj)
        {
            this.setChanged();
            this.notifyObservers(obj);
        }
    }
}
