using com.lanritro.foundation.drivers.configuration;

namespace com.lanritro.nirvana.nAdminAPI
{

	using fDriverConfig = com.lanritro.foundation.drivers.configuration.fDriverConfig;
	using fSocketConfig = com.lanritro.foundation.drivers.configuration.fSocketConfig;
	/// <summary>
	/// Plain socket interface using the "nsp" protocol and the name "unassigned" until assigned.
	/// </summary>
	public class nSocketInterface : nInterface
	{

		/// <summary>
		/// Package constructor
		/// </summary>
	 /// <param name="adapter"> the IP ADDRESS of the network card to use </param>
	 /// <param name="port"> the port to be opened </param>
		public nSocketInterface(string adapter, int port) : this(adapter, port, true)
		{
		}

		/// <summary>
		/// Constructor </summary>
		/// <param name="adapter"> the IP ADDRESS of the network card to use </param>
		/// <param name="port"> the port to be opened </param>
		/// <param name="autostart"> should the driver be started </param>
		public nSocketInterface(string adapter, int port, bool autostart) : this("unassigned", "nsp", adapter, port, autostart)
		{
		}


		internal nSocketInterface()
		{
		}

		internal nSocketInterface(string name, string protocol, string adapter, int port, bool autostart) : base(name, protocol, adapter, port, autostart)
		{
	   }

	   internal nSocketInterface(fSocketConfig sock, nInterfaceManager im) : base(sock, im)
		{
		}

		internal override fDriverConfig convert()
		{
		  // Builds the config from name, adapter and port, then lets the base class fill in the
		  // shared interface settings.
		  fSocketConfig cfg = new fSocketConfig(Name, getAdapter(), getPort());
		  convert(cfg);
		  return cfg;
		}

	   internal void convert(fSocketConfig cfg)
		{
			base.convert(cfg);
		}
	}
}
