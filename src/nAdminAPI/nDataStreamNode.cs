/*
 * Wraps one data stream as a node named after the stream, parented under the given data group
 * node.
 */
using com.lanritro.nirvana.client;

namespace com.lanritro.nirvana.nAdminAPI
{
    public class nDataStreamNode : nNode
	{
		protected nDataStream myStream;
		internal nDataStreamNode(nDataStream stream, nDataGroupNode group)
            : base(stream.Name, group)
		{
			myStream = stream;
		}
		public nDataStream getDataStream()
		{
			return myStream;
		}
	}
}
