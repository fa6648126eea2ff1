using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using com.lanritro.foundation.collections;
using com.lanritro.foundation.security;
using com.lanritro.foundation.drivers.configuration;
namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>
    /// <para>
    /// nBaseInterface is the superclass of all driver interface definitions.  nIntefaces
    /// are the server component that creates the actual driver the connects to the Nirvana server from
    /// external to the server.  All nIntefaces are defined using this class as their superclass.
    /// </para>
    /// </summary>
    public abstract class nBaseInterface
    {
        protected String _Name;
        protected String myProtocol;
        protected String myAdapter;
        protected int myPort;

        internal abstract fDriverConfig convert();

        /// <summary>
        /// Interfaces start automatically unless told otherwise.
        /// </summary>
        protected bool myAutoStart = true;

        /// <summary>
        /// Empty constructor
        /// </summary>
        public nBaseInterface()
        {
        }

        /// <summary>
        /// The interface manager argument is not used by this constructor.
        /// </summary>
        public nBaseInterface(fDriverConfig cfg, nInterfaceManager im)
        {
            if (cfg == null)
            { 
                throw new nAdminIllegalArgumentException("fDriverConfig Can not be NULL");
            }

            _Name = cfg.Name;
            myProtocol = cfg.getProtocol();
            myAdapter = cfg.getAdapter();
            myPort = cfg.getPort();
            myAutoStart = cfg.getAutoStart();
        }

        /// <summary>
        /// <para>
        /// Gets the name of the external interface.  If the protocol is using a Driver object defined as a xml file on disk then
        /// this name corresponds to the Driver name.
        /// </para>
        /// </summary>
        /// <returns>
        /// <para>
        /// Name of the external interface object
        /// </para>
        /// </returns>
        /// <seealso cref="nInterfaceManager.createDriver" />
        public String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// <para>
        /// Determines if the external interface is set to automatically startup when the server is started.
        /// </para>
        /// </summary>
        /// <returns>
        /// <para>
        /// <code>true</code> if the external interface aoutomatically starts, otherwise <code>false</code> if the interface needs to be
        /// manually started
        /// </para>
        /// </returns>
        public bool willAutostart()
        {
            return myAutoStart;
        }

        /// <summary>
        /// <para>
        /// Sets the auto startup flag of the external interface
        /// </para>
        /// </summary>
        /// <param name="flag">
        /// <para>
        /// True if it is to auto startup, otherwise false if the interface needs to be manually started on the server.
        /// </para>
        /// </param>
        public void setAutostart(bool flag)
        {
            myAutoStart = flag;
        }

        /// <summary>
        /// <para>
        /// Gets a string representation of the form:
        /// </para>
        /// <para>
        /// protocol://adapter:port
        /// </para>
        /// </summary>
        /// <returns>
        /// <para>
        /// Url of the interface
        /// </para>
        /// </returns>
        public String getURL()
        {
            return myProtocol + "://" + myAdapter + ":" + myPort;
        }

        public virtual String getAdapter()
        {
            return myAdapter;
        }

        /// <summary>
        /// Returns the port on which the Node is connected.
        /// </summary>
        /// <returns>
        /// An integer value of the connected port.
        /// </returns>
        public int getPort()
        {
            return myPort;
        }


		/// <summary>
		/// Converts the current nBaseInterface into a fDriverConfig.
		/// </summary>
		/// <param name="cfg">the fDriverConfig to convert the nBaseInterface into</param>
		internal virtual void convert(fDriverConfig cfg)
        {
			cfg.setAdapter(myAdapter);
            cfg.setPort(myPort);
            // Name and protocol are not written here; only adapter, port and the auto-start flag
            // go into cfg.
            cfg.setAutoStart(myAutoStart);
        }

        internal virtual void convertTofAclList(nACL acls, fAclList fAcls)
        {
            for (int x = 0; x < acls.myACL.Count; ++x)
            {
                List<fPrincipal> prin = new List<fPrincipal>();
                // Each ACL entry becomes a single-principal subject named by its full subject
                // string.
                fPrincipal printy = new fPrincipal(((nACLEntry)acls.myACL.ElementAt(x).Value).getSubject());
                prin.Add(printy);
                fSubject newsub = new fSubject(prin, null, null);
                BitArray ptest = ((nACLEntry)acls.myACL.ElementAt(x).Value).getBitSet();
                try
                {
                    fAcls.add(new fAclEntry(newsub, convertBitMap(ptest)));
                }
                catch (Exception e)
                {
                    // Duplicate subjects are recognised only by these exact messages; other
                    // failures become nBaseAdminException.
                    if (e.Message.Equals("An entry with the same key already exists.") || e.Message.Equals("Duplicates not allowed"))
                    {
                        throw new nNodeException(this.Name + " : " + printy.getName());
                    }
                    else
                    {
                        throw new nBaseAdminException("Unknown exception thrown constructing the realm: " + this.Name + " : " + printy.getName());
                    }
                }
            }
        }

        protected internal virtual nACL convertToAdminAPI(fAclList vec)
        {
            fSortedList<String, Object> localACL = new fSortedList<String, Object>();
            IEnumerator<fAclEntry> enu = vec.getIterator();
            while (enu.MoveNext())
            {
                fAclEntry current = enu.Current;
                // Non-group entries use only their first principal; any others are ignored.
                if (!current.getSubject().isGroup())
                {
                    fPrincipal p = current.getSubject().getPrincipals()[0];
                    // Permissions are expanded into 54 bits, more than the 15 of default entries.
                    BitArray bs = convertLong(current.getPriv());
                    try
                    {
                        nACLEntry e = this.createACLEntry(p.getName(), bs);
                        localACL.Add(e.getSubject(), e);
                    }
                    catch (Exception e)
                    {
                        if (e.Message != null)
                        {
                            // The comparison ignores case, so only these two messages count as
                            // ordering or duplicate faults.
                            if (e.Message.ToLower().Equals("Elements not in order".ToLower()) || e.Message.ToLower().Equals("Duplicates not allowed".ToLower()))
                            {
                                throw new nNodeException(this.Name + " : " + p.getName());
                            }
                            else
                            {
                                throw new nBaseAdminException("Unknown exception thrown create ACL Entry: " + this.Name + " : " + p.getName());
                            }
                        }
                        else
                        {
                            throw new nBaseAdminException("Null pointer thrown constructing the ACL Entry :" + p.getName());
                        }
                    }
                }
                else
                {
                    BitArray bs = convertLong(current.getPriv());
                    try
                    {
                        // Group entries are keyed by the group's key, not by getSubject(), unlike
                        // user entries.
                        localACL.Add(current.getSubject().getKey(), new nACLEntry(new nSecurityGroup((fAclGroup)current.getSubject()), bs));
                    }
                    catch (Exception e)
                    {
                        if (e.Message != null)
                        {
                            if (e.Message.ToLower().Equals("Elements not in order".ToLower()) || e.Message.ToLower().Equals("Duplicates not allowed".ToLower()))
                            {
                                throw new nNodeException(this.Name + " : ");
                            }
                            else
                            {
                                throw new nBaseAdminException("Unknown exception thrown create ACL Entry: " + this.Name + " : ");
                            }
                        }
                        else
                        {
                            throw new nBaseAdminException("Null pointer thrown constructing the ACL Entry :");
                        }
                    }
                }
            }
            // The collected list is handed over without copying.
            return new nACL(localACL);
        }

        internal virtual nACLEntry createACLEntry(String subject, BitArray bs)
        {
            return new nInterfaceViaEntry(subject, bs);
        }
        /// <summary>
        /// Same packing as nACLEntry.convertBitMap: bit i adds 2^i.
        /// </summary>
        internal virtual long convertBitMap(BitArray bs)
        {
            long baseValue = 1;
            long priv = 0;
            for (int i = 0; i < bs.Length; i++)
            {
                if (bs.Get(i))
                {
                    priv = priv | baseValue;
                }
                baseValue = baseValue * 2;
            }
            return priv;
        }

        internal virtual BitArray convertLong(long priv)
        {
            // Only the low 54 bits of priv are kept; higher bits are dropped.
            BitArray bs = new BitArray(54);
            long baseValue = 1;
            for (int i = 0; i < 54; i++)
            {
                if ((priv & baseValue) != 0)
                {
                    bs.Set(i, true);
                }
                baseValue = baseValue * 2;
            }
            return bs;
        }

        /// <summary>
        /// Constructs a nBaseInterface with specified settings
        /// </summary>
        /// <param name="name">the name of the interface</param>
        /// <param name="protocol">the protocol type of the interface</param>
        /// <param name="adapter">the host the interface runs from</param>
        /// <param name="port">the port the interface runs from</param>
        /// <param name="autoStart">if the interface is started on startup</param>
        /// <exception cref="nAdminIllegalArgumentException">Thrown when the adapter or port contain invalid data</exception>
        protected nBaseInterface(String name, String protocol, String adapter, int port, bool autoStart)
        {
            // Null, a blank string (spaces or tabs only) and the text "\0000" are rejected.
            if (adapter == null || adapter.Trim().Equals("") || adapter.Equals("\0000"))
            {
                throw new nAdminIllegalArgumentException("Adapter can not be " + adapter);
            }
            // Ports 1 to 65535 inclusive are accepted.
            if (port < 1 || port > 65535)
            {
                throw new nAdminIllegalArgumentException("Port can not be " + port);
            }
            _Name = name;
            myProtocol = protocol;
            myAutoStart = autoStart;
            myPort = port;
            myAdapter = adapter.Trim();
        }
    }
}
