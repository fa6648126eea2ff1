/*
 * Copy operations for a node, optionally to another node or under a new name, each with an ACL, a
 * wait flag and a progress callback. Two overloads also take channel attributes.
 */
namespace com.lanritro.nirvana.nAdminAPI
{
    public interface nCopyable
    {
        void copy(nNode p_toNode, string p_toName, bool p_waitForCompletion, nACL acl, nCommandStatus cmdStatus);
        void copy(string p_toName, bool p_waitForCompletion, nACL acl, nCommandStatus cmdStatus);
        void copy(nNode p_toNode, bool p_waitForCompletion, com.lanritro.nirvana.client.nChannelAttributes p_attrib, nACL acl, nCommandStatus cmdStatus);
        void copy(bool p_waitForCompletion, com.lanritro.nirvana.client.nChannelAttributes p_attrib, nACL acl, nCommandStatus cmdStatus);
    }
}
