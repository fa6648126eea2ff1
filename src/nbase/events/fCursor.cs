using System;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// A position in a channel's events. Named by nChannelMap's imports only; nothing in the library
	/// reads one.
	/// </summary>
	public class fCursor
	{
	}
}
