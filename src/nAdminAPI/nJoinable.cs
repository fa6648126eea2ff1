/*
 * Join operations to another node: routed with a hop count and selector, optionally allowing
 * purge, or with just a selector.
 */
namespace com.lanritro.nirvana.nAdminAPI
{
    public interface nJoinable
    {
        void join(nNode p_toNode, bool p_isRouted, int p_hopcount, string p_Selector);
        void join(nNode p_toNode, bool p_isRouted, int p_hopcount, string p_Selector, bool allowPurge);
        void join(nNode p_toNode, string p_selector);
    }
}
