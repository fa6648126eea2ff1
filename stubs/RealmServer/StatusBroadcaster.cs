// A stand-in for the realm server: its status stream, sent every StatusBroadcast interval.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nbase;
using com.lanritro.nirvana.nbase.events;

namespace stubs.RealmServer
{
	/// <summary>
	/// Every GlobalValues/StatusBroadcast ms it sends each data stream (a session logged in with a
	/// data-stream listener) the realm's status as
	/// data-stream events (nPublished on channel id 0) whose property "Name" says what they hold:
	/// "RealmStatus" and "ThreadPool" (values in the properties), "ChannelStatus",
	/// "ConnectionStatus", "InterfaceStatus" and "DataGroupStatus" (property "Data": an int count and
	/// that many records). It also publishes an nServerStatus to the realm's status channel. Every
	/// value comes from the realm's state, the sessions and this process.
	/// </summary>
	public class StatusBroadcaster
	{
		/// <summary>Longest wait (ms) before the interval is read again.</summary>
		private const int sIntervalCheck = 250;

		private readonly RealmServer myServer;
		private readonly RealmState myState;
		private readonly object myWait = new object();
		private bool isStopped;
		private long myStreamEID;
		private long myFanoutLatency;
		private long myLastTime;
		private long myLastBroadcast;
		private long myLastReceived;
		private long myLastSent;

		public StatusBroadcaster(RealmServer server, RealmState state)
		{
			myServer = server;
			myState = state;
		}

		public virtual void start()
		{
			myLastTime = RealmServer.now();
			myLastBroadcast = myLastTime;
			Thread thread = new Thread(run);
			thread.IsBackground = true;
			thread.Name = "RealmServer " + myState.getName() + " status";
			thread.Start();
		}

		public virtual void stop()
		{
			lock (myWait)
			{
				isStopped = true;
				Monitor.PulseAll(myWait);
			}
		}

		private void run()
		{
			while (true)
			{
				lock (myWait)
				{
					// the interval is read at least every sIntervalCheck ms, so a configuration
					// change takes effect within that time
					long wait = myLastBroadcast + myState.getStatusInterval() - RealmServer.now();
					if (wait > 0)
					{
						Monitor.Wait(myWait, TimeSpan.FromMilliseconds(Math.Min(wait, sIntervalCheck)));
					}
					if (isStopped)
					{
						return;
					}
					if (RealmServer.now() < myLastBroadcast + myState.getStatusInterval())
					{
						continue;
					}
				}
				myLastBroadcast = RealmServer.now();
				try
				{
					broadcast();
				}
				catch (Exception e)
				{
					fLogger.log.report(fLog.WARN, "RealmServer " + myState.getName() + ": status broadcast failed: " + e);
				}
			}
		}

		/// <summary>
		/// Sends one round of the status stream and publishes the server status.
		/// </summary>
		public virtual void broadcast()
		{
			List<ServerConnection> sessions = myServer.getSessions();
			List<nEventProperties> stream = new List<nEventProperties>();
			stream.Add(realmStatus(sessions.Count));
			stream.Add(threadPools(sessions));
			stream.Add(channelStatus());
			stream.Add(connectionStatus(sessions));
			stream.Add(interfaceStatus());
			List<nDataGroupStatus> groups = myState.getDataGroupStatus(myStreamEID, myFanoutLatency);
			stream.Add(records("DataGroupStatus", groups.Count, delegate (fEventOutputStream eos)
			{
				foreach (nDataGroupStatus group in groups)
				{
					group.writeExternal(eos);
				}
			}));
			// the stream goes to the sessions that are data streams (logged in with a listener)
			List<ServerConnection> streams = sessions.FindAll(delegate (ServerConnection con) { return myState.isDataStream(con.getId()); });
			long start = RealmServer.now();
			foreach (nEventProperties props in stream)
			{
				nPublished evt = new nPublished(0, ++myStreamEID, null, null, props);
				foreach (ServerConnection con in streams)
				{
					con.send(evt);
				}
				myState.countDataStream(streams.Count);
			}
			myFanoutLatency = RealmServer.now() - start;
			// subscribers read the properties of every status channel event, so it carries some
			nEventProperties status = new nEventProperties();
			status.put("Realm", myState.getName());
			myState.getStatusChannel().publish(null, serverStatus(sessions.Count), status);
		}

		private nEventProperties realmStatus(int current)
		{
			long total = totalMemory();
			nEventProperties props = new nEventProperties();
			props.put("Name", "RealmStatus");
			props.put("Consumed", myState.getConsumed());
			props.put("Published", myState.getPublished());
			props.put("Total", total);
			props.put("Free", freeMemory(total));
			props.put("Connections", myState.getTotalConnections());
			props.put("Current", (long) current);
			props.put("Start", myServer.getStartTime());
			props.put("Now", RealmServer.now());
			props.put("Threads", threads());
			props.put("Realms", myState.getRealmCount());
			// publishing is never paused here
			props.put("PausedPublishing", false);
			props.put("GCCount", gcCount());
			props.put("GCTime", (long) GC.GetTotalPauseDuration().TotalMilliseconds);
			return props;
		}

		/// <summary>
		/// The thread pools: the runtime's pool and the session readers (one thread per session,
		/// idle while it waits for a request; requests wait in the socket, not in a queue).
		/// </summary>
		private nEventProperties threadPools(List<ServerConnection> sessions)
		{
			int maxWorkers;
			int maxIo;
			int freeWorkers;
			int freeIo;
			ThreadPool.GetMaxThreads(out maxWorkers, out maxIo);
			ThreadPool.GetAvailableThreads(out freeWorkers, out freeIo);
			int busy = maxWorkers - freeWorkers;
			nEventProperties runtime = new nEventProperties();
			runtime.put("Size", ThreadPool.ThreadCount);
			runtime.put("Idle", Math.Max(0, ThreadPool.ThreadCount - busy));
			runtime.put("Queue", (int) ThreadPool.PendingWorkItemCount);
			runtime.put("Total", ThreadPool.CompletedWorkItemCount);
			nEventProperties readers = new nEventProperties();
			readers.put("Size", sessions.Count);
			readers.put("Idle", sessions.FindAll(delegate (ServerConnection con) { return !con.getHandling(); }).Count);
			readers.put("Queue", 0);
			readers.put("Total", myState.getTotalConnections());
			nEventProperties props = new nEventProperties();
			props.put("Name", "ThreadPool");
			props.put("RuntimePool", runtime);
			props.put("SessionReaders", readers);
			props.put("Queued", (int) ThreadPool.PendingWorkItemCount);
			// what waits on the process's scheduler: its timers that have yet to fire
			props.put("Scheduler", Timer.ActiveCount);
			return props;
		}

		private nEventProperties channelStatus()
		{
			List<ChannelRecord> channels = myState.getChannels();
			return records("ChannelStatus", channels.Count, delegate (fEventOutputStream eos)
			{
				foreach (ChannelRecord record in channels)
				{
					record.getStatus(myState.getName()).writeExternal(eos);
				}
			});
		}

		private static nEventProperties connectionStatus(List<ServerConnection> sessions)
		{
			return records("ConnectionStatus", sessions.Count, delegate (fEventOutputStream eos)
			{
				foreach (ServerConnection con in sessions)
				{
					con.getStatus().writeExternal(eos);
				}
			});
		}

		/// <summary>
		/// A record per interface (RealmState.getInterfaceStatus): the nsp interface's counters; the bandwidths are the bytes per second since the last round.
		/// </summary>
		private nEventProperties interfaceStatus()
		{
			long time = RealmServer.now();
			long received = myServer.getBytesReceived();
			long sent = myServer.getBytesSent();
			long elapsed = Math.Max(1, time - myLastTime);
			int readBW = (int) ((received - myLastReceived) * 1000 / elapsed);
			int writeBW = (int) ((sent - myLastSent) * 1000 / elapsed);
			myLastTime = time;
			myLastReceived = received;
			myLastSent = sent;
			ArrayList drivers = myState.getInterfaces();
			return records("InterfaceStatus", drivers.Count, delegate (fEventOutputStream eos)
			{
				foreach (nDriverStatus driver in drivers)
				{
					myState.getInterfaceStatus(driver, myServer.getInterfaceStatus(driver.getConfig().Name, readBW, writeBW)).writeExternal(eos);
				}
			});
		}

		private byte[] serverStatus(int current)
		{
			long total = totalMemory();
			nServerStatus status = new nServerStatus(myState.getName(), RealmServer.now(), myServer.getStartTime(), freeMemory(total), total,
				threads(), myState.getPublished(), myState.getConsumed(), current);
			MemoryStream bytes = new MemoryStream();
			status.writeExternal(new fEventOutputStream(bytes));
			return bytes.ToArray();
		}

		/// <summary>
		/// A status event whose "Data" is the record count, then what write writes (the records).
		/// </summary>
		private static nEventProperties records(string name, int count, Action<fEventOutputStream> write)
		{
			MemoryStream bytes = new MemoryStream();
			fEventOutputStream eos = new fEventOutputStream(bytes);
			eos.writeInt(count);
			write(eos);
			nEventProperties props = new nEventProperties();
			props.put("Name", name);
			props.put("Compressed", false);
			props.put("Data", bytes.ToArray());
			return props;
		}

		/// <summary>
		/// The process's memory: its working set.
		/// </summary>
		internal static long totalMemory()
		{
			using (Process process = Process.GetCurrentProcess())
			{
				return process.WorkingSet64;
			}
		}

		/// <summary>
		/// The part of the process's memory the managed heap does not use.
		/// </summary>
		private static long freeMemory(long total)
		{
			return Math.Max(0, total - GC.GetTotalMemory(false));
		}

		private static int threads()
		{
			using (Process process = Process.GetCurrentProcess())
			{
				return process.Threads.Count;
			}
		}

		/// <summary>
		/// The number of collections: each of any generation collects generation 0 too.
		/// </summary>
		private static long gcCount()
		{
			return GC.CollectionCount(0);
		}
	}
}
