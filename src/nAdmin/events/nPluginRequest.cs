/*
 * Sends or returns plugin configurations as a synchronous event with id 83, written as a count
 * followed by each nPluginDetails in list order.
 */
using System;
using System.Collections;
using com.lanritro.foundation.io;
using com.lanritro.nirvana.nbase.events;
using com.lanritro.nirvana.nbase;

namespace com.lanritro.nirvana.nAdmin.events
{
	public class nPluginRequest : nSynchronous
	{
		public override nEvent createInstance()
		{
			return new nPluginRequest();
		}

		private ArrayList myConfigurations = new ArrayList();

		public nPluginRequest() : base(83)
		{
		}

		public nPluginRequest(ArrayList config) : base(83)
		{
			myConfigurations = config;
		}

		virtual public ArrayList getConfiguration()
		{
			return myConfigurations;
		}

		virtual public void setConfiguration(ArrayList vec)
		{
			myConfigurations = vec;
		}

		public override void readExternal(fEventInputStream ois)
		{
			base.readExternal(ois);
			// A new list replaces the old one, so reading into a reused instance keeps no earlier
			// entries.
			myConfigurations = new ArrayList();
			int count = ois.readInt();
			for (int lp = 0; lp < count; lp++)
			{
				nPluginDetails myConfig = new nPluginDetails();
				myConfig.readExternal(ois);
				myConfigurations.Add(myConfig);
			}
		}

		public override void writeExternal(fEventOutputStream oos)
		{
			base.writeExternal(oos);
			oos.writeInt(myConfigurations.Count);
			for (int lp = 0; lp < myConfigurations.Count; lp++)
			{
				// Every element must be an nPluginDetails, or the cast throws InvalidCastException
				// partway through the write.
				nPluginDetails myConfig = (nPluginDetails)myConfigurations[lp];
				myConfig.writeExternal(oos);
			}
		}
	}
}
