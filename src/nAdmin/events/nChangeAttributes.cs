/*
 * Wraps a request to change a channel's attributes as event 6, keyed by the current attributes'
 * unique id and carrying the replacement attributes and an int channel type. On the wire, the
 * cached base fields come first, then the type, then the new attributes.
 */
namespace com.lanritro.nirvana.nAdmin.events
{

    using com.lanritro.foundation.io;
    using com.lanritro.nirvana.nbase;
    using com.lanritro.nirvana.nbase.events;

    /// <summary> Change attributes event. This event is used by clients to manipulate
    /// the transient channel attributes in a realm, throughput, list size ...
    /// </summary>
    public class nChangeAttributes:nCachedChannelAttributes
    {
        public static int STATUSCHAN = 0;
        public static int TXCHAN = 1;
        public static int USERCHAN = 2;
        public override nEvent createInstance()
        {
            return new nChangeAttributes();
        }
        /// <summary>
        /// Defaults to USERCHAN (2). The two-argument constructor and a fresh instance keep this
        /// value until performRead replaces it.
        /// </summary>
        private int myChanType = USERCHAN;

        public nChangeAttributes()
        {

        }

        public virtual int getChanType()
        {
            return myChanType;
        }

        public nChangeAttributes(nChannelAttributes attrib, nChannelAttributes newAttrib)
            : base(6, attrib.getUniqueId())
        {
            myNewAttrib = newAttrib;
        }
        public nChangeAttributes(nChannelAttributes attrib, nChannelAttributes newAttrib, int type)
            : base(6, attrib.getUniqueId())
        {
            myChanType = type;
            myNewAttrib = newAttrib;
        }
        public virtual nChannelAttributes getNewAttributes()
        {
            return myNewAttrib;
        }
        /// <summary>
        /// Always rebuilds the new attributes from the stream, creating a fresh nChannelAttributes
        /// rather than reusing an existing one.
        /// </summary>
        public override void performRead(fEventInputStream ois)
        {
            base.performRead(ois);
            myChanType = ois.readInt();
            myNewAttrib = new nChannelAttributes();
            myNewAttrib.readExternal(ois);
        }
        public override void performWrite(fEventOutputStream oos)
        {
            base.performWrite(oos);
            oos.writeInt(myChanType);
            myNewAttrib.writeExternal(oos);
        }
        private nChannelAttributes myNewAttrib;
    }
}
