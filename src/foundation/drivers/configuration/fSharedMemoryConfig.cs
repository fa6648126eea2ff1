using System;

namespace com.lanritro.foundation.drivers.configuration
{
	/// <summary>
	/// Configuration of a shared memory driver ("shm"). As in nSharedMemoryInterface, the directory path
	/// is the adapter, the buffer size is the read buffer size and the time-out is the authentication
	/// time-out, so nothing is added to the shared settings on the wire.
	/// </summary>
	public class fSharedMemoryConfig : fBaseDriverConfig
	{
		public fSharedMemoryConfig()
		{
		}

		public fSharedMemoryConfig(string name, string directoryPath, int bufferSize, int timeout) : base(name, directoryPath, 0)
		{
			setReadBufferSize(bufferSize);
			setAuthTimeOut(timeout);
		}

		public override int getType()
		{
			return fConstants.sSharedMemoryType;
		}

		public virtual int getBufferSize()
		{
			return getReadBufferSize();
		}

		public virtual int getTimeout()
		{
			return getAuthTimeOut();
		}
	}
}
