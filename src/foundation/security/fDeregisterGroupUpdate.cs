using System;

namespace com.lanritro.foundation.security
{
	/// <summary>
	/// The notice an fAclGroup sends its observers when it is deregistered.
	/// </summary>
	public class fDeregisterGroupUpdate
	{
		private readonly fAclGroup myGroup;

		public fDeregisterGroupUpdate(fAclGroup group)
		{
			myGroup = group;
		}

		/// <summary>
		/// The group that was deregistered.
		/// </summary>
		public virtual fAclGroup getfAclGroup()
		{
			return myGroup;
		}
	}
}
