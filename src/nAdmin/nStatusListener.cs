/*
 * Receives each nServerStatus that nStatusChannel assembles from status channel events.
 */
using com.lanritro.nirvana.nbase;

namespace com.lanritro.nirvana.nAdmin
{
public interface nStatusListener
{
	void  go(nServerStatus evt);
}
}
