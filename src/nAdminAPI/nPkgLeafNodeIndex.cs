/*
 * Orders and matches a leaf node by a numeric ID; comparisons against another index use its ID,
 * and any other object is neither less nor equal.
 */
using System;
namespace com.lanritro.nirvana.nAdminAPI
{
	
	
	sealed class nPkgLeafNodeIndex
	{
		internal readonly nLeafNode myNode;

		private readonly long uniqueId;

		public nPkgLeafNodeIndex(long id, nLeafNode node)
		{
			myNode = node;
			uniqueId = id;
		}

		/// <summary>
		/// True when this ID is below aLong, e.g. 4 against 7.
		/// </summary>
		public bool lessThan(long aLong)
		{
			return (uniqueId < aLong);
		}

		public bool Equals(long aLong)
		{
			return (uniqueId == aLong);
		}

		public bool lessThan(Object item)
		{
			if(item is nPkgLeafNodeIndex)
			{
				return lessThan(((nPkgLeafNodeIndex)item).uniqueId);
			}

            return false;
        }

        public override bool Equals(Object item)
		{
			if(item is nPkgLeafNodeIndex)
			{
				return Equals(((nPkgLeafNodeIndex)item).uniqueId);
			}

            return false;
        }
	}
}
