using com.lanritro.foundation.drivers.configuration;

namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// nSharedMemoryInterface - for passing around Shared Memory interface information
    /// </summary>
    public class nSharedMemoryInterface : nInterface
    {
        /// <summary>
        /// Default receive buffer is 1,024,000 bytes; the default auth timeout is 20,000.
        /// </summary>
        public static readonly int sDefaultBufferSize = 1024000;
        public static readonly int sDefaultTimeout = 20000;

        /// <summary>
        /// Constructor initialized with a timeout value.
        /// </summary>
        /// <param name="timeout">  authentication timeout value </param>
        public nSharedMemoryInterface(long timeout)
            : base("unassigned", "shm", "localhost", 9000, true)
        {
            // Clamps a long to int, e.g. 3,000,000,000 becomes 2,147,483,647.
            if (timeout > int.MaxValue)
            {
                myAuthTimeOut = int.MaxValue;
            }
            else
            {
                myAuthTimeOut = (int)timeout;
            }
            // The buffer size is stored as the interface's receive buffer size.
            setBufferSize(sDefaultBufferSize);
        }

        /// <summary>
        /// Constructor initialized with a directory path and the default timeout.
        /// </summary> 
        public nSharedMemoryInterface(string path)
            : base("unassigned", "shm", path, 9000, true)
        {
            myAuthTimeOut = sDefaultTimeout;
            setBufferSize(sDefaultBufferSize);
        }

        
        /// <summary>
        /// Interrealm messages are not supported on shared memory interfaces;
        /// the value passed is ignored.
        /// @since 3.3
        /// </summary>
        /// <param name="interealmAllow"> ignored </param>
        public override void setInterRealmAllow(bool interealmAllow)
        {
        }

        /// <summary>
        /// Is interrealm allowed on this interface?
        /// @since 3.3
        /// @see nSharedMemoryInterface#setInterRealmAllow(boolean)
        /// </summary>
        /// <returns> always false
        /// @since 3.3 </returns>
        public override bool isInterRealmAllow()
        {
            return false;
        }

        /// <summary>
        /// Return the directory path
        /// </summary>
        /// <returns> the directory path </returns>
        public string getDirectoryPath()
        {
            // The directory path is kept in the adapter field, so getAdapter and this share one
            // value.
            return myAdapter;
        }

        /// <summary>
        /// Sets the directory path
        /// </summary>
        /// <param name="path"> the directory path </param>
        public void setDirectoryPath(string path)
        {
            myAdapter = path;
        }

        /// <summary>
        /// Get the buffer size
        /// </summary>
        /// <returns> the buffer size </returns>
        public int getBufferSize()
        {
            return getRecvBufferSize();
        }

        /// <summary>
        /// Sets the buffer size
        /// </summary>
        /// <param name="size"> the buffer size </param>
        public void setBufferSize(int size)
        {
            setRecvBufferSize(size);
        }
        
        /// <summary>
        /// Sets the SHM timeout
        /// </summary>
        /// <param name="timeout"> the timeout value </param>
        public void setTimeout(int timeout)
        {
            myAuthTimeOut = timeout;
        }

        /// <summary>
        /// Returns the timeout value
        /// </summary>
        /// <returns> the timeout value </returns>
        public int getTimeout()
        {
            return myAuthTimeOut;
        }

        public string getURL()
        {
            return myProtocol + "://" + myAdapter;
        }
        
        protected nSharedMemoryInterface()
        { }
        
        protected nSharedMemoryInterface(string name, string protocol, string adapter, int port, bool autostart)
            : base(name, protocol, adapter, port, autostart)
        {
        }

        protected internal nSharedMemoryInterface(fSharedMemoryConfig cfg, nInterfaceManager im)
            : base(cfg, im)
        {
            this.setBufferSize(cfg.getBufferSize());
            setTimeout(cfg.getTimeout());
        }

        internal override fDriverConfig convert()
        {
            // Only name, path, buffer size and timeout are carried into the config.
            return new fSharedMemoryConfig(Name, getDirectoryPath(), getBufferSize(), getTimeout());
        }
    }
}
