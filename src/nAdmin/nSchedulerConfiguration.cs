/*
 * Holds four scheduler collections, the current values, help, tasks and triggers, passed in at
 * construction. Each getter returns the stored reference itself, so a change made through one
 * getter is visible to every holder.
 */
using System.Collections;
using Hashtable = System.Collections.Hashtable;

namespace com.lanritro.nirvana.nAdmin
{
    public class nSchedulerConfiguration
    {
        private System.Collections.Hashtable myHelp;
        private System.Collections.Hashtable myCurrent;
        private System.Collections.ArrayList myTasks;
        private System.Collections.ArrayList myTriggers;

        /// <summary>
        /// The parameter order is current, help, tasks, triggers, which differs from the field
        /// order. None of them is checked for null.
        /// </summary>
        public nSchedulerConfiguration(System.Collections.Hashtable current,Hashtable help, System.Collections.ArrayList tasks, ArrayList triggers)
        {
            myTasks = tasks;
            myTriggers = triggers;
            myHelp = help;
            myCurrent = current;
        }

        public virtual System.Collections.ArrayList getTasks()
        {
            return myTasks;
        }

        public virtual System.Collections.ArrayList getTriggers()
        {
            return myTriggers;
        }

        public virtual Hashtable getHelp()
        {
            return myHelp;
        }

        public virtual Hashtable getCurrent()
        {
            return myCurrent;
        }
    }
}
