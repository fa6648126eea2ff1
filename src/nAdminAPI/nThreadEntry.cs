using System;
namespace com.lanritro.nirvana.nAdminAPI
{
	/// <summary> <P>The nThreadEntry class contains data about an individual thread as returned by a 
	/// call to getThreadStatistics(false) on the realm node
	/// </P>
	/// </summary>
	public class nThreadEntry
	{
		private System.String myName;
		private long myExecutionTime;
		
		/// <summary> Gets the name of the thread
		/// </summary>
		/// <returns> the thread name
		/// </returns>
		public virtual System.String Name
		{
			get
			{
				return myName;
			}
			
		}

		/// <summary> Gets the execution time of the thread in milliseconds 
		/// </summary>
		/// <returns> the execution time
		/// </returns>
		public virtual long getExecutionTime()
		{
			return myExecutionTime;
		}
		
		/// <summary>
		/// Holds a snapshot: name and execution time are fixed at construction, and the execution
		/// time is in milliseconds, per the getter's contract.
		/// </summary>
		internal nThreadEntry(System.String name, long time)
		{
			this.myName = name;
			this.myExecutionTime = time;
		}
	}
}
