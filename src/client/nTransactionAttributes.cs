using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// What a transaction is for: the channel it publishes to or the queue it pushes onto.
	/// </summary>
	public class nTransactionAttributes
	{
		private readonly nAbstractChannel myDestination;

		public nTransactionAttributes(nAbstractChannel dest)
		{
			if (dest == null)
			{
				throw new nIllegalArgumentException("No channel or queue supplied for the transaction");
			}
			myDestination = dest;
		}

		public virtual nAbstractChannel getDestination()
		{
			return myDestination;
		}
	}
}
