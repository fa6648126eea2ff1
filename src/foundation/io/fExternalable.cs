using System;

namespace com.lanritro.foundation.io
{
	/// <summary>
	/// An object that writes itself to an fEventOutputStream and reads itself back from an
	/// fEventInputStream.
	/// </summary>
	public interface fExternalable
	{
		void readExternal(fEventInputStream eis);
		void writeExternal(fEventOutputStream eos);
	}
}
