using System;

namespace com.lanritro.foundation.drivers.configuration
{
	/// <summary>
	/// An HTTP header an HTTP driver adds to its responses: its name, value and the semicolon-separated
	/// User-Agent patterns it is sent to. The name is fixed; value and agents can change.
	/// </summary>
	public class fCustomHeader
	{
		private readonly string myKey;
		private string myValue;
		private string myUserAgents;

		public fCustomHeader(string key, string value, string userAgents)
		{
			myKey = key;
			myValue = value;
			myUserAgents = userAgents;
		}

		public virtual string getMyKey()
		{
			return myKey;
		}

		public virtual string getMyValue()
		{
			return myValue;
		}

		public virtual void setMyValue(string value)
		{
			myValue = value;
		}

		public virtual string getMyUserAgents()
		{
			return myUserAgents;
		}

		public virtual void setMyUserAgents(string userAgents)
		{
			myUserAgents = userAgents;
		}
	}
}
