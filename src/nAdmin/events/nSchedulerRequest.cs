/*
 * Adds, deletes or lists scheduler entries as a synchronous event with id 103. The constructor
 * used picks the command: no arguments for sGet, a name for sDel, and schedule, subject and
 * cluster flag for sAdd. After the command and the cluster flag, each optional field is written
 * behind a presence boolean in a fixed order: scheduler, subject, help, tasks, triggers, current
 * config. readExternal must consume them in exactly that order. Help maps each key to a table of
 * string pairs, and current config maps each key to a string array.
 */
using System;
using System.Collections;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase.events;
using com.lanritro.nirvana.nbase;

namespace com.lanritro.nirvana.nAdmin.events
{
	public class nSchedulerRequest : nSynchronous
	{
		public override nEvent createInstance()
		{
			return new nSchedulerRequest();
		}

		/// <summary>
		/// Command codes spaced by ten; the no-argument constructor defaults to sGet.
		/// </summary>
		public const int sAdd = 10;
		public const int sDel = 20;
		public const int sGet = 30;

		private int myCommand;
		private string myScheduler;
		private string mySubject;
		/// <summary>
		/// Tasks, triggers, help and config stay null until set, which writeExternal encodes as a
		/// false flag; an empty collection is sent as true with a zero count instead.
		/// </summary>
		private ArrayList myTasks = null;
		private ArrayList myTriggers = null;
		private Hashtable myHelp = null;
		private Hashtable myCurrentConfig = null;
		private bool _isClusterWide;

		public nSchedulerRequest() : base(103)
		{
			myCommand = sGet;
		}

		public nSchedulerRequest(string name) : base(103)
		{
			myCommand = sDel;
			myScheduler = name;
		}

		public nSchedulerRequest(string schedule, string subject, bool isClusterWide) : base(103)
		{
			myCommand = sAdd;
			myScheduler = schedule;
			mySubject = subject;
			this._isClusterWide = isClusterWide;
		}

		virtual public string getScheduler()
		{
			return myScheduler;
		}

		virtual public bool isClusterWide()
		{
			return _isClusterWide;
		}

		virtual public void setClusterWide(bool cluster)
		{
			_isClusterWide = cluster;
		}

		virtual public string getSubject()
		{
			return mySubject;
		}

		virtual public Hashtable getHelp()
		{
			return myHelp;
		}

		virtual public void setHelp(Hashtable myHelp)
		{
			this.myHelp = myHelp;
		}

		virtual public Hashtable getCurrentConfig()
		{
			return myCurrentConfig;
		}

		virtual public void setCurrentConfig(Hashtable CurrentConfig)
		{
			myCurrentConfig = CurrentConfig;
		}

		virtual public int getCommand()
		{
			return myCommand;
		}

		virtual public ArrayList getTasks()
		{
			return myTasks;
		}

		virtual public ArrayList getTriggers()
		{
			return myTriggers;
		}

		virtual public void setTasks(ArrayList Tasks)
		{
			myTasks = Tasks;
		}

		virtual public void setTriggers(ArrayList Triggers)
		{
			myTriggers = Triggers;
		}


		public override void readExternal(fEventInputStream ois)
		{

			try
			{
				// Everything is in the try block: a failed read is printed and passed on, so no
				// partly filled event is used.
				base.readExternal(ois);

				myCommand = ois.readInt();
				_isClusterWide = ois.readBoolean();


				// A field absent from the stream keeps its current value, which is null for a
				// fresh instance.
				bool readScheduler = ois.readBoolean();
				if (readScheduler)
				{
					myScheduler = ois.readString();
				}

				bool readSubject = ois.readBoolean();
				if (readSubject)
				{
					mySubject = ois.readString();
				}

				bool readHelp = ois.readBoolean();
				if (readHelp)
				{
					int helpCount = ois.readInt();
					myHelp = new Hashtable();
					for (int i = 0; i < helpCount; i++)
					{
						string key = ois.readString();
						int valueCount = ois.readInt();
						Hashtable help = new Hashtable();
						for (int j = 0; j < valueCount; j++)
						{
							// Hashtable.Add throws on a duplicate key, which fails the read.
							help.Add(ois.readString(), ois.readString());
						}
						myHelp.Add(key, help);
					}
				}


				bool readTasks = ois.readBoolean();
				if (readTasks)
				{
					int taskCount = ois.readInt();
					myTasks = new ArrayList();
					for (int i = 0; i < taskCount; i++)
					{
						myTasks.Add(ois.readString());
					}
				}

				bool readTriggers = ois.readBoolean();
				if (readTriggers)
				{
					int triggerCount = ois.readInt();
					myTriggers = new ArrayList();
					for (int i = 0; i < triggerCount; i++)
					{
						myTriggers.Add(ois.readString());
					}
				}

				bool readCurrentConfig = ois.readBoolean();
				if (readCurrentConfig)
				{
					int nSize = ois.readInt();
					myCurrentConfig = new Hashtable();
					for (int i = 0; i < nSize; i++)
					{
						string key = ois.readString();
						int valueCount = ois.readInt();
						// Each config key maps to a string array whose length was written just
						// before it; a count of 2, for example, reads two strings into a
						// two-element array.
						string[] args = new string[valueCount];
						for (int j = 0; j < valueCount; j++)
						{
							args[j] = ois.readString();
						}
						myCurrentConfig.Add(key, args);
					}

				}

			}
			catch (Exception e)
			{
				// Only the stack trace is printed, not the message, and throw then rethrows the
				// exception with its original trace.
				Console.WriteLine(e.StackTrace);
				throw;
			}
		}

		public override void writeExternal(fEventOutputStream oos)
		{
			base.writeExternal(oos);
			oos.writeInt(myCommand);
			oos.writeBoolean(this._isClusterWide);

			oos.writeBoolean(!(myScheduler == null));
			if (!(myScheduler == null))
			{
				oos.writeString(myScheduler);
			}
			oos.writeBoolean(!(mySubject == null));
			if (!(mySubject == null))
			{
				oos.writeString(mySubject);
			}

			oos.writeBoolean(!(myHelp == null));
			if (!(myHelp == null))
			{
				oos.writeInt(myHelp.Count);
				// Hashtable key order is not fixed, so help entries arrive in no set order; the
				// count written before each table tells the reader how many pairs follow.
				IEnumerator keys = myHelp.Keys.GetEnumerator();
				while (keys.MoveNext())
				{
					string key = keys.Current.ToString();
					oos.writeString(key);
					Hashtable entries = (Hashtable)myHelp[key];
					oos.writeInt(entries.Count);
					IEnumerator eKeys = entries.Keys.GetEnumerator();
					while (eKeys.MoveNext())
					{
						// Inner keys and values are cast to string, so a help table holding other
						// types throws InvalidCastException while writing.
						string eKey = (string)eKeys.Current;
						string value = (string)entries[eKey];
						oos.writeString(eKey);
						oos.writeString(value);
					}
				}
			}
			oos.writeBoolean(!(myTasks == null));
			if (!(myTasks == null))
			{
				oos.writeInt(myTasks.Count);
				for (int i = 0; i < myTasks.Count; i++)
				{
					// Tasks and triggers are sent through ToString, so items that are not strings
					// come back as their string form.
					oos.writeString(myTasks[i].ToString());
				}
			}

			oos.writeBoolean(!(myTriggers == null));
			if (!(myTriggers == null))
			{
				oos.writeInt(myTriggers.Count);
				for (int i = 0; i < myTriggers.Count; i++)
				{
					oos.writeString(myTriggers[i].ToString());
				}
			}
			oos.writeBoolean(!(myCurrentConfig == null));
			if (!(myCurrentConfig == null))
			{
				oos.writeInt(myCurrentConfig.Count);
				IEnumerator keys = myCurrentConfig.Keys.GetEnumerator();
				while (keys.MoveNext())
				{
					string key = keys.Current.ToString();
					oos.writeString(key);
					// Config values must be string arrays, or the cast fails.
					string[] entries = (string[])myCurrentConfig[key];
					oos.writeInt(entries.Length);
					for (int i = 0; i < entries.Length; i++)
					{
						oos.writeString(entries[i]);
					}
				}
			}
		}

	}
}
