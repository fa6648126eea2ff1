using System;
using System.Collections.Generic;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// Keeps the sessions made by the factories (nAdminSessionFactory adds to sessionList) and closes
	/// them.
	/// </summary>
	public class nSessionFactory
	{
		/// <summary>
		/// The open sessions the factories made; lock it while using it.
		/// </summary>
		public static List<nSession> sessionList = new List<nSession>();

		/// <summary>
		/// Closes the session and drops it from sessionList. nIllegalArgumentException for null.
		/// </summary>
		public static void close(nSession session)
		{
			if (session == null)
			{
				throw new nIllegalArgumentException("Null session supplied");
			}
			lock (sessionList)
			{
				sessionList.Remove(session);
			}
			session.close();
		}
	}
}
