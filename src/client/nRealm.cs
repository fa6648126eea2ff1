using System;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// A realm as one server knows another: its name, the URLs it can be reached on
	/// ("protocol://host:port") and, for a realm mounted in another's namespace, its mount point.
	/// </summary>
	public class nRealm
	{
		private string myName;
		private string[] myProtocols;
		private string myMountPoint;

		/// <summary>
		/// For reading from a stream.
		/// </summary>
		public nRealm()
		{
		}

		public nRealm(string name, string[] protocols)
		{
			myName = name;
			myProtocols = protocols;
		}

		public virtual string getName()
		{
			return myName;
		}

		public virtual string[] getProtocols()
		{
			return myProtocols;
		}

		/// <summary>
		/// The path the realm is mounted at in another realm's namespace; null (or "/") for a realm at
		/// the root.
		/// </summary>
		public virtual string getMountPoint()
		{
			return myMountPoint;
		}

		public virtual void setMountPoint(string mountPoint)
		{
			myMountPoint = mountPoint;
		}

		/// <summary>
		/// Order: name, int count of URLs (-1 for none) and the URLs, mount point.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream oos)
		{
			oos.writeString(myName);
			oos.writeStringArray(myProtocols);
			oos.writeString(myMountPoint);
		}

		public virtual void readExternal(fEventInputStream ois)
		{
			myName = ois.readString();
			myProtocols = ois.readStringArray();
			myMountPoint = ois.readString();
		}
	}
}
