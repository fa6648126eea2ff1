/*
 * nChannel subclass that only forwards its nChannelImpl to the base constructor.
 */
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nbase;
namespace com.lanritro.nirvana.nAdmin
{
	
	public class nTXChannel:nChannel
	{
		
		public nTXChannel(nChannelImpl channel):base(channel)
		{
		}
	}
}
