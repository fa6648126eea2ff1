// A stand-in for the realm server: its log (each connection, each request it carried out) and the sessions that listen to it.
using System;
using System.Collections.Generic;
using com.lanritro.foundation.fbase;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase.events;
using nAdminId = com.lanritro.nirvana.nAdmin.events.nId;

namespace stubs.RealmServer
{
	/// <summary>
	/// The realm's log: a line for each request the stand-in carried out (who sent it, on which
	/// connection, how it ended and what it changed) and for each connection that closes. A session
	/// that sent nLogEvent (77) with the listener flag gets every later line as an nLogEvent, tagged
	/// "{fLogger}" (the realm log), and again tagged for the listeners that read part of it:
	/// "{Access}" the lines of logins (let in or refused) and of connections that close or are
	/// removed, "{Error}" the lines of requests that failed or were refused, "{Plugin}" the lines of
	/// requests about the interfaces that host plugins and about the plugins. rollLogFile (nDiagEvent
	/// 16) starts a new log.
	/// </summary>
	public partial class RequestHandlers
	{
		/// <summary>The tags nAdminSession reads to route a log line.</summary>
		public const string sLogTag = "{fLogger}";
		public const string sAccessTag = "{Access}";
		public const string sErrorTag = "{Error}";
		public const string sPluginTag = "{Plugin}";

		/// <summary>The request being handled on this thread (a connection's reader), or null.</summary>
		[ThreadStatic]
		private static RequestContext sRequest;

		private readonly List<ServerConnection> myLogListeners = new List<ServerConnection>();

		/// <summary>
		/// Called before a request is handled: what the request changes is noted for its log line
		/// and audit records from here on.
		/// </summary>
		private void beginRequest(ServerConnection con, nEvent request)
		{
			sRequest = new RequestContext(con);
			beginAudit(sRequest, request);
		}

		/// <summary>
		/// Called when a request has been handled (reply null: the handler sent what it had to, or the
		/// request wants no answer): the ACL changes it made are audited and its line is logged.
		/// </summary>
		private void endRequest(ServerConnection con, nEvent request, nEvent reply)
		{
			RequestContext context = sRequest;
			sRequest = null;
			endAudit(context);
			string outcome;
			List<string> tags = new List<string>();
			if (reply is nSecurity)
			{
				outcome = "refused: " + ((nSecurity) reply).getMessage();
				tags.Add(sErrorTag);
			}
			else if (reply is nExceptionEvent)
			{
				outcome = "failed: " + ((nExceptionEvent) reply).getMessage();
				tags.Add(sErrorTag);
			}
			else
			{
				outcome = request is nLogin ? "logged in as " + con.getSubject() : "done";
			}
			if (request is nLogin)
			{
				tags.Add(sAccessTag);
			}
			if (isPluginRequest(request))
			{
				tags.Add(sPluginTag);
			}
			foreach (string note in context.myNotes)
			{
				outcome += "; " + note;
			}
			log(describe(con) + " " + request.GetType().Name + ": " + outcome, tags.ToArray());
		}

		/// <summary>
		/// A connection as its log lines name it: its id and the subject it logged in as.
		/// </summary>
		private static string describe(ServerConnection con)
		{
			return con.getId() + " " + (con.getSubject() == null ? "(not logged in)" : con.getSubject());
		}

		/// <summary>
		/// Requests about interfaces (and the plugins they host) and about plugins.
		/// </summary>
		private static bool isPluginRequest(nEvent request)
		{
			switch (request.getId())
			{
				case nAdminId.ADAPTER_MANAGEMENT_ID:
				case nAdminId.ADAPTER_CONTROL_ID:
				case nAdminId.INTERFACE_VIAS_SET_ACL_ID:
				case 82:
				case 83:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Adds a note to the line of the request being handled on this thread (none: nothing).
		/// </summary>
		private static void noteForLog(string note)
		{
			if (sRequest != null)
			{
				sRequest.myNotes.Add(note);
			}
		}

		/// <summary>
		/// Writes a line (time first) to the realm's log and sends it to the sessions listening: as a
		/// realm log line, and once more under each of the tags given. A line break in the text becomes
		/// a space (a session reports a message only up to its last line break).
		/// </summary>
		public virtual void log(string text, params string[] tags)
		{
			string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text.Replace("\r", "").Replace('\n', ' ');
			fLogger.log.report(fLog.DEBUG, "RealmServer " + myState.getName() + ": " + text);
			lock (myLogListeners)
			{
				myState.getLog().add(line);
				foreach (ServerConnection listener in myLogListeners)
				{
					listener.send(new nLogEvent(sLogTag + line));
					foreach (string tag in tags)
					{
						listener.send(new nLogEvent(tag + line));
					}
				}
			}
		}

		/// <summary>
		/// nLogEvent with the listener flag set: the session gets the log lines from now on; without
		/// it, no more. Nothing is answered (the request is not synchronous).
		/// </summary>
		private nEvent logListener(ServerConnection con, nLogEvent request)
		{
			lock (myLogListeners)
			{
				myLogListeners.Remove(con);
				if (request.addListener())
				{
					myLogListeners.Add(con);
				}
			}
			noteForLog(request.addListener() ? "log listener added" : "log listener removed");
			return null;
		}

		/// <summary>
		/// Forgets a session's log listener (its connection closed).
		/// </summary>
		private void forgetLogListener(ServerConnection con)
		{
			lock (myLogListeners)
			{
				myLogListeners.Remove(con);
			}
		}

		/// <summary>
		/// Starts a new log, which says so first; the text answers nRealmNode.rollLogFile.
		/// </summary>
		private string rollLog()
		{
			string previous = myState.getLog().getName();
			string current = myState.getLog().roll();
			string text = "Log file " + current + " started after " + previous;
			log(text);
			return text + "\n";
		}

		/// <summary>
		/// What one request (on one connection's reader thread) changed: notes for its log line and,
		/// for an ACL request, the ACLs as they were before it.
		/// </summary>
		private sealed class RequestContext
		{
			internal readonly ServerConnection myConnection;
			internal readonly List<string> myNotes = new List<string>();
			internal RealmState.AclSnapshot myAclsBefore;

			internal RequestContext(ServerConnection con)
			{
				myConnection = con;
			}
		}
	}
}
