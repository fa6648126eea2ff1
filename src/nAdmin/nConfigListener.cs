/*
 * Callback that is handed a new configuration as an ArrayList through go.
 */
using System.Collections;

namespace com.lanritro.nirvana.nAdmin
{
public interface nConfigListener
{
	
	void  go(System.Collections.ArrayList newConfig);
}
}
