/*
 * Supplies cluster request ids, which nLatticeMember writes when serializing a local member.
 */
namespace com.lanritro.nirvana.nAdmin
{
    public interface nClusterIdFactory
    {
        long getClusterRequestId();
    }
}
