using System;
using System.Linq;

namespace com.lanritro.nirvana.nAdminAPI {
    /// <summary>
    /// Node Utilities Class
    /// </summary>
    class nNodeUtilities {
        /// <summary>
        /// Find the actual nRealmNode given the realm name
        /// </summary>
        /// <param name="realmName">realm name</param>
        /// <returns>the matching nRealmNode or null</returns>
        internal static nRealmNode findRealmNode(String realmName) {
            // Holding the lock on the shared realm list keeps it from changing during the scan;
            // ElementAt makes each step a linear walk.
            lock (nRealmNode.myRealmLists) {
                for (int i = 0; i < nRealmNode.myRealmLists.Count; i++) {
                    nRealmNode node = (nRealmNode)nRealmNode.myRealmLists.ElementAt(i).Value;
                    // Exact, case-sensitive name match; the first match is returned.
                    if (node.getRealm().getName().Equals(realmName)) return node;
                }
            }
            return null;
        }
    }
}
