// A stand-in for the realm server: its answers to store attribute changes, store maintenance and diagnostic requests.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime;
using System.Text;
using com.lanritro.foundation.fbase;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase.events;
using nChannelAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;

namespace stubs.RealmServer
{
	/// <summary>
	/// nChangeAttributes (6) changes the capacity, time to live and storage type of the status
	/// channel, the transaction channel or a user's store, and tells the admin sessions;
	/// nChannelMaintenance (44) releases the space a store keeps reserved; nDiagEvent (105) answers
	/// with text about this process: its threads, their processor time, its memory around a
	/// collection. The first two are not synchronous: nothing waits for an answer, so a failure is
	/// logged.
	/// </summary>
	public partial class RequestHandlers
	{
		/// <summary>The diagnostic command that rolls the log file (nRealmNode.rollLogFile).</summary>
		public const int sDiagRollLog = 16;

		/// <summary>
		/// Applies an attribute change to the store it names and tells every admin session of it.
		/// </summary>
		private nEvent changeAttributes(nChangeAttributes request)
		{
			ChannelRecord record = storeToChange(request);
			nChannelAttributes before = record == null ? null : myState.changeAttributes(record, request.getNewAttributes());
			if (before == null)
			{
				fLogger.log.report(fLog.WARN, "RealmServer " + myState.getName() + ": no store " + request.getNewAttributes().getName() + " (id " + request.getChannelAttributesId() + ") to change");
				return null;
			}
			pushAdmin(new nChangeAttributes(before, ChannelRequests.copy(record.getAttributes()), request.getChanType()));
			return null;
		}

		/// <summary>
		/// The status channel or the transaction channel by the change's type; a user's store by the
		/// unique id the change carries, or by the new attributes' name when that id is 0.
		/// </summary>
		private ChannelRecord storeToChange(nChangeAttributes request)
		{
			if (request.getChanType() == nChangeAttributes.STATUSCHAN)
			{
				return myState.getStatusChannel();
			}
			if (request.getChanType() == nChangeAttributes.TXCHAN)
			{
				return myState.getTransactionChannel();
			}
			if (request.getChannelAttributesId() != 0)
			{
				return myState.findChannel(request.getChannelAttributesId());
			}
			return myState.findChannel(request.getNewAttributes().getName());
		}

		/// <summary>
		/// Releases the space the named store keeps reserved for events that left it, or (rollAudit)
		/// starts a new audit file.
		/// </summary>
		private nEvent channelMaintenance(nChannelMaintenance request)
		{
			if (request.maintainAudit())
			{
				return rollAudit();
			}
			ChannelRecord record = myState.findChannel(request.getChannelName());
			if (record == null)
			{
				fLogger.log.report(fLog.WARN, "RealmServer " + myState.getName() + ": no store " + request.getChannelName() + " to maintain");
				return null;
			}
			fLogger.log.report(fLog.DEBUG, "RealmServer " + myState.getName() + ": store " + record.getName() + " released " + record.freeUnusedSpace() + " bytes");
			return null;
		}

		/// <summary>
		/// The answer to a diagnostic command, as text of this process; a thread dump also goes to the
		/// realm's log, a line for each thread.
		/// </summary>
		private nEvent diagnostic(nDiagEvent request)
		{
			string text;
			switch (request.getCommand())
			{
				case nDiagEvent.sThreadDump:
					text = threadDump();
					foreach (string line in text.Split('\n', StringSplitOptions.RemoveEmptyEntries))
					{
						log(line);
					}
					break;
				case nDiagEvent.sScheduler:
					text = threadTimes();
					break;
				case nDiagEvent.sMemoryClear:
					text = releaseMemory();
					break;
				case sDiagRollLog:
					text = rollLog();
					break;
				default:
					return unsupported(request);
			}
			nDiagEvent reply = new nDiagEvent(request.getCommand());
			reply.setMessages(text);
			return reply;
		}

		/// <summary>
		/// One line per thread of the process: name, id, state and processor time.
		/// </summary>
		private string threadDump()
		{
			using (Process process = Process.GetCurrentProcess())
			{
				StringBuilder text = new StringBuilder();
				text.Append("Thread dump of realm ").Append(myState.getName()).Append(", process ").Append(process.Id)
					.Append(", ").Append(process.Threads.Count).Append(" threads\n");
				foreach (ProcessThread thread in process.Threads)
				{
					try
					{
						text.Append('"').Append(threadName(thread)).Append("\" id=").Append(thread.Id).Append(" state=").Append(thread.ThreadState)
							.Append(" cpu=").Append((long) thread.TotalProcessorTime.TotalMilliseconds).Append("ms\n");
					}
					catch (InvalidOperationException)
					{
						// the thread ended while the dump was written
					}
				}
				return text.ToString();
			}
		}

		/// <summary>
		/// "name, processor ms" a line for each thread of the process, as
		/// nRealmNode.getRealmScheduledThreadList reads them.
		/// </summary>
		private static string threadTimes()
		{
			using (Process process = Process.GetCurrentProcess())
			{
				StringBuilder text = new StringBuilder();
				foreach (ProcessThread thread in process.Threads)
				{
					try
					{
						long cpu = (long) thread.TotalProcessorTime.TotalMilliseconds;
						text.Append(threadName(thread).Replace(',', ' ')).Append(", ").Append(Math.Min(cpu, int.MaxValue)).Append('\n');
					}
					catch (InvalidOperationException)
					{
						// the thread ended while the list was written
					}
				}
				return text.ToString();
			}
		}

		/// <summary>
		/// The thread's name as the system knows it (a managed thread's name, cut short), or
		/// "thread id" where the system does not tell.
		/// </summary>
		private static string threadName(ProcessThread thread)
		{
			try
			{
				string name = File.ReadAllText("/proc/self/task/" + thread.Id + "/comm").Trim();
				if (name.Length > 0)
				{
					return name;
				}
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
			return "thread " + thread.Id;
		}

		/// <summary>
		/// Releases what the realm keeps cached: the space its stores hold reserved, then the
		/// managed heap's garbage (a full, compacting collection). The text gives the memory before
		/// and after.
		/// </summary>
		private string releaseMemory()
		{
			long heapBefore = GC.GetTotalMemory(false);
			long processBefore = StatusBroadcaster.totalMemory();
			long reserved = 0;
			foreach (ChannelRecord record in myState.getChannels())
			{
				reserved += record.freeUnusedSpace();
			}
			GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
			GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, true, true);
			GC.WaitForPendingFinalizers();
			GC.Collect();
			long heapAfter = GC.GetTotalMemory(false);
			long processAfter = StatusBroadcaster.totalMemory();
			return "Realm " + myState.getName() + " released " + reserved + " bytes reserved by its stores\n"
				+ "Managed heap: " + heapBefore + " bytes before, " + heapAfter + " bytes after a collection\n"
				+ "Process memory: " + processBefore + " bytes before, " + processAfter + " bytes after\n";
		}
	}
}
