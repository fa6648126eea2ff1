using System;

namespace com.lanritro.foundation.io
{
	/// <summary>
	/// An object carried inside events (ACL entries, cluster members): it writes itself to an
	/// fEventOutputStream and reads itself back from an fEventInputStream.
	/// </summary>
	public interface fBaseTransportObject
	{
		void readExternal(fEventInputStream eis);
		void writeExternal(fEventOutputStream eos);
	}
}
