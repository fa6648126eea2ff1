/*
 * Names a join key and an event id to restart from, as an event with id 61; performRead and
 * performWrite handle the id and then the key, without calling the base.
 */
using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase.events;

namespace com.lanritro.nirvana.nAdmin.events
{
	public class nJoinRestart : nEvent
	{
		public override nEvent createInstance()
		{
			return new nJoinRestart();
		}

		private long myEID;
		private string myKey;

		public nJoinRestart()
		{
		}

		public nJoinRestart(string key, long EID) : base(61)
		{
			myKey = key;
			myEID = EID;
		}

		/// <summary>
		/// Declared with new, so this false result is returned only when the call goes through an
		/// nJoinRestart reference, not through nEvent.
		/// </summary>
		public new virtual bool isSynchronous()
		{
			return false;
		}

		virtual public long getEID()
		{
			return myEID;
		}

		virtual public string getJoinKey()
		{
			return myKey;
		}

		public override void performRead(fEventInputStream ois)
		{
			myEID = ois.readLong();
			myKey = ois.readString();

		}

		public override void performWrite(fEventOutputStream oos)
		{
			oos.writeLong(myEID);
			oos.writeString(myKey);

		}

	}
}
