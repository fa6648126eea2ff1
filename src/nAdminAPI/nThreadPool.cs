using System;
namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// <P>The nThreadPool class contains data about an individual thread pool as returned by a 
	/// call to getThreadStatistics(false) on the realm node</P>
    /// </summary>
    public class nThreadPool
    {

        private System.String myName;
        private int mySize;
        private int myIdle;
        private int myQueue;
        /// <summary>
        /// Cumulative count, so it only grows while the realm is running.
        /// </summary>
        private long myTotal;
        /// <summary> Gets the name of the thread pool
        /// 
        /// </summary>
        /// <returns> the thread pool name
        /// </returns>
        public virtual System.String Name
        {
            get
            {
                return myName;
            }

        }
        /// <summary> Gets the size of the thread pool 
        /// 
        /// </summary>
        /// <returns> the size
        /// </returns>
        public virtual int getSize()
        {
            return mySize;
        }


        /// <summary> Gets the idle count of the thread pool 
        /// 
        /// </summary>
        /// <returns> the idle count
        /// </returns>
        public virtual int getIdle()
        {
            return myIdle;
        }
        /// <summary> Gets the length of queue in the thread pool 
        /// 
        /// </summary>
        /// <returns> the queue length
        /// </returns>
        public virtual int getQueue()
        {
            return myQueue;
        }
        /// <summary> Gets the total number of threads created by the thread pool since the realm started 
        /// 
        /// </summary>
        /// <returns> the total threads
        /// </returns>
        public virtual long getTotal()
        {
            return myTotal;
        }

        /// <summary>
        /// Every value is a snapshot taken when the statistics were collected. Total is a long
        /// because it counts threads created since the realm started, while size, idle and queue
        /// describe the pool at that moment.
        /// </summary>
        internal nThreadPool(System.String name, int size, int idle, int queue, long total)
        {
            this.myName = name;
            this.mySize = size;
            this.myIdle = idle;
            this.myQueue = queue;
            this.myTotal = total;
        }
    }
}
