using System;
using System.Collections;
using System.Collections.Generic;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nbase;

namespace com.lanritro.nirvana.nAdminAPI{
	/// <summary>
	/// This class represents a data group within a realm channel from a channel tree view
	/// </summary>
	public class nDataGroupNode : nContainer{
			private long myLastEID;
			private long myTotalStreams;
			private long myCurrentStreams;
			private long myTotalConsumed;
			private long myTotalPublished;
			private long myFanoutLatency;
			private int  myConsumedRate;
			private int myPublishRate;
			private long myLastUpdate;
		    protected nDataGroup myGroup;
			internal List<nDataGroupListener> myListeners = new List<nDataGroupListener>();
			private long myLastNullUpdate;
		
			/// <summary>
			/// Adds as a child only those subgroups that list this group among their containers,
			/// matched by name, and the group's streams. Any failure is printed and leaves the node
			/// partly built.
			/// </summary>
			internal nDataGroupNode(nDataGroup group, nDataGroupsContainer node) : base(group.Name,node)
			{
				try
				{
					myGroup = group;
					IEnumerable groups = group.getGroups();
					foreach(nDataGroup subGroup in groups) 	
					{
						foreach(nDataGroup cGroup in subGroup.getGroupsContaining()) 
						{ 	
							if(cGroup.Name.Equals(group.Name))
							{	
								addNode(new nDataGroupNode(subGroup,this));
								break;	
							 }
						}
					}	
					// The streams already in the group; the listener adds those that join later.
					foreach(nDataStream stream in group.getStreams())
					{
						addNode(new nDataStreamNode(stream, this));
					}
				((nPkgDataGroupListener)this.getRealmNode().getDataGroupListener()).addDataGroup(this);
				}
				catch(Exception ex)
				{
					Console.WriteLine(ex.StackTrace);
				}
				
			}
			
			/// <summary>
			/// Nested nodes add every subgroup without the containment check, and the group's streams.
			/// </summary>
			internal nDataGroupNode(nDataGroup group, nDataGroupNode node) : base(group.Name, node)
			{
				try
				{
					myGroup = group;
					IEnumerable groups = group.getGroups();
					foreach(nDataGroup subGroup in groups) 	
					{	
						addNode(new nDataGroupNode(subGroup,this));
					}	
					foreach(nDataStream stream in group.getStreams())
					{
						addNode(new nDataStreamNode(stream, this));
					}
					((nPkgDataGroupListener)this.getRealmNode().getDataGroupListener()).addDataGroup(this);
				}
				catch(Exception ex)
				{
					Console.WriteLine(ex.StackTrace);
				}
				
			}
			
		    public void addListener(nDataGroupListener listener)
		    {   
				myListeners.Add(listener);
		    }

			public void removeListener(nDataGroupListener listener)
			{
				myListeners.Remove(listener);
			}
		    
		    /// <summary>
		    /// This method returns the nDataGroup instance associated with this node
		    /// </summary>
		    /// <returns> an nDataGroup instance </returns>
		    public nDataGroup getDataGroup()
		    {
		    	return myGroup;
		    }
		
			/// <summary>
			/// This method will return the last published event that was stored within this data group
			/// </summary>
			/// <returns> the EID of the last published event to be stored in  this data group </returns>
			public long getLastEID()
			{
				return myLastEID;
			}
			
			/// <summary>
			///  This method will return the combined total of data streams that have been created within this data group tree.
			///  
			/// </summary>
			/// <returns> the total number of data streams that have been created within this data group tree </returns>
			public long getTotalStreamCount()
			{
				long total = 0;
				// Sums recursively over the whole subtree, so the cost grows with the size of the
				// tree.
				foreach(nNode node in myNodes.Values)
				{
				  if(node is nDataGroupNode)
				  {
				  	total += ((nDataGroupNode)node).getTotalStreamCount();
				  }
				}
				return(total + _getTotalStreamCount());
			}
			
			/// <summary>
			///  This method will return the total of data streams that have been created within this data group.
			///  
			/// </summary>
			/// <returns> the total number of data streams that have been created within this data group </returns>
			protected long _getTotalStreamCount()
			{
				return myTotalStreams;
			}
			
			/// <summary>
			/// This method will return the current number of data streams within this data group tree
			/// </summary>
			/// <returns> the current combined number of event streams within this data group tree </returns>
			public long getStreamCount()
			{
				long total = 0;
				foreach(nNode node in myNodes.Values)
				{
				  if(node is nDataGroupNode)
				  {
				  	total += ((nDataGroupNode)node).getStreamCount();
				  }
				}
				return(total +  _getStreamCount());
			}

			
			/// <summary>
			/// This method will return the current number of data streams within this data group
			/// </summary>
			/// <returns> the current number of event streams within this data group </returns>
			protected long _getStreamCount()
			{
				return myCurrentStreams;
			}
			
			/// <summary>
			///  This method will return the combined total of all the events consumed within this data group tree.
			/// This count will only apply to data streams that are created within this specific data group
			/// 
			/// </summary>
			/// <returns> the combined total number of events consumed within this data group tree </returns>
			public long getTotalConsumed()
			{
				long total = 0;
				foreach(nNode node in myNodes.Values)
				{
				  if(node is nDataGroupNode)
				  {
				  	total += ((nDataGroupNode)node).getTotalConsumed();
				  }
				}
				return(total +  _getTotalConsumed());
			}
			
			
			
			/// <summary>
			///  This method will return the total of all the events consumed within this data group.
			/// This count will only apply to data streams that are created within this specific data group
			/// 
			/// </summary>
			/// <returns> the total number of events consumed within this data group </returns>
			protected long _getTotalConsumed()
			{
				return myTotalConsumed;
			}
			
			/// <summary>
			///  This method will return the combined total of all the events published within this data group tree.
			/// This count will only apply to data streams that are created within this specific data group
			/// 
			/// </summary>
			/// <returns> the combined total number of events published within this data group tree </returns>
			public long getTotalPublished()
			{
				long total = 0;
				foreach(nNode node in myNodes.Values)
				{
				  if(node is nDataGroupNode)
				  {
				  	total += ((nDataGroupNode)node).getTotalPublished();
				  }
				}
				return(total +  _getTotalPublished());
			}
			
			
			
			/// <summary>
			///  This method will return the total of all the events published within this data group.
			/// This count will only apply to data streams that are created within this specific data group
			/// 
			/// </summary>
			/// <returns> the total number of events published within this data group </returns>
			protected long _getTotalPublished()
			{
				return myTotalPublished;
			}
			
			/// <summary>
			///  This method will return the rate at which events have been published within this data group
			/// 
			/// </summary>
			/// <returns> the rate at which events are being published within this data group </returns>
			protected float _getPublishRate()
			{
				// A stale sample, older than updateInterval + 2000 ms, resets the rate to 0. The
				// count is then scaled to events per second, for example 50 events over a 5000 ms
				// interval gives 50*1000/5000 = 10.
				if(this.myLastUpdate + this.getRealmNode().updateInterval + 2000 < nConstants.currentTimeMillis())
				{
					myPublishRate = 0;
				}		
				float rate = this.myPublishRate * 1000;
				rate = rate / this.getRealmNode().updateInterval;
				return (rate);
			}
			
			/// <summary>
			///  This method will return the rate at which events have been published within this data group tree
			/// 
			/// </summary>
			/// <returns> the rate at which events are being published within this data group tree </returns>
			public float getPublishRate()
			{
				float total = 0;
				foreach(nNode node in myNodes.Values)
				{
				  if(node is nDataGroupNode)
				  {
				  	total += ((nDataGroupNode)node).getPublishRate();
				  }
				}
				return(total +  _getPublishRate());
				
			}
			
			
			
			/// <summary>
			///  This method will return the fan out time within this data group
			/// 
			/// </summary>
			/// <returns> the fan out time in milliseconds within this data group </returns>
			public float getFanoutTime()
			{
				// Fanout latency is stored in tenths of a millisecond, so a stored 25 gives 2.5
				// ms.
				return myFanoutLatency / 10f;
			}
			
			/// <summary>
			///  This method will return the rate at which events are being consumed within this
			/// data group tree
			/// </summary>
			/// <returns> the rate at which events are being consumed within this data group tree </returns>
			public float getConsumedRate()
			{
				float total = 0;
				foreach(nNode node in myNodes.Values)
				{
				  if(node is nDataGroupNode)
				  {
				  	total += ((nDataGroupNode)node).getConsumedRate();
				  }
				}
				return(total +  _getConsumedRate());
			}
		
			/// <summary>
			///  This method will return the rate at which events are being consumed within this data group
			/// 
			/// </summary>
			/// <returns> the rate at which events are being consumed within this data group </returns>
			protected float _getConsumedRate()
			{
				// The consumed rate goes stale after updateInterval + 1000 ms, which is a shorter
				// grace period than the 2000 ms used for the publish rate.
				if(this.myLastUpdate + this.getRealmNode().updateInterval + 1000 < nConstants.currentTimeMillis())
				{
					myConsumedRate = 0;
				}
				float rate = myConsumedRate * 1000;
				rate = rate / this.getRealmNode().updateInterval;
				return (rate);
			}
			
			
			internal void statusUpdate(nDataGroupStatus status)
			{
				if(status != null)
				{
					this.myLastUpdate = nConstants.currentTimeMillis();
					this.myLastEID = status.getLastEID();
					this.myFanoutLatency = status.getFanoutLatency();
					// No rate is computed on the first sample, while the previous total is still
					// 0. Negative deltas, as when counters reset, are clamped to 0.
					if (this.myTotalPublished != 0)
					{
						this.myPublishRate = (int)(status.getTotalPublished() - this.myTotalPublished);
						if (this.myPublishRate < 0) this.myPublishRate = 0;
					}
					
					if (this.myTotalConsumed != 0)
					{
						this.myConsumedRate = (int) (status.getTotalConsumed() - this.myTotalConsumed);
						if (this.myConsumedRate < 0) this.myConsumedRate = 0;
					}
					try
					{
						myTotalPublished = status.getTotalPublished();
						myTotalConsumed = status.getTotalConsumed();
						myTotalStreams = status.getTotalNoOfConnections();
						myCurrentStreams = myGroup.size();
						setChanged();
						notifyObservers();
					}
					catch (Exception e)
					{
						foundation.fbase.fLogger.log.report(3, e);
					}
					myLastNullUpdate = nConstants.currentTimeMillis();
				}
				else
				{
					// Null status updates notify observers at most once a second. The timestamp
					// moves forward on every null update, so steady null updates inside that
					// second delay the next notification.
					if(nConstants.currentTimeMillis() - myLastNullUpdate > 1000	)
					{
						setChanged();
						try
						{
							notifyObservers();
						}
						catch (Exception e)
						{
							foundation.fbase.fLogger.log.report(3, e);
						}
					}
					myLastNullUpdate = nConstants.currentTimeMillis();
				}

			}

		    internal virtual int compare(Object item)
		    {
			    // Ordered by internal name. Other item types compare against an empty string.
			    String first = "";
			    String tempString = "";

		        first = this.getInternalName();
				if (item is String)
				{
					tempString = (String)item;
				}
				else if (item is nNode)
				{
					tempString = ((nNode)item).getInternalName();
				}
				return first.CompareTo(tempString);
		    }
	}

}
