/*
 * Removes a node, with a flag that chooses whether its children are removed too.
 */
namespace com.lanritro.nirvana.nAdminAPI
{
    public interface nRemovable
    {
        void remove(bool removeChildren);
    }
}
