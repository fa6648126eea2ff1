using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// One join of the realm as nGetJoin lists it: source and destination channel, the destination's
	/// realm (null for this realm), selector, hop count and the purge and archival flags. The library
	/// only carries it.
	/// </summary>
	public class nJoinInfo
	{
		private string mySource;
		private string myDestination;
		private string myDestinationRealm;
		private string mySelector;
		private int myHopCount;
		private bool myAllowPurge;
		private bool myArchival;

		public nJoinInfo()
		{
		}

		public nJoinInfo(string source, string destination, string destinationRealm, string selector, int hopCount, bool allowPurge, bool archival)
		{
			mySource = source;
			myDestination = destination;
			myDestinationRealm = destinationRealm;
			mySelector = selector;
			myHopCount = hopCount;
			myAllowPurge = allowPurge;
			myArchival = archival;
		}

		/// <summary>
		/// Order: source, destination, destination realm, selector, hop count, purge flag, archival flag.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream oos)
		{
			oos.writeString(mySource);
			oos.writeString(myDestination);
			oos.writeString(myDestinationRealm);
			oos.writeString(mySelector);
			oos.writeInt(myHopCount);
			oos.writeBoolean(myAllowPurge);
			oos.writeBoolean(myArchival);
		}

		public virtual void readExternal(fEventInputStream ois)
		{
			mySource = ois.readString();
			myDestination = ois.readString();
			myDestinationRealm = ois.readString();
			mySelector = ois.readString();
			myHopCount = ois.readInt();
			myAllowPurge = ois.readBoolean();
			myArchival = ois.readBoolean();
		}
	}
}
