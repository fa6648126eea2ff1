using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// Makes transactions.
	/// </summary>
	public class nTransactionFactory
	{
		/// <summary>
		/// A new, empty transaction on the attributes' channel or queue.
		/// </summary>
		public static nTransaction create(nTransactionAttributes TXAttrib)
		{
			if (TXAttrib == null)
			{
				throw new nIllegalArgumentException("No transaction attributes supplied");
			}
			return new nTransaction(TXAttrib);
		}
	}
}
