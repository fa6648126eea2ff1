/*
 * Builds a join-information object by reading it from an fEventInputStream.
 */
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nAdmin.events
{
    public interface nJoinInfoFactory
    {
        object createJoinInfo(fEventInputStream ois);
    }
}
