using System;
using System.Collections.Generic;
using System.Linq;
using com.lanritro.foundation.collections;
using com.lanritro.foundation.comms.pdu;
using com.lanritro.foundation.security;
using com.lanritro.nirvana.security;
using com.lanritro.nirvana.client;

namespace com.lanritro.nirvana.nAdminAPI
{
    /// <summary>Parent class to all other nNode objects, such as nRealm, nSecurityGroup and nChannel  </summary> 
	public class nNode : Observable
	{
        /// <summary>
        /// Paths are joined with "/", and compare() adds it to the front of names so they compare
        /// as paths.
        /// </summary>
        internal const string slash = "/";
        internal const String empty = "";
        internal String myName;        
        internal String myAbsolutePath;
        internal nNode myParent;

        /// <value>When defined, returns the name/identifier of this object</value> 
        public virtual string Name
        {
            get
            {
                return myName;
            }

        }

        /// <summary>
        /// This method is used to return the absolute path of the nNode to the realm node. The path is constructed of all objects leading back up to the Realm Tree structure instance where the object was obtained from i.e.
        /// e.g. /xsp://host:7080/demo/someEids
        /// where
        /// host:7080 is the Realm Name
        /// demo is the security group in demo.conf
        /// someEids is an event group subscription within demo
        /// </summary>
        /// <returns>the absolute path of the nNode to the Realm it was constructed i.e. /xsp://host:7080/demo/someEids</returns>   
        public virtual String getAbsolutePath()
        {
            // The path is built once and cached under a lock on this node. It is not rebuilt if a
            // parent's name or place in the tree changes later.
            lock (this)
            {
                if (myAbsolutePath == null)
                {
                    nNode up = myParent;
                    System.Collections.Stack myQue = new System.Collections.Stack();
                    /// First build up the path
                    while (up != null)
                    {
                        // The root is never pushed, so it does not appear in the path. For the
                        // chain root > realm > group > this, the result is "/realm/group/this".
                        if (up.myParent != null)
                            myQue.Push(up);
                        up = up.myParent;
                    }
                    myAbsolutePath = empty;
                    while (myQue.Count != 0)
                    {
                        nNode myNode = (nNode)myQue.Pop();
                        myAbsolutePath = myAbsolutePath + slash + myNode.Name;
                    }
                    // Only a node with no parent gets "/"; every other node ends with its own
                    // name.
                    if (myParent != null)
                        myAbsolutePath = myAbsolutePath + slash + myName;
                    else
                    {
                        /// This object is the root 
                        myAbsolutePath = slash;
                    }
                }
            }
            return myAbsolutePath;
        }//end of method

        /// <summary>
        /// This method is used to return the relative path of the nNode to the top node supplied. The path is constructed of all objects leading back up to the top node object.
        /// e.g. 
        /// Given the following structure
        /// /myrealmdemo/someEvents
        /// /myrealmdemo/someEvents/eid01
        /// /myrealmdemo/someEvents/eid02
        /// /myrealmdemo/someEvents/securedEvents
        /// /myrealmdemo/someEvents/securedEvents/eid03
        /// /myrealmdemo/someEvents/securedEvents/eid04
        /// 
        /// The method called on eid04 with a top node of realmdemo would return "/someEvents/securedEvents/"
        /// </summary>
        /// <param name="top">The nNode to operate back up to, as normally called with a Realm object</param>
        /// <returns>The relative path of the object from the object on which the method is called i.e. /someEvents/securedEvents/ </returns>
        /// <exception cref="nAdminIllegalArgumentException">This exception is thrown if the top node supplied does not match the parent </exception>
        public virtual String getRelativePath(nNode top)
        {
            if (top == null)
            {
                throw new nAdminIllegalArgumentException("Parameter is null");
            }
            nNode up = myParent;
            System.Collections.Stack myQue = new System.Collections.Stack();
            /// First build up the path
            while (up != null)
            {
                // The walk stops at top and leaves out both top and the root. If top is not an
                // ancestor, the walk runs on to the root and returns a path relative to the root.
                if (up.myParent != null && up != top)
                    myQue.Push(up);
                if (up == top)
                    up = null;
                else
                    up = up.myParent;
            }
            String result = empty;
            while (myQue.Count != 0)
            {
                nNode myNode = (nNode)myQue.Pop();
                result = result + slash + myNode.Name;
            }
            // A realm node asked for its path relative to itself returns just the joined ancestors
            // plus a trailing slash. Every other case ends with this node's own name.
            if (top.Equals(this) && this is nRealmNode)
                return result + slash;
            else
                return result + slash + myName;
        }//end of method


        /// <summary>
        /// Boolean true if this item is less than then specified item. Required to act as Comparable object. Uses the natural ordering of the members name. Compares the names using the compareTo() method on the String class. 
        /// </summary>
        /// <param name="long">a long value to compare against</param>
        /// <returns>always returns false as a nNode is not a long</returns>
        public virtual bool lessThan(long aLong)
        {
            return false;
        }//end of method

        /// <summary>
        /// Boolean true if this item is equal to the specified item. Required to act as Comparable object. Values are equal if both members are long and equal or both Strings that are equal. 
        /// </summary>
        /// <param name="long">a long value to compare against</param>
        /// <returns>always returns false as a nNode is not a long</returns>
        public bool Equals(long aLong)
        {
            return false;
        }//end of method

        /// <summary>
        /// Boolean true if this item is less than then specified item. Required to act as Comparable object. Uses the natural ordering of the members name. Compares the names using the compareTo() method on the String class. 
        /// </summary>
        /// <param name="Object">The item that two or more Comparable objects are compared for ordering.</param>
        public virtual bool lessThan(Object item)
        {
            // Ordering uses compare(), which works on internal names with a leading slash, so "a"
            // and "/a" count as equal.
            return compare(item) < 0;
        }//end of method

        /// <summary>
        /// Boolean true if this item is equal to the specified item. Required to act as Comparable object. Values are equal if both members are long and equal or both Strings that are equal. 
        /// </summary>
        /// <param name="Object">The item that two or more Comparable objects are compared for equality.</param>
        public override bool Equals(Object item)
        {
            // Equality is name-based through compare(), so two different nodes with the same
            // internal name are equal. GetHashCode is not overridden here to match.
            return compare(item) == 0;
        }//end of method

        /// <summary>
        /// Returns the parent of this nNode.
        /// </summary>
        public virtual nNode getParent()
        {
            return myParent;
        }//end of method

        internal Object waitObject = new Object();

        /// <summary>
        /// The parameterless constructor leaves the name and parent null, so getAbsolutePath
        /// returns "/" for such a node.
        /// </summary>
        internal nNode()
        {
        }//end of constructor

        internal virtual nNode getRootNode()
        {
            nNode top = this;
            while (top.myParent != null)
                top = top.myParent;
            return top;
        }//end of method

        internal nNode(String name, nNode parent)
        {
            myName = name;
            myParent = parent;
        }//end of constructor

        /// <summary>
        /// The search starts from the root reached through the parent, so this method must not be
        /// called on a node that has no parent.
        /// </summary>
        internal virtual nRealmNode locateRealm(String name)
        {
            nNode top = getParent();
            while (top.myParent != null)
                top = top.myParent;
            return locateRealm(name, (nContainer)top);
        }

        /// <summary>
        /// Depth-first search by the server's realm name. A realm that fails to report its name is
        /// skipped, and the search goes down into its children.
        /// </summary>
        private nRealmNode locateRealm( String name, nContainer cont)
	    {
		    for( int x = 0; x < cont.myNodes.Count; x++)
		    {
                nNode item = (nNode)cont.myNodes.ElementAt(x).Value;
			    if ( item is nRealmNode )
			    {
				    // found a realm node so try it out
				    nRealmNode realmn = (nRealmNode)item;
				    try
				    {
					    if ( realmn.mySession.getServerRealmName().Equals(name))
					    {
						    return realmn;
					    }
				    }
				    catch (Exception e)
				    {
                        // ignore it
                        // there are 3 main reasons for getting this here
                        // a) bad name ( expected )
                        // b) auth issues ( bad session constructor )
                        // c) the server is unavailable
				    }
			    }
			    // The search goes into a realm node it does not match, as into any container, and
			    // goes on with the nodes after it when that finds nothing.
			    if ( item is nContainer )
			    {
				    nRealmNode found = locateRealm( name, (nContainer)item);
				    if ( found != null )
					    return found;
			    }
		    }

		    return null;
        }//end of method

        internal virtual void dump(int cnt)
        {
            for (int x = 0; x < cnt; x++)
                Console.Write(" ");
            Console.WriteLine("Name = " + myName);
        }//end of method

        /// <summary>
        /// Base versions return null, so subclasses that hold ACLs must override these. Otherwise
        /// convertToAdminAPI fails when it reads from the null entry.
        /// </summary>
        internal virtual nACLEntry createACLEntry(String subject, System.Collections.BitArray bs)
        {
            return null;
        }//end of method

        internal virtual nACLEntry createACLEntry(nSecurityGroup grp, System.Collections.BitArray bs)
        {
            return null;
        }//end of method

        internal virtual nACLEntry createACLEntry(fAclGroup grp, System.Collections.BitArray bs)
        {
            return null;
        }//end of method
		
        /// <summary>
        /// Copies each admin ACL entry into the server list. Group subjects become fAclGroup and
        /// all other subjects become single-principal fSubject, with the BitArray folded into a
        /// long.
        /// </summary>
        internal virtual void convertTofAclList(nACL acls, fAclList fAcls)
        {
		    for ( int x = 0; x < acls.myACL.Count; x++)
		    {
                List<fPrincipal> principals = new List<fPrincipal>();

                fPrincipal fp = new fPrincipal(((nACLEntry)acls.myACL.ElementAt(x).Value).getSubject());
                principals.Add(fp);

                fSubject fs;
                if ( ((nACLEntry)acls.myACL.ElementAt(x).Value).mySubject is nSecurityGroup )
                    fs = new fAclGroup( ((nACLEntry)acls.myACL.ElementAt(x).Value).getSubject() );
			    else
                    fs = new fSubject(principals, null, null);

                System.Collections.BitArray bs = ((nACLEntry)acls.myACL.ElementAt(x).Value).getBitSet();
			    try
			    {
                    fAcls.add(new fAclEntry(fs, convertBitMap(bs)));
			    }
			    catch (Exception e)
			    {
                    // Duplicate subjects are recognised only by the exact exception message text,
                    // and they are reported as an nNodeException naming the node and the
                    // principal.
                    if (e.Message.Equals("An entry with the same key already exists.") || e.Message.Equals("Duplicates not allowed"))
                    {
                        throw new nNodeException(Name + " : " + fp.getName());
                    }
                    else
                    {
                        throw new nBaseAdminException("Unknown exception thrown constructing the realm: " + Name + " : " + fp.getName());
                    }
			    }

		    }

        }//end of method

        /// <summary>
        /// Converts one entry. Groups are identified by entry.Name and user subjects by
        /// getSubject().
        /// </summary>
        internal virtual fAclEntry convertTofAclList(nACLEntry entry)
        {
            fSubject fs;
            if (!entry.isGroup())
            {
                List<fPrincipal> principals = new List<fPrincipal>();

                fPrincipal fp = new fPrincipal(entry.getSubject());
                principals.Add(fp);

                fs = new fSubject(principals, null, null);
            }
            else
                fs = new fAclGroup(entry.Name);
            System.Collections.BitArray bs = entry.getBitSet();
            try
            {
                    return (new fAclEntry(fs, convertBitMap(bs)));
            }
            catch (Exception e)
            {
                    throw new nBaseAdminException("Unknown exception thrown constructing the realm: " + Name + " : " );
            }
        }//end of method

        /// <summary>
        /// Builds an admin nACL keyed by subject name from the server list. A duplicate subject
        /// stops the conversion with nNodeException.
        /// </summary>
        internal virtual nACL convertToAdminAPI(fAclList vec)
        {
            fSortedList<string,object> result = new fSortedList<string,object>();
            System.Collections.Generic.IEnumerator<fAclEntry> e = vec.getIterator();

            while (e.MoveNext())
            {
                fAclEntry acl = e.Current;

                System.Collections.BitArray bs = convertLong(acl.getPriv());

				String subject;
                if (acl.getSubject() is fAclGroup)
                    subject = ((fSubject)(fAclGroup)acl.getSubject()).getName(); // added this cast due to some odd vodooo
                else
                    subject = acl.getSubject().getPrincipals().ElementAt(0).getName();

                try
                {
                    nACLEntry nentry;
                    if ( acl.getSubject() is fAclGroup )
                    {
                        nentry = createACLEntry( (fAclGroup)acl.getSubject(), bs );
                    }
                    else
                        nentry = createACLEntry(subject, bs);

                    result.Add(nentry.getSubject(),nentry);
                }
                catch (Exception es)
                {
                    if (es.Message != null)
                    {
                        if (es.Message.Equals("An entry with the same key already exists.") || es.Message.Equals("Duplicates not allowed"))
                            throw new nNodeException(Name + " : " + subject);
                        else
                        {
                            throw new nBaseAdminException("Unknown exception thrown create ACL Entry: " + Name + " : " + subject);
                        }
                    }
					else
					{
                        throw new nBaseAdminException("Null pointer thrown constructing the ACL Entry :" + subject);
					}

                }
            }
            return new nACL(result);
        }//end of method

        internal virtual nACLEntry convertToAdminAPI(fAclEntry acl)
        {
            // The privilege long is unpacked into 54 bits. Any bits above bit 53 are dropped.
            System.Collections.BitArray bs = convertLong(acl.getPriv());

            if (acl.getSubject().isGroup())
                return createACLEntry(new nSecurityGroup(acl.getSubject().getName()), bs);

            fPrincipal pn = acl.getSubject().getPrincipals().ElementAt(0);
            try
            {
                return createACLEntry(pn.getName(), bs);
            }
            catch (Exception es)
            {
                if (es.Message != null)
                {
                    throw new nBaseAdminException("Unknown exception thrown create ACL Entry: " + Name + " : " + pn.getName());
                }
                else
                {
                    throw new nBaseAdminException("Null pointer thrown constructing the ACL Entry :" + pn.getName());
                }
            }
        }//end of method

        internal virtual long convertBitMap(System.Collections.BitArray bs)
        {
            // Bit x of the BitArray becomes bit x of the long. For example, bits 0 and 3 set give
            // 9. Arrays longer than 64 bits wrap the mask and lose their high bits.
            long mask = 1;
            long result = 0;

            for (int x = 0; x < bs.Length; x++)
            {
                if (bs.Get(x))
                {
                    result = result | mask;
                }
                mask = mask << 1;
            }

            return result;
        }//end of method

        internal virtual System.Collections.BitArray convertLong(long priv)
        {
            // The array is a fixed 54 bits wide. For example, priv = 5 sets bits 0 and 2.
            System.Collections.BitArray result = new System.Collections.BitArray(54);
            long mask = 1;

            for (int x = 0; x < 54; x++)
            {
                if ((priv & mask) != 0)
                {
                    result.Set(x, true);
                }
                mask = mask << 1;
            }
            return result;
        }//end of method

        internal virtual int compare(Object item)
        {
            // An item that is neither a String nor an nNode is compared as "/". A null name from
            // getInternalName would throw at StartsWith.
            String internalStr = empty;
            String oitem = empty;

            internalStr = getInternalName();
            if ( item is String )
            {
                oitem = (String)item;
            }
            else if ( item is nNode )
                oitem = ((nNode)item).getInternalName();
            if (!internalStr.StartsWith(slash))
            {
                internalStr = slash + internalStr;

            }
            if (!oitem.StartsWith(slash))
            {
                oitem = slash + oitem;

            }
            // Uses culture-sensitive String.CompareTo, not an ordinal comparison.
            return internalStr.CompareTo(oitem);
        }//end of method

        internal virtual String getInternalName()
        {
            return myName;
        }//end of method

        internal virtual void hasUpdated()
        {
            // PulseAll must be called while holding the lock on waitObject, so it wakes every
            // thread waiting for this node to update.
            lock (waitObject)
            {
                try
                {
                    System.Threading.Monitor.PulseAll(waitObject);
                }
                catch (Exception)
                {
                }

            }

        }//end of method

        internal virtual void setHasChanged(bool changed)
        {
            // Passing false does not clear an earlier change flag. Only true has any effect.
            if (changed)
                setChanged();
        }//end of method
        internal bool hasUpdate = false;
	}//end of class
}//end of namespace
