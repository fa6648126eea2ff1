using System;

namespace com.lanritro.foundation.security
{
	/// <summary>
	/// One identity of a subject, named "user@host".
	/// </summary>
	public class fPrincipal
	{
		private readonly string myName;

		public fPrincipal(string name)
		{
			myName = name;
		}

		public virtual string getName()
		{
			return myName;
		}

		public override string ToString()
		{
			return myName;
		}
	}
}
