using System;
using System.Collections.Generic;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// The server a session connects to, as one or more URLs tried in order, each
	/// "protocol://host:port" (for example nsp://127.0.0.1:9000; anything after the port, such as
	/// "?inter=true", is ignored). Several URLs may also be given in one string, comma separated.
	/// </summary>
	public class nSessionAttributes
	{
		private readonly List<string> myUrls = new List<string>();
		private readonly List<string> myProtocols = new List<string>();
		private readonly List<string> myHosts = new List<string>();
		private readonly List<int> myPorts = new List<int>();

		public nSessionAttributes(string url) : this(url == null ? null : url.Split(','))
		{
		}

		/// <summary>
		/// A null, empty or unparsable URL is refused with nIllegalArgumentException.
		/// </summary>
		public nSessionAttributes(string[] urls)
		{
			if (urls == null || urls.Length == 0)
			{
				throw new nIllegalArgumentException("No URL supplied for the session");
			}
			foreach (string url in urls)
			{
				add(url);
			}
		}

		private void add(string url)
		{
			if (url == null || url.Trim().Length == 0)
			{
				throw new nIllegalArgumentException("Empty URL supplied for the session");
			}
			string rest = url.Trim();
			string protocol;
			int sep = rest.IndexOf("://", StringComparison.Ordinal);
			if (sep > 0)
			{
				protocol = rest.Substring(0, sep);
				rest = rest.Substring(sep + 3);
			}
			else
			{
				// "protocol:host:port", the form of a session's remote id
				sep = rest.IndexOf(':');
				if (sep <= 0 || rest.IndexOf(':', sep + 1) < 0)
				{
					throw new nIllegalArgumentException("Invalid URL " + url + ", expected protocol://host:port");
				}
				protocol = rest.Substring(0, sep);
				rest = rest.Substring(sep + 1);
			}
			int end = rest.IndexOfAny(new char[] { '/', '?' });
			if (end >= 0)
			{
				rest = rest.Substring(0, end);
			}
			string host;
			string portText;
			if (rest.StartsWith("["))
			{
				int close = rest.IndexOf(']');
				if (close < 0 || close + 1 >= rest.Length || rest[close + 1] != ':')
				{
					throw new nIllegalArgumentException("Invalid URL " + url + ", expected protocol://host:port");
				}
				host = rest.Substring(1, close - 1);
				portText = rest.Substring(close + 2);
			}
			else
			{
				int colon = rest.LastIndexOf(':');
				if (colon <= 0)
				{
					throw new nIllegalArgumentException("Invalid URL " + url + ", expected protocol://host:port");
				}
				host = rest.Substring(0, colon);
				portText = rest.Substring(colon + 1);
			}
			int port;
			if (!int.TryParse(portText, System.Globalization.NumberStyles.None, nConstants.getDefaultCulture(), out port) || port <= 0 || port > 65535)
			{
				throw new nIllegalArgumentException("Invalid port in URL " + url);
			}
			myUrls.Add(url.Trim());
			myProtocols.Add(protocol.ToLower(nConstants.getDefaultCulture()));
			myHosts.Add(host);
			myPorts.Add(port);
		}

		public virtual int getNumberOfConnections()
		{
			return myUrls.Count;
		}

		/// <summary>
		/// The i-th URL as given.
		/// </summary>
		public virtual string getConnectionDetail(int i)
		{
			return myUrls[i];
		}

		public virtual string getProtocol(int i)
		{
			return myProtocols[i];
		}

		public virtual string getHost(int i)
		{
			return myHosts[i];
		}

		public virtual int getPort(int i)
		{
			return myPorts[i];
		}

		/// <summary>
		/// The URLs, comma separated.
		/// </summary>
		public override string ToString()
		{
			return string.Join(",", myUrls);
		}
	}
}
