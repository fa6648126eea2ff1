/*
 * Asks for a join identified by a key, as an nBaseUser event with id 27 and channel attributes;
 * the last event id and the key follow the base fields.
 */
using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase.events;
using com.lanritro.nirvana.nbase;

namespace com.lanritro.nirvana.nAdmin.events
{
	public class nJoinFind : nBaseUser
	{
		public override nEvent createInstance()
		{
			return new nJoinFind();
		}
		private long myLastEID;
		private string myKey;

		public nJoinFind()
		{
		}

		public nJoinFind(nChannelAttributes attrib, string key) : base(27, attrib)
		{
			myKey = key;
		}

		virtual public string getJoinKey()
		{
			return myKey;
		}

		virtual public void setLastEID(long eid)
		{
			myLastEID = eid;
		}
		virtual public long getLastEID()
		{
			return myLastEID;
		}

		/// <summary>
		/// After the base fields come the last EID and then the key, matching performWrite. The key
		/// has no setter, so it comes only from the constructor or from this read.
		/// </summary>
		public override void performRead(fEventInputStream ois)
		{
			base.performRead(ois);
			myLastEID = ois.readLong();
			myKey = ois.readString();

		}

		public override void performWrite(fEventOutputStream oos)
		{
			base.performWrite(oos);
			oos.writeLong(myLastEID);
			oos.writeString(myKey);

		}

	}
}
