/*
 * Carries an audit request or audit record as event 78, holding a long key, an optional dictionary
 * and two flags: one read by addListener and one read by replay. performWrite and performRead use
 * the same field order, so the two must change together.
 */
namespace com.lanritro.nirvana.nAdmin.events
{
    using com.lanritro.foundation.fbase;
    using com.lanritro.foundation.io;
    using com.lanritro.nirvana.nbase.events;


    public class nAuditEvent : nEvent
    {
        public override nEvent createInstance()
        {
            return new nAuditEvent();
        }
        private bool request;
        virtual public long Key
        {
            get
            {
                return myKey;
            }

            set
            {
                myKey = value;
            }


        }
        private long myKey;

        public nAuditEvent()
            : base(78)
        {
        }
        private bool breplay;

        public nAuditEvent(bool req)
            : base(78)
        {
            request = req;
            breplay = false;
        }
        public nAuditEvent(bool req, bool rep)
            : base(78)
        {
            request = req;
            breplay = rep;
        }
        /// <summary>
        /// Built from a dictionary, the event leaves the request flag false, so addListener returns
        /// false.
        /// </summary>
        public nAuditEvent(fEventDictionary p_info)
            : base(78)
        {
            setDictionary(p_info);
            breplay = false;
        }
        public virtual bool addListener()
        {
            return request;
        }

        public virtual bool replay()
        {
            return breplay;
        }
        public override void performRead(fEventInputStream ois)
        {
            this.Key = ois.readLong();
            // A boolean marks whether a dictionary follows; when it is false, the inherited
            // dictionary field is left as it was.
            bool theres = ois.readBoolean();
            if (theres)
            {
                myDictionary = new fEventDictionary();
                myDictionary.readExternal(ois);
            }
            // The two flags come last, in the order performWrite emits them: request, then replay.
            request = ois.readBoolean();
            breplay = ois.readBoolean();
        }
        public override void performWrite(fEventOutputStream oos)
        {
            oos.writeLong(this.Key);
            if (myDictionary == null)
            {
                oos.writeBoolean(false);
            }
            else
            {
                oos.writeBoolean(true);
                myDictionary.writeExternal(oos);
            }
            oos.writeBoolean(request);
            oos.writeBoolean(breplay);
        }
    }
}
