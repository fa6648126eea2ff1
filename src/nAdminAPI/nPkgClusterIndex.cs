/*
 * Compares a cluster node by its Name against another nPkgClusterIndex or a plain string; numeric
 * keys never order before or match a cluster index.
 */
using System;

namespace com.lanritro.nirvana.nAdminAPI
{
	
	
	sealed class nPkgClusterIndex
	{
		internal readonly nClusterNode myNode;

		public nPkgClusterIndex(nClusterNode node)
		{
			myNode = node;
		}

		public bool lessThan(long aLong)
		{
			return false;
		}

		public bool Equals(long aLong)
		{
			return false;
		}

		private int compare(String name)
		{
			return myNode.Name.CompareTo(name);
		}

		/// <summary>
		/// True when this node's name sorts before the other name by String.CompareTo; an object of
		/// any other type gives false.
		/// </summary>
		public bool lessThan(Object item)
		{
			if(item is nPkgClusterIndex)
			{
				return compare(((nPkgClusterIndex)item).myNode.Name) < 0;
			}

			if(item is string)
				return compare((String)item) < 0;
            
            return false;
        }

        public override bool Equals(Object item)
		{
			if(item is nPkgClusterIndex)
			{
				return compare(((nPkgClusterIndex)item).myNode.Name) == 0;
			}

			if(item is string)
				return compare((String)item) == 0;

            return false;
        }
	}
}
