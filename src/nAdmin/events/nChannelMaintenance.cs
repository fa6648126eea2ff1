/*
 * Carries a channel maintenance request as either a channel name or an audit flag, depending on
 * which constructor builds it. All three constructors pass the same value to the base constructor.
 * performWrite and performRead move the name first and then the flag, in the same order.
 */
using com.lanritro.foundation.io;
using fBaseEvent = com.lanritro.foundation.io.fBaseEvent;
using fBaseEventFactory = com.lanritro.foundation.io.fBaseEventFactory;
using fEventInputStream = com.lanritro.foundation.io.fEventInputStream;
using fEventOutputStream = com.lanritro.foundation.io.fEventOutputStream;
using nEvent = com.lanritro.nirvana.nbase.events.nEvent;
using nEventFactory = com.lanritro.nirvana.nbase.events.nEventFactory;
using nSecureChannel = com.lanritro.nirvana.nbase.nSecureChannel;
using nSynchronous = com.lanritro.nirvana.nbase.events.nSynchronous;
namespace com.lanritro.nirvana.nAdmin.events
{
	public class nChannelMaintenance:
		nEvent
	{

		private string myChannelName;
		private bool myAuditMaint;

		public override nEvent createInstance()
		{ 
			return new nChannelMaintenance();
		}

		public nChannelMaintenance():
			base(44)
		{
		}

		public nChannelMaintenance(string channelName):
			base(44)
		{
			myChannelName = channelName;
			myAuditMaint = false;
		}

		/// <summary>
		/// Builds the audit form, in which the channel name stays null and only the flag is set.
		/// </summary>
		public nChannelMaintenance(bool rollAudit):
			base(44)
		{
			myChannelName = null;
			myAuditMaint = rollAudit;
		}

		public virtual bool maintainAudit()
		{
			return myAuditMaint;
		}

		public virtual string getChannelName()
		{
			return myChannelName;
		}

		public override void performWrite(fEventOutputStream oos)
		{
			oos.writeString(myChannelName);
			oos.writeBoolean(myAuditMaint);
		}

		public override void performRead(fEventInputStream ois)
		{
			myChannelName = ois.readString();
			myAuditMaint = ois.readBoolean();
		}
	}
}
