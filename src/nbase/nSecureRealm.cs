using System;
using System.Collections.Generic;
using com.lanritro.foundation.io;
using com.lanritro.foundation.drivers;
using nRealm = com.lanritro.nirvana.client.nRealm;

namespace com.lanritro.nirvana.nbase
{
	/// <summary>
	/// A realm as the realm map (nRealmMap) lists it: its name, where it is mounted in the namespace
	/// (null or "/" for a peer), the addresses it can be reached at and its ACL.
	/// </summary>
	public class nSecureRealm : fDefaultSecureObject
	{
		private string myMountPoint;
		private List<fConnectionDetails> myConnections = new List<fConnectionDetails>();

		public nSecureRealm()
		{
		}

		/// <param name="name">the realm's name</param>
		/// <param name="protocols">its addresses as URLs ("nsp://host:port", "?inter=true" appended when
		/// other realms may connect through it)</param>
		public nSecureRealm(string name, string[] protocols)
		{
			Name = name;
			if (protocols != null)
			{
				foreach (string url in protocols)
				{
					myConnections.Add(new fConnectionDetails(url));
				}
			}
		}

		/// <summary>
		/// The realm's name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Where the realm is mounted in this realm's namespace; null or "/" for a peer realm.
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
		/// The addresses the realm can be reached at (the list itself, which callers may reorder).
		/// </summary>
		public virtual List<fConnectionDetails> getConnections()
		{
			return myConnections;
		}

		/// <summary>
		/// Empties the realm's ACL.
		/// </summary>
		public virtual void clear()
		{
			getACL().clear();
		}

		/// <summary>
		/// The client's view of the realm: its name, its addresses as URLs and its mount point.
		/// </summary>
		public virtual nRealm getClientRealm()
		{
			string[] protocols = new string[myConnections.Count];
			for (int i = 0; i < protocols.Length; i++)
			{
				fConnectionDetails cd = myConnections[i];
				protocols[i] = cd.getAllowForInterRealm() ? cd.ToString() + "?inter=true" : cd.ToString();
			}
			nRealm realm = new nRealm(Name, protocols);
			if (myMountPoint != null)
			{
				realm.setMountPoint(myMountPoint);
			}
			return realm;
		}

		/// <summary>
		/// Order: name, mount point, address count and addresses, ACL.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream oos)
		{
			oos.writeString(Name);
			oos.writeString(myMountPoint);
			oos.writeInt(myConnections.Count);
			foreach (fConnectionDetails cd in myConnections)
			{
				cd.writeExternal(oos);
			}
			getACL().writeExternal(oos);
		}

		public virtual void readExternal(fEventInputStream ois)
		{
			Name = ois.readString();
			myMountPoint = ois.readString();
			int count = ois.readInt();
			myConnections = new List<fConnectionDetails>(Math.Max(count, 0));
			for (int i = 0; i < count; i++)
			{
				fConnectionDetails cd = new fConnectionDetails();
				cd.readExternal(ois);
				myConnections.Add(cd);
			}
			getACL().readExternal(ois);
		}
	}
}
