/*
 * Internal callback that is told which realm node has closed.
 */
namespace com.lanritro.nirvana.nAdminAPI
{
interface nPkgCloseListener
{
	void closed(nRealmNode close);
}
}
