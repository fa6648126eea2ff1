// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public interface nChannelConnectionListener
	{
		void newConnection(string connectionId, string[] subject, string filter, string protocol, string name);
		void delConnection(string connectionId);
	}
}
