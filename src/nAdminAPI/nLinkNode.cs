using System;

using com.lanritro.nirvana.nAdminAPI;
using com.lanritro.nirvana.nbase;

namespace com.lanritro.nirvana.nAdminAPI {
    /// <summary>
    /// Represents a link onto a realm node
    /// </summary>
    public class nLinkNode : nContainer, nRemovable, nPkgCloseListener {

        private nRealmNode myActualNode;
        private String myMountPoint;

        /// <summary>
        /// Invoked when a realm node closes; only the node this link views is dropped, so later
        /// calls that use it will see null.
        /// </summary>
        public override void closed(nRealmNode node) {
            if (node.Equals(myActualNode)) myActualNode = null;
        }

        /// <summary>
        /// Gets the nRealmNode this nLinkNode is a view onto
        /// </summary>
        /// <returns>The actual realm node</returns>
        public virtual nRealmNode getRealmNode() {
            return myActualNode;
        }

        /// <summary>
        /// Removes this object
        /// </summary>
        /// <param name="removeChildren">remove children flag</param>
        public virtual void remove(bool removeChildren) {
            // Deleting the realm goes through the session of the realm node it is mounted in (the
            // nearest realm above the folders of its mount point), so the link must not be closed.
            nNode parentNode = myActualNode.getParent();
            while (!(parentNode is nRealmNode)) {
                parentNode = parentNode.getParent();
            }
            try {
                ((nRealmNode) parentNode).getSession().deleteRealm(myActualNode.getRealm());
            }
            catch (com.lanritro.nirvana.client.nBaseClientException ex) {
                // Client failures are rethrown as node exceptions, keeping only the message.
                throw new nNodeException(ex.Message);
            }
        }

        internal nLinkNode(nRealmNode node, nNode parent, String mntPnt)
            : base(node.Name,parent) {
            myActualNode = node;
            // Registering as a close listener lets this link clear its reference when the viewed
            // realm closes.
            myActualNode.addCloseListener(this);
            // The child collection is shared with the actual node, not copied, so changes to one
            // show in the other.
            myNodes = myActualNode.myNodes;
            myMountPoint = mntPnt;
        }

        /// <summary>
        /// Stops listening for the viewed realm's close and clears every reference; the link cannot
        /// be used after this.
        /// </summary>
        internal virtual void close() {
            if (myActualNode != null) myActualNode.delCloseListener(this);
            myActualNode = null;
            myParent = null;
            myNodes = null;
            myName = null;
        }
    }
}
