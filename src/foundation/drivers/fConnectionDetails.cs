using System;
using System.Globalization;
using com.lanritro.foundation.io;

namespace com.lanritro.foundation.drivers
{
	// Inside the namespace: com.lanritro.foundation.fConstants is also a namespace.
	using fConstants = com.lanritro.foundation.drivers.configuration.fConstants;
	using com.lanritro.foundation.drivers.configuration;

	/// <summary>
	/// One address a realm can be reached at: protocol type, host, port, and whether other realms may
	/// connect through it. Its string form is the URL "protocol://host:port" ("shm://directory" for
	/// shared memory). The type codes are the fConstants.s*Type codes: 0 nsp, 1 nhp, 2 nsps, 3 nhps,
	/// 4 shm (5 multicast and 6 loop name drivers that are not connection addresses).
	/// </summary>
	public class fConnectionDetails
	{
		/// <summary>
		/// Protocol strings indexed by type code.
		/// </summary>
		private static readonly string[] sProtocols = { "nsp", "nhp", "nsps", "nhps", "shm", "multicast", "loop" };

		/// <summary>
		/// The query that marks an address as open to other realms ("nsp://host:port?inter=true").
		/// </summary>
		private const string sInterRealmQuery = "?inter=true";

		private int myType;
		private string myHost;
		private int myPort;
		private bool myAllowForInterRealm;

		public fConnectionDetails()
		{
		}

		/// <summary>
		/// Parses "protocol://host:port", optionally followed by "?inter=true" (open to other realms;
		/// without it the address is not), or "shm://directory".
		/// </summary>
		/// <exception cref="ArgumentException">the URL has no known protocol, no port or a bad port</exception>
		public fConnectionDetails(string url)
		{
			int sep = url == null ? -1 : url.IndexOf("://", StringComparison.Ordinal);
			if (sep < 0)
			{
				throw new ArgumentException("Not a connection URL: " + url);
			}
			myType = getProtocolType(url.Substring(0, sep));
			string rest = url.Substring(sep + 3);
			int query = rest.IndexOf('?');
			if (query >= 0)
			{
				myAllowForInterRealm = rest.Substring(query).Equals(sInterRealmQuery, StringComparison.OrdinalIgnoreCase);
				rest = rest.Substring(0, query);
			}
			if (myType == fConstants.sSharedMemoryType)
			{
				myHost = rest;
				return;
			}
			int colon = rest.LastIndexOf(':');
			if (colon <= 0 || !int.TryParse(rest.Substring(colon + 1), NumberStyles.None, CultureInfo.InvariantCulture, out myPort))
			{
				throw new ArgumentException("No valid port in connection URL: " + url);
			}
			myHost = rest.Substring(0, colon);
		}

		/// <summary>
		/// The protocol string of a type code: 0 "nsp", 1 "nhp", 2 "nsps", 3 "nhps", 4 "shm",
		/// 5 "multicast", 6 "loop".
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">no protocol has that code</exception>
		public static string getProtocolString(int protocol)
		{
			if (protocol < 0 || protocol >= sProtocols.Length)
			{
				throw new ArgumentOutOfRangeException("protocol", protocol, "Unknown protocol type");
			}
			return sProtocols[protocol];
		}

		/// <summary>
		/// The type code of a protocol string (case-insensitive); the inverse of getProtocolString.
		/// </summary>
		/// <exception cref="ArgumentException">the protocol is not known</exception>
		public static int getProtocolType(string protocol)
		{
			for (int i = 0; i < sProtocols.Length; i++)
			{
				if (sProtocols[i].Equals(protocol, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			throw new ArgumentException("Unknown protocol: " + protocol);
		}

		public virtual int getType()
		{
			return myType;
		}

		public virtual string getHost()
		{
			return myHost;
		}

		public virtual int getPort()
		{
			return myPort;
		}

		/// <summary>
		/// Whether other realms may connect through this address.
		/// </summary>
		public virtual bool getAllowForInterRealm()
		{
			return myAllowForInterRealm;
		}

		/// <summary>
		/// int type, string host, int port, bool inter-realm flag.
		/// </summary>
		public virtual void writeExternal(fEventOutputStream oos)
		{
			oos.writeInt(myType);
			oos.writeString(myHost);
			oos.writeInt(myPort);
			oos.writeBoolean(myAllowForInterRealm);
		}

		public virtual void readExternal(fEventInputStream ois)
		{
			myType = ois.readInt();
			myHost = ois.readString();
			myPort = ois.readInt();
			myAllowForInterRealm = ois.readBoolean();
		}

		/// <summary>
		/// The URL of the address without the inter-realm query: "nsp://host:port", "shm://directory".
		/// </summary>
		public override string ToString()
		{
			if (myType == fConstants.sSharedMemoryType)
			{
				return getProtocolString(myType) + "://" + myHost;
			}
			return getProtocolString(myType) + "://" + myHost + ":" + myPort;
		}
	}
}
