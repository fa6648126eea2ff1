// A stand-in for the realm server: the realm's schedulers (kept, not run).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace stubs.RealmServer
{
	/// <summary>
	/// The realm's schedulers: each script's source, under the name the script declares
	/// ("scheduler name { ... }"). The stand-in keeps and lists them; it does not run them (so it
	/// keeps no subject to run them as).
	/// </summary>
	public partial class RealmState
	{
		/// <summary>How a scheduler script declares its name: the keyword, the name, then its body.</summary>
		private static readonly Regex sSchedulerDeclaration = new Regex(@"\bscheduler\s+([A-Za-z_][\w.\-]*)\s*\{");

		private readonly SortedDictionary<string, string> mySchedulerSources = new SortedDictionary<string, string>(StringComparer.Ordinal);

		/// <summary>
		/// The name a scheduler script declares, or null when it declares none.
		/// </summary>
		public static string getSchedulerName(string source)
		{
			Match declaration = source == null ? Match.Empty : sSchedulerDeclaration.Match(source);
			return declaration.Success ? declaration.Groups[1].Value : null;
		}

		/// <summary>
		/// Keeps a scheduler under the name it declares; false when a scheduler of that name is kept
		/// already.
		/// </summary>
		public virtual bool addScheduler(string name, string source)
		{
			lock (this)
			{
				if (mySchedulerSources.ContainsKey(name))
				{
					return false;
				}
				mySchedulerSources[name] = source;
				return true;
			}
		}

		/// <summary>
		/// Forgets the scheduler of that name; false when there is none.
		/// </summary>
		public virtual bool removeScheduler(string name)
		{
			lock (this)
			{
				return mySchedulerSources.Remove(name);
			}
		}

		/// <summary>
		/// The schedulers as nSchedulerRequest's current configuration: each name with its source's
		/// lines (string[]).
		/// </summary>
		public virtual Hashtable getSchedulers()
		{
			lock (this)
			{
				Hashtable schedulers = new Hashtable();
				foreach (KeyValuePair<string, string> scheduler in mySchedulerSources)
				{
					schedulers[scheduler.Key] = scheduler.Value.Replace("\r\n", "\n").Split('\n');
				}
				return schedulers;
			}
		}
	}
}
