using System;

namespace com.lanritro.foundation.fbase
{
	/// <summary>
	/// A zone: a name and the unique identifier of the system it belongs to.
	/// </summary>
	public class fZone
	{
		/// <summary>
		/// The system unique identifier a zone gets when none is given.
		/// </summary>
		public const string sDefaultUniqueIdentifier = "default";

		private readonly string myName;
		private readonly string myUniqueIdentifier;

		public fZone(string zoneName) : this(zoneName, sDefaultUniqueIdentifier)
		{
		}

		public fZone(string zoneName, string uniqueIdentifier)
		{
			myName = zoneName;
			myUniqueIdentifier = uniqueIdentifier;
		}

		public virtual string getName()
		{
			return myName;
		}

		public virtual string getUniqueIdentifier()
		{
			return myUniqueIdentifier;
		}

		/// <summary>
		/// A zone equals another of the same name and unique identifier.
		/// </summary>
		public override bool Equals(object other)
		{
			fZone zone = other as fZone;
			return zone != null && string.Equals(myName, zone.myName) && string.Equals(myUniqueIdentifier, zone.myUniqueIdentifier);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(myName, myUniqueIdentifier);
		}
	}
}
