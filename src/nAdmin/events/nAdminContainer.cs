namespace com.lanritro.nirvana.nAdmin.events
{
    using com.lanritro.foundation.io;
    using com.lanritro.nirvana.nbase.events;

    /// <summary> Generic container that is used for requesting data from a Nirvana realm.
    /// </summary>
    public class nAdminContainer:nEvent
    {
        /// <summary>
        /// Returns an empty container. Its wrapped event is chosen during performRead from the id
        /// on the stream.
        /// </summary>
        public override nEvent createInstance()
        {
            return new nAdminContainer();
        }
        private nEvent myEvent;
        /// <summary>
        /// Wraps the given event in a container event.
        /// </summary>
        /// <param name="evt">The event to wrap
        /// </param>
        public nAdminContainer(nEvent evt)
            : base(100)
        {
            myEvent = evt;
        }
        public nAdminContainer()
            : base(100)
        {
        }
        public virtual nEvent getEvent()
        {
            return myEvent;
        }
        /// <summary>
        /// The base fields are neither read nor written. The wire form is only the inner event's id
        /// followed by that event's own external form.
        /// </summary>
        public override void  performRead(fEventInputStream ois)
        {
            int id = ois.readInt();
            myEvent = (nEvent) nEventFactory.getDefault().getEvent(id);
            // An id the default factory cannot build is turned into an IOException, so a null
            // event is never deserialised.
            if (myEvent == null)
            {
                throw new System.IO.IOException("Unknown event id in admin container: " + id);
            }
            myEvent.readExternal(ois);
        }
        public override void  performWrite(fEventOutputStream oos)
        {
            // myEvent must be set. A container built with the no-argument constructor cannot be
            // written until a read has populated it.
            oos.writeInt(myEvent.getId());
            myEvent.writeExternal(oos);
        }
    }
}
