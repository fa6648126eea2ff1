/*
 * Tracks one named subscriber: its unique id, store file position, last acknowledged and current
 * event ids, window event id, persistence, cluster-wide and priority flags, and the session and
 * connection it is bound to. It is itself an fSortedList, and it compares with and equals other
 * subscribers or longs by unique id. For persistent subscribers, acknowledgements flow through
 * setLastAck to the nCommitManager, while bind and unBind raise and lower that manager's usage
 * count. Only the name, the id, the last ack and the flags are serialized.
 */
using System.Collections.Generic;
using com.lanritro.foundation.collections;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.io;

namespace com.lanritro.nirvana.nAdmin
{
    public class nNamedSubscriber : fSortedList<string, object>, fExternalable
    {
        private string myName;
        private long myUniqueId;
        private long myFilePos;
        private long myLastACK;
        private long myCurrentEID;
        private bool _isPersistent;
        private bool _isClusterWide;
        private bool _isPriorityEnabled;
        private LinkedList<object> myPriorityQueue;
        private nCommitManager myManager;
        private fBaseConnection myConnection;
        private long mySessionId;
        private long myWindowEID;

        public nNamedSubscriber()
        {
        }

        /// <summary>
        /// The last ack and the current event id both start at eid. The priority queue exists only
        /// when priority is true; otherwise it stays null.
        /// </summary>
        public nNamedSubscriber(string name,long filePos, long id, nCommitManager mgr, bool persist, long eid, bool clusterWide, bool priority)
        {
            myName = name;
            myFilePos = filePos;
            myManager = mgr;
            myUniqueId = id;
            mySessionId = 0;
            _isPersistent = persist;
            myLastACK = eid;
            myCurrentEID = eid;
            _isClusterWide = clusterWide;
            _isPriorityEnabled = priority;
            if (_isPriorityEnabled)
            {
                myPriorityQueue = new LinkedList<object>();
            }
            else
            {
                myPriorityQueue = null;
            }
        }

        public virtual void setFilePosition(long pos)
        {
            myFilePos = pos;
        }

        public virtual bool isClusterWide()
        {
            return _isClusterWide;
        }

        /// <summary>
        /// Ignored when priority is disabled.
        /// </summary>
        public virtual void addPriority(object val)
        {
            if (_isPriorityEnabled)
            {
                myPriorityQueue.AddLast(val);
            }
        }

        /// <summary>
        /// Returns the queue's first LinkedListNode without removing it, or null when the queue is
        /// empty or priority is disabled.
        /// </summary>
        public virtual object getPriority()
        {
            if (_isPriorityEnabled)
            {
                return myPriorityQueue.First;
            }
            return null;
        }

        /// <summary>
        /// The current event id only moves forward. With current 10, acking 7 sets last ack to 7
        /// and keeps 10, while acking 12 sets both to 12. Persistent subscribers commit the acked
        /// id at their file position through the manager, which must then be non-null.
        /// </summary>
        public virtual void setLastAck(long eid)
        {
            myLastACK = eid;
            if (myCurrentEID < eid)
                myCurrentEID = eid;

            if (_isPersistent)
                myManager.commitSubscriber(myFilePos, eid);
        }

        public virtual long getLastAck()
        {
            return myLastACK;
        }

        public virtual long getCurrentEID()
        {
            return myCurrentEID;
        }

        public virtual void setCurrentEID(long eid)
        {
            myCurrentEID = eid;
        }

        public virtual bool isPersistent()
        {
            return _isPersistent;
        }

        public virtual long getWindowEID()
        {
            return myWindowEID;
        }

        public virtual void setWindowEID(long eid)
        {
            myWindowEID = eid;
        }

        public virtual string Name => myName;

        public virtual long getUniqueId()
        {
            return myUniqueId;
        }

        public virtual long getBound()
        {
            return mySessionId;
        }

        /// <summary>
        /// A dead connection is unbound here, so this query can itself decrement the manager's
        /// usage count and reset the session id.
        /// </summary>
        public virtual bool isBound()
        {
            if (null != myConnection)
            {
                if (myConnection.isAlive())
                {
                    return true;
                }
                unBind();
            }
            return false;
        }

        public virtual bool isPriorityEnabled()
        {
            return _isPriorityEnabled;
        }

        public virtual void setClusterWide(bool flag)
        {
            _isClusterWide = flag;
        }

        public virtual fBaseConnection getConnection()
        {
            return myConnection;
        }

        /// <summary>
        /// Each bind adds one usage, and each unBind, whether called directly or from isBound,
        /// removes one. rebind swaps the connection without touching the usage count or the session
        /// id.
        /// </summary>
        public virtual void bind(long sessionId, fBaseConnection con)
        {
            myManager.incrementUsage();
            mySessionId = sessionId;
            myConnection = con;
        }

        public virtual void rebind(fBaseConnection con)
        {
            myConnection = con;
        }

        /// <summary>
        /// Decrements on every call, so each call should follow exactly one bind.
        /// </summary>
        public virtual void unBind()
        {
            myManager.decrementUsage();
            mySessionId = 0;
            myConnection = null;
        }

        public virtual LinkedList<object> getPriorityQueue()
        {
            return myPriorityQueue;
        }

        public virtual bool lessThan(long aLong)
        {
            return myUniqueId < aLong;
        }

        public new bool Equals(long aLong)
        {
            return myUniqueId == aLong;
        }

        /// <summary>
        /// Anything that is not a subscriber is reported as not less.
        /// </summary>
        public virtual bool lessThan(object item)
        {
            if (item is nNamedSubscriber nSub)
            {
                return lessThan(nSub.myUniqueId);
            }
            return false;
        }

        public override bool Equals(object item)
        {
            if (item is nNamedSubscriber nSub)
            {
                return Equals(nSub.myUniqueId);
            }
            return false;
        }

        /// <summary>
        /// Bit 1 of the flag byte is cluster-wide and bit 2 is priority, so both set gives 3. The
        /// file position, the current and window event ids, the binding and the inherited list
        /// contents are not written.
        /// </summary>
        public virtual void writeExternal(fEventOutputStream oos)
        {
            oos.writeString(myName);
            oos.writeLong(myUniqueId);
            oos.writeLong(myLastACK);
            oos.writeBoolean(_isPersistent);
            byte bm = 0;
            if (_isClusterWide)
                bm = 1;
            if (_isPriorityEnabled)
                bm += 2;
            oos.writeByte(bm);
        }

        /// <summary>
        /// After reading, the priority queue is created when the priority bit is set.
        /// </summary>
        public virtual void readExternal(fEventInputStream ois)
        {
            myName = ois.readString();
            myUniqueId = ois.readLong();
            myLastACK = ois.readLong();
            _isPersistent = ois.readBoolean();
            // Fields absent from the stream, such as the current event id and the manager, keep
            // their existing values.
            byte bm = ois.readByte();
            _isClusterWide = ((bm & 1) != 0);
            _isPriorityEnabled = ((bm & 2) != 0);
            if (_isPriorityEnabled)
                myPriorityQueue = new LinkedList<object>();
        }
    }
}
