/*
 * Gives an admin view of a realm's data groups. The constructor registers only top-level groups,
 * and the aggregate getters either sum figures over the registered group nodes or ask the realm's
 * session and default group directly. Rates and totals come from the container's own node map, so
 * they reflect whatever the constructor and later changes put there. Stream and group counts go to
 * the realm instead.
 */
using System;
using com.lanritro.nirvana.client;
using System.Collections.Generic;

namespace com.lanritro.nirvana.nAdminAPI
{
    public class nDataGroupsContainer : nContainer
	{
		protected nRealmNode myRealm;
		/// <summary>
		/// Only groups that no other group contains are passed to parseName. A null array adds
		/// nothing. An exception from any group ends the loop, so later groups are skipped, and the
		/// exception is only printed.
		/// </summary>
		internal nDataGroupsContainer(nDataGroup[] groups, nRealmNode node)
            : base("Data Groups", node)
		{
			myRealm = node;

			try
			{				
				for (int i = 0; groups != null && i < groups.Length; i++)
				{
					if (groups[i].getGroupsContaining().Length == 0)
					{
						parseName(groups[i]);
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.StackTrace);
			}
		}
		public nDataGroupNode getDefaulDataGroup()
		{
			return myRealm.defaultGroup;
		}
		public int getStreamCount()
		{
			return myRealm.defaultGroup.getSize();
		}
		public int getGroupCount()
		{
			return myRealm.getSession().getKnownGroupCount();
		}
		/// <summary>
		/// Sums over nodes of type nDataGroupNode only. Other nodes are skipped, and an empty map
		/// gives 0.
		/// </summary>
		public float getConsumedRate()
		{
			float rate = 0;
			foreach (nNode n in myNodes.Values)
			{
				if (n is nDataGroupNode)
				{
					rate += ((nDataGroupNode) n).getConsumedRate();
				}
			}
			return rate;
		}
		public float getPublishRate()
		{
			float rate = 0;
			foreach (nNode n in myNodes.Values)
			{
				if (n is nDataGroupNode)
				{
					rate += ((nDataGroupNode) n).getPublishRate();
				}
			}
			return rate;
		}
		/// <summary>
		/// Follows the same pattern as the rates, summed in a long.
		/// </summary>
		public long getTotalPublished()
		{
			long Total = 0;
			foreach (nNode n in myNodes.Values)
			{
				if (n is nDataGroupNode)
				{
					Total += ((nDataGroupNode) n).getTotalPublished();
				}
			}
			return Total;
		}
		public long getTotalConsumed()
		{
			long Total = 0;
			foreach (nNode n in myNodes.Values)
			{
				if (n is nDataGroupNode)
				{
					Total += ((nDataGroupNode) n).getTotalConsumed();
				}
			}
			return Total;
		}
		public long getTotalStreamCount()
		{				
			return myRealm.getDefaultDataGroup().getTotalStreamCount();
		}
		/// <summary>
		/// Returns null rather than an empty sequence when any of the listed exceptions is raised.
		/// Other exceptions propagate.
		/// </summary>
		public System.Collections.Generic.IEnumerable<nDataStream> getAllStreams()
		{
			System.Collections.Generic.IEnumerable<nDataStream> streams = null;
			try
			{
				streams = myRealm.getSession().getDefaultDataGroup().getStreams();
			}
            catch (nDataGroupDeletedException e)
            {
                Console.WriteLine(e.StackTrace);
			}
			catch (nRequestTimedOutException e)
			{
                Console.WriteLine(e.StackTrace);
			}
			catch (nSessionPausedException e)
			{
                Console.WriteLine(e.StackTrace);
			}
			catch (nSessionNotConnectedException e)
			{
                Console.WriteLine(e.StackTrace);
			}
			catch (nSecurityException e)
			{
                Console.WriteLine(e.StackTrace);
			}
			catch (nUnexpectedResponseException e)
			{
                Console.WriteLine(e.StackTrace);
			}

			return streams;
		}

	}
}
