// A stand-in for the realm server: its answers about data groups and the data streams in them.
using System;
using System.Collections.Generic;
using com.lanritro.nirvana.nbase.events;

namespace stubs.RealmServer
{
	/// <summary>
	/// Data groups (nDataGroupEvent): the list of groups, and the changes told to the sessions that
	/// listed them (bare nDataGroupEvents, request id 0) as data streams join the default group
	/// (a session logs in with a data-stream listener) and leave it (the session closes).
	/// </summary>
	public partial class RequestHandlers
	{
		/// <summary>
		/// The data groups (command LIST): every group's record and the default group's id. The
		/// session is then told of the changes.
		/// </summary>
		private nEvent dataGroups(ServerConnection con, nDataGroupEvent request)
		{
			if (request.getCommand() != nDataGroupEvent.LIST)
			{
				return unsupported(request);
			}
			request.setRecords(myState.getDataGroups());
			request.setDefaultGroupId(myState.getDefaultGroupId());
			con.setDataGroupListener(true);
			return request;
		}

		/// <summary>
		/// A session logged in: when it has a data-stream listener its stream joins the default
		/// group.
		/// </summary>
		private void dataStreamStarted(ServerConnection con, nLogin login)
		{
			if (!login.hasDataStream())
			{
				return;
			}
			string name = myState.addDataStream(con.getId());
			if (name != null)
			{
				pushDataGroupEvent(new nDataGroupEvent(nDataGroupEvent.STREAM_ADDED, myState.getDefaultGroupId(), 0, name, false));
			}
		}

		/// <summary>
		/// A session closed: its stream leaves the groups it was in (the client went, so the server
		/// did not remove it).
		/// </summary>
		private void dataStreamEnded(ServerConnection con)
		{
			string name = RealmState.dataStreamName(con.getId());
			foreach (long group in myState.removeDataStream(con.getId()))
			{
				pushDataGroupEvent(new nDataGroupEvent(nDataGroupEvent.STREAM_DELETED, group, 0, name, false));
			}
		}

		private void pushDataGroupEvent(nDataGroupEvent evt)
		{
			foreach (ServerConnection listener in myServer.getConnections())
			{
				if (listener.getDataGroupListener())
				{
					listener.send(evt);
				}
			}
		}
	}
}
