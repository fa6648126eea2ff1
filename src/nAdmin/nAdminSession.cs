using System;
using System.Net;
using System.Runtime.CompilerServices;
using com.lanritro.foundation.fbase;
using com.lanritro.foundation.io;
using com.lanritro.foundation.security;
using com.lanritro.foundation.drivers.configuration;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdmin;
using com.lanritro.nirvana.nAdmin.events;
using com.lanritro.nirvana.nbase;
using com.lanritro.nirvana.nbase.events;
using com.lanritro.nirvana.nAdminAPI;
using com.lanritro.foundation;
using com.lanritro.foundation.collections;
using System.Collections.Generic;
using nChannelAttributes = com.lanritro.nirvana.nbase.nChannelAttributes;
using nAuditEvent = com.lanritro.nirvana.nAdmin.events.nAuditEvent;


namespace com.lanritro.nirvana.nAdmin
{

	/// <summary>
	/// Class describing the Adminstration session.
	/// </summary>
	public class nAdminSession : nSession
	{
        private System.Collections.ArrayList myConfigListeners = new System.Collections.ArrayList();

		private nConnectionListener myListener;
		private nAdminEventListener myAdminListener;
		private nAdminQueue adminQ;
		private System.Collections.ArrayList myJoinInfo;
		private fAuditListener myAuditListener;
		private fLoggerListener myLogListener;
		private fLoggerListener myAccessListener;
		private fLoggerListener myErrorListener;
		private fLoggerListener myPluginListener;


		/// <summary>
		/// Get the realm you are connected to.
		/// </summary>
		public string getMasterRealm()
		{
			return currentMaster;
		}

        private bool hasRequestedConfiguration;

		/// <summary>
		/// Force the setting of getMasterRealm
		/// </summary>
		public void setGetMasterRealm(bool getMaster)
		{
			_getMasterRealm = getMaster;
		}

		/// <summary>
		///  Return a handle to the Durable status channel.
		/// </summary>
		/// <returns>A handle to the durable status channel.</returns>
		/// <seealso cref="#getDurableState">
		/// </seealso>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual nStatusChannel findStatusChannel()
		{
			nChannelAttributes nca = new nChannelAttributes();
			nca.setName("/RealmSpecific/NirvanaStatusChannel");
			nChannelImpl cl = null;

			try
			{
				// The cache is checked first, so repeated calls reuse one channel impl and do not
				// ask the server again. A failed cache lookup is logged and falls through to the
				// server request.
				cl = base.getChannelFromCache(nca);
				if (cl != null)
				{
					return new nStatusChannel(cl);
				}
			}
			catch (System.Exception ex)
			{
				fLogger.log.report(3, "AdminSession error :" + ex.ToString());
			}


			// On a cache miss the server returns the full channel attributes. These replace the
			// name-only attributes before the impl is built.
			nEvent response = writeEvent(new nUserFind(nca));
			if (response is nUserFind)
			{
				nUserFind found = (nUserFind) response;
				nca = found.getChannelAttributes();

				cl = base.createChannelImpl(nca, this);
				nClientChannelList l = new nClientChannelList(cl);
				l.setAttributes(nca);
				// If the channel cannot be added to the cache list, the error is logged and the
				// channel is still returned. The next call will then ask the server again.
				try
				{
					base.addToChannelList(l);
				}
				catch (System.Exception ex)
				{
					fLogger.log.report(3, "AdminSession error :" + ex.ToString());
				}
				return new nStatusChannel(cl);
			}

			// Any reply other than nUserFind, including a security refusal, ends here.
			throw new nBaseClientException(
			"Unknown response returned from server for request");
		}

		/// <summary>
		/// Send a request to the JVM to dump information to standard out 
		/// </summary>
		/// <param name="command">The request code to send</param> 
		/// <returns>A information message from the JVM</returns>
		public virtual string diagnosticRequest(int command)
		{
			nDiagEvent nde = new nDiagEvent(command);
			nEvent response = writeEvent(nde);
			if (response is nDiagEvent)
			{
				return ((nDiagEvent) response).getMessages();
			}
			if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			// Any unexpected reply is returned as text, not thrown. Callers cannot tell it apart
			// from a real diagnostic message without comparing the string.
			return "Unknown response from server";
		}

		/// <summary>
		/// Get a handle to the Transactions channel.
		/// </summary>
		/// <returns>A handle to the transactions channel.</returns>
		/// <seealso cref="#getDurableState">
		/// </seealso>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual nTXChannel findTXChannel()
		{
			nChannelAttributes nca = new nChannelAttributes();
			nca.setName("/RealmSpecific/NirvanaTxChannel");
			nChannelImpl cl = null;
			try
			{
				// The same cache-then-server lookup as findStatusChannel is used, and the result
				// is wrapped as an nTXChannel.
				cl = base.getChannelFromCache(nca);
				if (cl != null)
				{
					return new nTXChannel(cl);
				}
			}
			catch (System.Exception ex)
			{
				fLogger.log.report(3, "AdminSession error :" + ex.ToString());
			}
			nEvent response = writeEvent(new nUserFind(nca));
			if (response is nUserFind)
			{
				nUserFind found = (nUserFind) response;
				nca = found.getChannelAttributes();
				cl = base.createChannelImpl(nca, this);
				nClientChannelList l = new nClientChannelList(cl);
				l.setAttributes(nca);
				try
				{
					base.addToChannelList(l);
				}
				catch (System.Exception ex)
				{
					fLogger.log.report(3, "AdminSession error :" + ex.ToString());
				}
				return new nTXChannel(cl);
			}

			throw new nBaseClientException(
			"Unknown response returned from server for request");
		}

		/// <summary>
		/// Set the Durable Timers
		/// </summary>
		/// <param name="eventWait">The length of time to wait for an event to be published before returning null.</param>
		/// <param name="discWait">The length of time to wait before reporting a server disconnect</param>
		/// <param name="txPubWait">The length of time to wait for a transaction publish to complete</param>
		/// <param name="low">The low capacity ie when will we allow a publish to occur</param>
		/// <param name="high">The highwater capacity ie when will we block a publisher</param>
		/// <param name="block">The length of time a publish can block for</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void setClientTimeouts(long eventWait,
										 long discWait,
										 long txPubWait,
										 long kaWait,
										 int low,
										 int high,
										 int block,
										 int access,
										 int push)
		{
			// The reply is not checked, so a refused or failed update gives no error to the
			// caller.
			nEvent response = writeEvent(new nTimeOutUpdate(eventWait,
														  discWait,
														  txPubWait,
														  kaWait,
														  low,
														  high,
														  block,
														  access,
														  push));
			return;
		}

		/// <summary>
		/// Set the ACL enties for the specified channel.
		/// <b>Applying an entry with check rights set to NONE will remove the specified subject</b>
		/// </summary>
		/// <param name="nc">The channel to set the ACL.</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void setChannelACL(nSecureChannel ncl)
		{
			// Code 50 targets a channel by its unique id. Code 51 targets the realm and 62 an
			// interface by name.
			nSecurityEvent nse = new nSecurityEvent(com.lanritro.nirvana.nAdmin.events.nId.CHANNEL_SET_ACL_ID,
												  ncl.getAttributes().getUniqueId(),
												  ncl.getACL());
			nEvent response = writeEvent(nse);

			// An echo of the same event type means success. nSecurity and nExceptionEvent are
			// turned into client exceptions. Any other reply returns without error in this method.
			if (response is nSecurityEvent)
				return;
			if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}
		}

		/// <summary>
		/// Set the ACL enties for the specified channel.
		/// <b>Applying an entry with check rights set to NONE will remove the specified subject</b>
		/// </summary>
		/// <param name="nc">The channel to set the ACL.</param>
		/// <param name="acl"></param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public void setChannelACL(com.lanritro.nirvana.client.nChannelAttributes nca, fAclList acl)
		{
			nSecurityEvent nse = new nSecurityEvent(com.lanritro.nirvana.nAdmin.events.nId.CHANNEL_SET_ACL_ID, nca.getUniqueId(), acl);
			nEvent response = writeEvent(nse);

			if (response is nSecurityEvent)
				return;
			if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}
		}

		/// <summary>
		/// Set the ACL enties for the specified adapter/interface.
		/// <b>Applying an entry with check rights set to NONE will remove the specified subject</b>
		/// </summary>
		/// <param name="name">The name of the adapter</param>
		/// <param name="acl">The ACL to apply.</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void setInterfaceACL(fDriverConfig dc)
		{
			nSecurityEvent nse = new nSecurityEvent(com.lanritro.nirvana.nAdmin.events.nId.INTERFACE_VIAS_SET_ACL_ID,
												  dc.Name,
												  dc.getACL());
			nEvent response = writeEvent(nse);
			if (response is nSecurityEvent)
				return;
			if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}
		}

		/// <summary>
		/// Set the ACL enties for the specified adapter/interface.
		/// <b>Applying an entry with check rights set to NONE will remove the specified subject</b>
		/// </summary>
		/// <param name="name">The name of the adapter</param>
		/// <param name="acl">The ACL to apply.</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public void setInterfaceACL(string name, fAclList acl)
		{
			nSecurityEvent nse = new nSecurityEvent(com.lanritro.nirvana.nAdmin.events.nId.INTERFACE_VIAS_SET_ACL_ID, name, acl);
			nEvent response = writeEvent(nse);
			if (response is nSecurityEvent)
				return;
			if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}
		}

		/// <summary>
		/// Get the list of groups the session is admin of.
		/// </summary>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual List<fAclGroup> getSecurityGroups()
		{
			// Group request codes are 1 for add, 2 for remove group, 3 for list, 4 for add member
			// and 5 for remove member.
			nGroupEvent ngrp = new nGroupEvent(nGroupEvent.GET_GROUPS);
			nEvent response = writeEvent(ngrp);
			if (response is nGroupEvent)
			{
				return ((nGroupEvent) response).getGroups();
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		/// <summary>
		/// Add a group to the list of groups the session is admin of.
		/// </summary>
		/// <param name="group">The  group to add</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void addSecurityGroup(fAclGroup grp)
		{
			nGroupEvent ngrp = new nGroupEvent(nGroupEvent.ADD_GROUP);
			ngrp.addGroup(grp);
			nEvent response = writeEvent(ngrp);
			if (response is nGroupEvent)
			{
				return;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}
			throw new nBaseClientException("Unhandled response");
		}

		/// <summary>
		/// Add a group to the list of groups the session is admin of.
		/// </summary>
		/// <param name="group">The  group to add</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void addSecurityGroups(List<fAclGroup> grps)
		{
			nGroupEvent ngrp = new nGroupEvent(nGroupEvent.ADD_GROUP);
			ngrp.setGroups(grps);
			nEvent response = writeEvent(ngrp);
			if (response is nGroupEvent)
			{
				return;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}
			throw new nBaseClientException("Unhandled response");
		}

		/// <summary>
		/// Remove a group from the list of groups the session is admin of.
		/// </summary>
		/// <param name="group">The group name to remove</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void removeSecurityGroup(string group)
		{
			nGroupEvent ngrp = new nGroupEvent(nGroupEvent.REMOVE_GROUP);
			// A single name is wrapped in a one-element array because the event only takes arrays.
			ngrp.setGroupNames(new string[] { group });
			nEvent response = writeEvent(ngrp);
			if (response is nGroupEvent)
			{
				return;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		/// <summary>
		/// Remove a member from an ACL group. Use {@link nGroupEvent#setGroupNames(String[])}, {@link nGroupEvent#setMemberNames(String[])}
		/// to set the parameters required.
		/// </summary>
		/// <param name="group">The group name to remove the member from</param>
		/// <param name="member">The member name to remove</param> 
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void removeAclGroupMember(nGroupEvent grpEvt)
		{
			// The caller builds the event, so its code decides what the server does. This method
			// only reads the reply.
			nEvent response = writeEvent(grpEvt);
			if (response is nGroupEvent)
			{
				return;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		/// <summary>
		/// Remove a member from an ACL group.
		/// </summary>
		/// <param name="group">The group name to remove the member from</param>
		/// <param name="member">The member name to remove</param> 
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso> 
		public virtual void removeAclGroupMember(string group, string member)
		{
			nGroupEvent ngrp = new nGroupEvent(nGroupEvent.REMOVE_GROUP_MEMBER);
			ngrp.setGroupNames(new string[] { group });
			ngrp.setMemberNames(new string[] { member });
			nEvent response = writeEvent(ngrp);
			if (response is nGroupEvent)
			{
				return;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		/// <summary>
		/// Remove a member from an ACL group.
		/// </summary>
		/// <param name="group">The group name to remove the member from</param>
		/// <param name="member">The member name to remove</param> 
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso> 
		public virtual void removeAclGroupMembers(string group, string[] members)
		{
			nGroupEvent ngrp = new nGroupEvent(nGroupEvent.REMOVE_GROUP_MEMBER);
			ngrp.setGroupNames(new string[] { group });
			ngrp.setMemberNames(members);
			nEvent response = writeEvent(ngrp);
			if (response is nGroupEvent)
			{
				return;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		/// <summary>
		/// Remove a member from an ACL group.
		/// </summary>
		/// <param name="groups">The group name to remove the member from</param>
		/// <param name="members">The member name to remove</param> 
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso> 
		public virtual void removeAclGroupMembers(string[] groups, string[] members)
		{
			nGroupEvent ngrp = new nGroupEvent(nGroupEvent.REMOVE_GROUP_MEMBER);
			ngrp.setGroupNames(groups);
			ngrp.setMemberNames(members);
			nEvent response = writeEvent(ngrp);
			if (response is nGroupEvent)
			{
				return;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		/// <summary>
		/// Add a member to an ACL group.
		/// </summary>
		/// <param name="grpEvt">The group event describing the groups and members to add</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso> 
		public virtual void AddAclGroupMember(nGroupEvent grpEvt)
		{
			// As with removeAclGroupMember, the operation depends on the code already set in the
			// caller's event.
			nEvent response = writeEvent(grpEvt);
			if (response is nGroupEvent)
			{
				return;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		/// <summary>
		/// Add a member to an ACL group.
		/// </summary>
		/// <param name="group">The group name to remove the member from</param>
		/// <param name="member">The member name to add</param> 
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso> 
		[Obsolete]
		public virtual void AddAclGroupMember(string group, fSubject member)
		{
			// Code 4 adds the one subject given, as a one-element member list.
			nGroupEvent ngrp = new nGroupEvent(nGroupEvent.ADD_GROUP_MEMBER);
			ngrp.setGroupNames(new string[] { group });
			List<fSubject> l = new List<fSubject>();
			l.Add(member);
			ngrp.setMembers(l);
			nEvent response = writeEvent(ngrp);
			if (response is nGroupEvent)
			{
				return;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		/// <summary>
		/// Get a collection of Custom Plugin Settings.<br>
		/// These settings are loaded when the node boots and are supplied to
		/// supplied to com.lanritro.nirvana.plugins.abstractPlugin.
		/// </summary>
		/// @seealso com.lanritro.nirvana.plugins.abstractPlugin
		/// @since Nirvana 4.3
		/// <returns>
		/// A ArrayList containing strings
		/// </returns>
		public virtual System.Collections.ArrayList getPluginConfiguration()
		{
			nEvent pr = new nPluginRequest();
			nEvent response = writeEvent(pr);
			if (response is nPluginRequest)
			{
				nPluginRequest returnedPr = (nPluginRequest) response;
				return returnedPr.getConfiguration();
			}
			else if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}
			throw new nBaseClientException("Unknown response" + response.GetType().ToString());
		}

		/// <summary>
		/// Set all members of a default container to pass the ACL passed
		/// </summary>
		/// <param name="entry">The Entry to apply or remove</param>
		/// <param name="container">The Entity to set a base ACL permission against, "/" will be applied to everything, "/Prices" will apply only to everything in Prices directory</param>
		/// <param name="remove">True if we are removing the Entry</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void setContainerACL(fAclEntry entry, string container, bool remove)
		{
		    // By default the entry applies to channels, queues and services alike.
		    setContainerACL(entry, container, remove, true, true, true);
		}

		/// <summary>
		/// Set all members of a default container to pass the ACL passed
		/// </summary>
		/// <param name="entry">The Entry to apply or remove</param>
		/// <param name="container">The Entity to set a base ACL permission against, "/" will be applied to everything, "/Prices" will apply only to everything in Prices directory</param>
		/// <param name="remove">True if we are removing the Entry</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void setContainerACL(fAclEntry entry, string container, bool remove, bool onChannels, bool onQueues, bool onServices)
		{
			// Code 63 applies the entry to every object under the container path. The three flags
			// choose which kinds of object are included.
			nSecurityEvent nse = new nSecurityEvent(com.lanritro.nirvana.nAdmin.events.nId.CONTAINER_SET_ACL_ID, container, entry);
			nse.setRemove(remove);
		    nse.setChannels(onChannels);
		    nse.setQueues(onQueues);
		    nse.setServices(onServices);
			nEvent response = writeEvent(nse);
			if (response is nSecurityEvent)
				return;
			if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}

			throw new nBaseClientException("Unknown response" + response.GetType().ToString());
		}

		/// <summary>
		/// Set all members of a default container to pass the ACL passed
		/// </summary>
		/// <param name="acl">The Entry to apply or remove</param>
		/// <param name="container">The Entity to set a base ACL permission against, "/" will be applied to everything, "/Prices" will apply only to everything in Prices directory</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void setContainerACL(fAclList acl, string container)
		{
			setContainerACL(acl, container, true, true, true);
		}

		/// <summary>
		/// Set all members of a default container to pass the ACL passed
		/// </summary>
		/// <param name="acl">The Entry to apply or remove</param>
		/// <param name="container">The Entity to set a base ACL permission against, "/" will be applied to everything, "/Prices" will apply only to everything in Prices directory</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void setContainerACL(fAclList acl, string container, bool onChannels, bool onQueues, bool onServices)
		{
			// This overload always sends the ACL with the fourth constructor argument set to true.
			// There is no remove flag here.
			nSecurityEvent nse = new nSecurityEvent(com.lanritro.nirvana.nAdmin.events.nId.CONTAINER_SET_ACL_ID, container, acl, true);
		    nse.setChannels(onChannels);
		    nse.setQueues(onQueues);
		    nse.setServices(onServices);
			nEvent response = writeEvent(nse);
			if (response is nSecurityEvent)
				return;
			if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}

			throw new nBaseClientException("Unknown response" + response.GetType().ToString());
		}

		/// <summary>
		/// Add an ACL to a Specific Object
		/// </summary>
		/// <param name="entry">Entry to Add</param>
		/// <param name="nodes">Names of nodes</param>
		/// <seealso cref="#setGetMasterRealm"/>
		public void addACLs(fAclEntry[] entry, string[] nodes)
		{
			// By default the entries apply to both channels and queues under the named nodes.
			addACLs(entry, nodes, true, true);
		}

		/// <summary>
		/// Add an ACL to a Specific Object
		/// </summary>
		/// <param name="entry">Entry to Add</param>
		/// <param name="nodes">Names of nodes</param>
		/// <param name="channels"></param>
		/// <param name="queues"></param>
		/// <seealso cref="#setGetMasterRealm"/>
		public void addACLs(fAclEntry[] entry, string[] nodes, bool channels, bool queues)
		{
			// Request codes are 0 for add, 1 for modify and 2 for delete. The last argument is
			// true only for realm-level requests, which pass null nodes and both object flags
			// false.
			nACLEntryRequests req = new nACLEntryRequests(nACLEntryRequests.sAdd, entry, nodes, channels, queues, false);
			nEvent response = writeEvent(req);
			if (response is nACLEntryRequests)
				return;
			if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}

			throw new nBaseClientException("Unknown response" + response.GetType().ToString());
		}

		/// <summary>
		/// Delete specified ACLEntrys from a Specific Object
		/// </summary>
		/// <param name="entry">Entry to Delete</param>
		/// <param name="nodes">Names of nodes</param>
		/// <seealso cref="#setGetMasterRealm"/>
		public void delACLs(fAclEntry[] entry, string[] nodes)
		{
			delACLs(entry, nodes, true, true);
		}

		/// <summary>
		/// Delete specified ACLEntrys from a Specific Object
		/// </summary>
		/// <param name="entry">Entry to Delete</param>
		/// <param name="nodes">Names of nodes</param> 
		/// <param name="channels"></param>
		/// <param name="queues"></param>
		/// <seealso cref="#setGetMasterRealm"/>
		public void delACLs(fAclEntry[] entry, string[] nodes, bool channels, bool queues)
		{
			nACLEntryRequests req = new nACLEntryRequests(nACLEntryRequests.sDel, entry, nodes, channels, queues, false);
			nEvent response = writeEvent(req);
			if (response is nACLEntryRequests)
				return;
			else if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			else if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}

			throw new nBaseClientException("Unknown response" + response.GetType().ToString());
		}

		/// <summary>
		/// Adds ACLEntrys to Realm
		/// </summary>
		/// <param name="entries">Entries to Add</param>
		/// <seealso cref="#setGetMasterRealm"/>
		public void addRealmACL(fAclEntry[] entries)
		{
			// Realm entries carry no node names, and the channel and queue flags are off.
			nACLEntryRequests req = new nACLEntryRequests(nACLEntryRequests.sAdd, entries, null, false, false, true);
			nEvent response = writeEvent(req);
			if (response is nACLEntryRequests)
				return;
			if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}

			throw new nBaseClientException("Unknown response" + response.GetType().ToString());
		}

		/// <summary>
		/// Deletes ACLEntrys from Realm
		/// </summary>
		/// <param name="entries">Entries to delete, requires subject or subject type</param>
		/// <seealso cref="#setGetMasterRealm"/>
		public void delRealmACL(fAclEntry[] entries)
		{
			nACLEntryRequests req = new nACLEntryRequests(nACLEntryRequests.sDel, entries, null, false, false, true);
			nEvent response = writeEvent(req);
			if (response is nACLEntryRequests)
				return;
			else if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			else if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}

			throw new nBaseClientException("Unknown response" + response.GetType().ToString());
		}

		/// <summary>
		/// Modifies permissions on the Realm
		/// </summary>
		/// <param name="entries">Entries to modify</param>
		/// <seealso cref="#setGetMasterRealm"/>
		public void modRealmACL(fAclEntry[] entries)
		{
			nACLEntryRequests req = new nACLEntryRequests(nACLEntryRequests.sMod, entries, null, false, false, true);
			nEvent response = writeEvent(req);
			if (response is nACLEntryRequests)
				return;
			if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}

			throw new nBaseClientException("Unknown response" + response.GetType().ToString());
		}

		/// <summary>
		/// Set a single entry of an ACL. Use the check rights NONE to remove the specified subject
		/// </summary>
		/// <param name="entry">The entry to set</param>
		/// <param name="chan">The channel to set the entry against</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void setACLEntry(fAclEntry entry, nSecureChannel chan, bool remove)
		{
			nSecurityEvent nse = new nSecurityEvent(com.lanritro.nirvana.nAdmin.events.nId.CHANNEL_SET_ACL_ID,
												  chan.getAttributes().getUniqueId(),
												  entry);
			nse.setRemove(remove);

			nEvent response = writeEvent(nse);
			if (response is nSecurityEvent)
				return;
			if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}


			throw new nBaseClientException("Unknown response" + response.GetType().ToString());
		}

		/// <summary>
		/// Set a single entry of an ACL. Use the check rights NONE to remove the specified subject
		/// </summary>
		/// <param name="entry">The entry to set</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void setRealmACL(fAclEntry entry, bool remove)
		{
			nSecurityEvent nse = new nSecurityEvent(com.lanritro.nirvana.nAdmin.events.nId.REALM_SET_ACL_ID,
												  null,
												  entry);
			// With remove set, the entry's subject is taken off the realm ACL and not updated.
			nse.setRemove(remove);

			nEvent response = writeEvent(nse);
			if (response is nSecurityEvent)
				return;
			if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}

			throw new nBaseClientException("Unknown response" + response.GetType().ToString());
		}

		/// <summary>
		/// Set the ACL for the realm 
		/// </summary>
		/// <param name="nr">The realm whose ACL is applied to the realm</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void setRealmACL(nSecureRealm nr)
		{
			nSecurityEvent nse = new nSecurityEvent(com.lanritro.nirvana.nAdmin.events.nId.REALM_SET_ACL_ID,
												  null,
												  nr.getACL());
			nEvent response = writeEvent(nse);
			if (response is nSecurityEvent)
				return;
			if (response is nSecurity)
			{
				nSecurity sec = (nSecurity) response;
				throw new nSecurityException(sec.getMessage());
			}
			if (response is nExceptionEvent)
			{
				nExceptionEvent exe = (nExceptionEvent)response;
				nBaseClientException e = nExceptionFactory.getException(exe.getExceptionId(), exe.getMessage());
				throw e;
			}

			throw new nBaseClientException("Unknown response" + response.GetType().ToString());
		}

		/// <summary>
		/// Stops an Adapter.
		/// </summary>
		/// <param name="name">The name of the adapter to stop.</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void stopInterface(string name)
		{
			// Code 0 stops and code 1 starts the adapter. The reply is ignored, so failures are
			// not reported.
			nControlAdapters evt = new nControlAdapters(name, nControlAdapters.STOP);
			writeEvent(evt);
		}

		/// <summary>
		/// Starts an Adapter.
		/// </summary>
		/// <param name="name">The name of the adapter to start.</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void startInterface(string name)
		{
			nControlAdapters evt = new nControlAdapters(name, nControlAdapters.START);
			writeEvent(evt);
		}

		/// <summary>
		/// Get a list of the available Adapters.
		/// </summary>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual System.Collections.ArrayList getInterfaces()
		{
			nGetAdapters evt = new nGetAdapters();
			nEvent response = writeEvent(evt);
			if (response is nGetAdapters)
				return ((nGetAdapters) response).getAdapters();

			throw new nBaseClientException("Unknown response");
		}

		/// <summary>
		/// Add a new Interface to the Realm
		/// </summary>
		/// <param name="cfg">The new adapter configuration</param>
		/// <exception cref="nUnexpectedResponseException"></exception>
		public virtual void addInterface(fDriverConfig cfg)
		{
			// On success the name chosen by the server is copied back into the caller's config,
			// which changes the argument passed in.
			nManageAdapters evt = new nManageAdapters(cfg, nManageAdapters.ADD, 0);
			nEvent response = writeEvent(evt);
			if (response is nManageAdapters)
			{
				cfg.Name = ((nManageAdapters) response).getConfig().Name;
				return;
			}

			throw new nUnexpectedResponseException("Unknown response");
		}

		/// <summary>
		/// Change the Interface on the Realm
		/// </summary>
		/// <param name="cfg">The new adapter configuration</param>
		/// <exception cref="nUnexpectedResponseException"></exception>
		public virtual void modInterface(fDriverConfig cfg)
		{
			nManageAdapters evt = new nManageAdapters(cfg, nManageAdapters.MOD, 0);
			nEvent response = writeEvent(evt);
			if (response is nManageAdapters)
				return;

			throw new nUnexpectedResponseException("Unknown response");
		}

		/// <summary>
		/// Removes an Interface to the Realm
		/// </summary>
		/// <param name="cfg">The adapter configuration</param>
		/// <exception cref="nUnexpectedResponseException"></exception>
		public virtual void delInterface(fDriverConfig cfg)
		{
			nManageAdapters evt = new nManageAdapters(cfg, nManageAdapters.DEL, 0);
			nEvent response = writeEvent(evt);
			if (response is nManageAdapters)
				return;
			throw new nUnexpectedResponseException("Unknown response");
		}

		/// <summary>
		/// Disconnect a client from the realm.
		/// </summary>
		/// <param name="clientId">The clientId to disconnect</param>
		/// <param name="sendServerRedirect">Send them a redirect to the server (employing LoadBalancing) when reconnecting.</param>
		/// <param name="sendReset">Send a Reset to the client.</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void disconnectConnection(string clientId, bool sendServerRedirect, bool sendReset)
		{
			// The reply is not checked, so an unknown client id raises no error here.
			nDisconnectionRequestEvent evt = new nDisconnectionRequestEvent(clientId, sendServerRedirect, sendReset);
			writeEvent(evt);
		}

		/// <summary>
		/// Forces the release of free storage memory.
		/// This is an advanced feature and needs to be used with
		/// caution. This memory is reserved on the assumption it
		/// will get used by the child channel in the future. 
		/// </summary>
		/// <param name="channelName">The channel name which to defragment.</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void defragStorage(string channelName)
		{
			// The reply is ignored, and the call returns whether or not maintenance ran.
			nEvent evt = new nChannelMaintenance(channelName);
			writeEvent(evt);
		}

		/// <summary>
		/// Roll the current audit log.  Only applicable when in a local realm
		/// with durable objects, otherwise this does nothing.
		/// </summary>
		public virtual void rollAuditLog()
		{
			nEvent evt = new nChannelMaintenance(true);
			writeEvent(evt);
		}

		/// <summary>
		/// Change the transaction file type, age and capacity. 
		/// Storage type can be changed to either <code>nChannelAttributes.MEMORY_TYPE</code> or 
		/// <code>nChannelAttributes.STORED_TYPE</code>
		/// 
		/// Use this with caution!!
		/// </summary>
		/// <param name="type">one of nChannelAttributes.MEMORY_TYPE or nChannelAttributes.STORED_TYPE</param>
		/// <param name="age">The age of the events that the transaction channel will know about in seconds. -1 equals never expire</param>
		/// <param name="capacity">The amount of transaction queue actively in memory.  Any more than this value will be replayed from disk</param> 
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void changeTransactionFile(int type, long age, int capacity)
		{
			nTXChannel txChan = findTXChannel();
			nChannelAttributes ca = new nChannelAttributes("/RealmSpecific/NirvanaStatusChannel", txChan.getChannelAttributes().getMaxEvents(), txChan.getChannelAttributes().getTTL(), txChan.getChannelAttributes().getType());
			nChannelAttributes newCa = new nChannelAttributes("/RealmSpecific/NirvanaTxChannel", capacity, age, type);
			nEvent evt = new nChangeAttributes(ca, newCa, nChangeAttributes.TXCHAN);
			writeEvent(evt);
		}

		/// <summary>
		/// Change the status file type, age and capacity.
		/// Storage type can be changed to either <code>nChannelAttributes.MEMORY_TYPE</code> or 
		/// <code>nChannelAttributes.STORED_TYPE</code>
		/// </summary>
		/// <param name="type">one of nChannelAttributes.MEMORY_TYPE or nChannelAttributes.STORED_TYPE</param>
		/// <param name="age">The age of the events that the status channel will know about in seconds. -1 equals never expire</param>
		/// <param name="capacity">The amount of transaction queue actively in memory.  Any more than this value will be replayed from disk</param> 
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void changeStatusFile(int type, long age, int capacity)
		{
			nStatusChannel statChan = findStatusChannel();
			nChannelAttributes ca = new nChannelAttributes("/RealmSpecific/NirvanaTxChannel", statChan.getChannelAttributes().getMaxEvents(), statChan.getChannelAttributes().getTTL(), statChan.getChannelAttributes().getType());
			nChannelAttributes newCa = new nChannelAttributes("/RealmSpecific/NirvanaStatusChannel", capacity, age, type);
			nEvent evt = new nChangeAttributes(ca, newCa, nChangeAttributes.STATUSCHAN);
			writeEvent(evt);
		}

		/// <summary>
		/// Get a collection of lists describing connections to this realm
		/// </summary>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso> 
		public virtual System.Collections.ArrayList getJoinInformation()
		{
			nGetJoin evt = new nGetJoin();
			nEvent response = writeEvent(evt);
			if (response is nGetJoin)
			{
				// The last result is kept in myJoinInfo, but each call asks the server again.
				myJoinInfo = ((nGetJoin) response).getJoinInfo();
			}
			else
			{
				throw new nBaseClientException("Unknown response");
			}
			return myJoinInfo;
		}

		/// <summary>
		/// Add a listener that will receive all connection events (join/leaves)
		/// </summary>
		/// <param name="listener">The listener to receive connection events.</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void addConnectionListener(nConnectionListener listener)
		{
			if (listener != null)
			{
				// Only one connection listener is held, so adding another replaces the previous
				// one. Unique id -1 subscribes to connection updates rather than a channel.
				myListener = listener;
				nChannelAttributes nca = new nChannelAttributes();
				nca.setUniqueId(-1);
				nEvent req = new nConnectionSubscribe(nca, true);
				writeEvent(req);
			}
		}

		/// <summary>
		/// Add a listener that will be notified when a significant admin event occurs.
		/// Currently this means only zone events.
		/// </summary>
		/// <param name="listener"></param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void addAdminEventListener(nAdminEventListener listener)
		{
			if (listener != null)
			{
				myAdminListener = listener;
				// A new queue and its thread are made on each add. An earlier queue is not closed
				// here.
				adminQ = new nAdminQueue(myAdminListener, this);
			}
		}

		/// <summary>
		/// Remove messages delivery to the admin event listener.
		/// </summary>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void delAdminEventListener()
		{
			// Closing the queue stops delivery of every event routed through it, including config
			// and connection events.
			if (adminQ != null)
			{
				adminQ.close();
				adminQ = null;
				myAdminListener = null;
			}
		}

		protected override void mainClose()
		{
			base.mainClose();
			// The admin queue is closed after the base session, so events already queued can still
			// be delivered while the connection shuts down.
			if (adminQ != null)
				adminQ.close();
		}

		/// <summary>
		/// Remove a listener that previously received connection events (join/leaves)
		/// </summary>
		/// <param name="ls">The listener to remove</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void delConnectionListener(nConnectionListener listener)
		{
			if (myListener != null)
			{
				myListener = null;
				nChannelAttributes nca = new nChannelAttributes();
				nca.setUniqueId(-1);
				nEvent req = new nConnectionSubscribe(nca, false);
				writeEvent(req);
			}
		}

		/// <summary>
		/// Add a listener that will be notified when a configuration change message is received.
		/// </summary>
		/// <param name="listener">The listener to be added.</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void addConfigListener(nConfigListener listener)
		{
			// Duplicates are allowed. The same listener added twice is called twice for each
			// config event.
			myConfigListeners.Add(listener);
		}

		/// <summary>
		/// Add a listener that will receive log information from the realm
		/// </summary>
		/// <param name="listener">The listener to add</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void addLogListener(fLoggerListener listener)
		{
			myLogListener = listener;
			// Subscribing can fail without telling the caller, but the listener stays set and is
			// used again on reconnect.
			try
			{
				nEvent req = new nLogEvent(true);

				writeEvent(req);
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Add an access listener which is notified when an ACL event happens
		/// </summary>
		/// <param name="listener">The listener to receive notification</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void addAccessListener(fLoggerListener listener)
		{
			// Access, error and plugin listeners need no server request. They read tagged messages
			// from the log stream, so they only get events while a log listener is also set.
			myAccessListener = listener;
		}

		/// <summary>
		/// Add an error listener which is notified when an error occurs
		/// </summary>
		/// <param name="listener">The listener to receive notification</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void addErrorListener(fLoggerListener listener)
		{
			myErrorListener = listener;
		}

		/// <summary>
		/// Add a listener to plugin exception and debug events
		/// </summary>
		/// <param name="listener">The listener to receive notification</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void addPluginListener(fLoggerListener listener)
		{
			myPluginListener = listener;
		}

		/// <summary>
		/// Add a listener that will receive audit information from the realm
		/// </summary>
		/// <param name="listener">The listener to add</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void addAuditListener(fAuditListener listener, bool replay)
		{
			myAuditListener = listener;

			try
			{
				nEvent req = new nAuditEvent(true, replay);

				writeEvent(req);
			}
			catch (System.Exception ex)
			{
				// Unlike the log subscription, a failed audit subscription is logged at level 4.
				fLogger.log.report(fLog.WARN, ex);
			}
		}

		/// <summary>
		/// Delete the log listener from the admin api and stop receiving
		/// log event messages.
		/// </summary>
		/// <param name="listener">The listener to remove</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void delLogListener(fLoggerListener listener)
		{
			myLogListener = null;
			try
			{
				nEvent req = new nLogEvent(false);

				writeEvent(req);
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Delete the log listener from the admin api and stop receiving
		/// log event messages.
		/// </summary>
		/// <param name="listener">The listener to remove</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void delAccessListener(fLoggerListener listener)
		{
			// The argument is ignored, and the single access listener slot is cleared.
			myAccessListener = null;
		}

		/// <summary>
		/// Delete the log listener from the admin api and stop receiving
		/// log event messages.
		/// </summary>
		/// <param name="listener">The listener to remove</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void delErrorListener(fLoggerListener listener)
		{
			myErrorListener = null;
		}

		/// <summary>
		/// Delete the log listener from the admin api and stop receiving
		/// log event messages.
		/// </summary>
		/// <param name="listener">The listener to remove</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void delPluginListener(fLoggerListener listener)
		{
			myPluginListener = null;
		}

		/// <summary>
		/// Delete the audit listener from the admin api and stop receiving
		/// audit event messages.
		/// </summary>
		/// <param name="listener">The listener to remove</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void delAuditListener(fAuditListener listener)
		{
			myAuditListener = null;

			try
			{
				nEvent req = new nAuditEvent(false);

				writeEvent(req);
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Remove a config listener from receiving config events
		/// </summary>
		/// <param name="listener">The listener to remove.</param>
		/// <seealso cref="#setGetMasterRealm">
		/// </seealso>
		public virtual void removeConfigListener(nConfigListener listener)
		{
			myConfigListeners.Remove(listener);
		}

		/// <summary>
		/// Get the configuration of the realm, will throw a SecurityException if not an administrator.
		/// </summary>
		/// <returns>A collection containing objects describing the new configuration</returns>
		public virtual System.Collections.ArrayList getConfiguration()
		{
		    // The flag is set before the request, so a reconnect fetches the configuration again
		    // even if this call fails.
		    hasRequestedConfiguration = true;
			nConfiguration c = new nConfiguration(52);
			nEvent resp = writeEvent(c);
			if (resp is nConfiguration)
			{
				nConfiguration rc = (nConfiguration) resp;
				return rc.getConfigObjects();
			}
			else if (resp is nSecurity)
			{
				nSecurity e = (nSecurity) resp;
				throw new nSecurityException(e.getMessage());
			}
            throw new nBaseClientException("Unhandled exception");

		}

		/// <summary>
		/// Returns a formatted string containing the FQRI namespace of the server. All channels will be transformed
		/// to contain FQRI information such as subject names and realm information
		/// </summary>
		public virtual System.String getServerStats()
		{
			nServerMap evt = new nServerMap();
			nEvent response = writeEvent(evt);
			if (response is nServerMap)
			{
				return ((nServerMap) response).getFQRI();
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		/// <summary>
		/// Returns a collection of realms that this server is connected to.
		/// </summary>
		public virtual System.Collections.ArrayList getRealmStats()
		{
			nRealmMap evt = new nRealmMap();
			nEvent response = writeEvent(evt);
			if (response is nRealmMap)
			{
				return ((nRealmMap) response).getRealms();
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

        /// <summary>
        /// Get a handle for the Realm with name.
        /// </summary>
        public nRealm getRealm(string name)
        {
            return base.getRealm(name, true);
        }

        /// <summary>
        /// Returns a collection of realms that this server is connected to.
        /// </summary>
        public virtual nSecureRealm getRealmStats(string sRealmName)
        {
            // Realm names are compared without case. If none matches, null is returned, and a null
            // name throws.
            System.Collections.ArrayList realms = getRealmStats();
            System.Collections.IEnumerator it = realms.GetEnumerator();
            while (it.MoveNext())
            {
                object o = it.Current;
                nSecureRealm aRealm = (nSecureRealm)o;
                // ToLower uses the current culture, so a match can depend on the machine's locale.
                if (aRealm.Name.ToLower().Equals(sRealmName.ToLower()))
                {
                    return aRealm;
                }
            }
            return null;
        }

		/// <summary>
		/// Returns a collection of nChannelInformation describing all the channels on the server. 
		/// </summary>
		public virtual System.Collections.ArrayList getChannelStats()
		{
			nChannelMap evt = new nChannelMap();
			nEvent response = writeEvent(evt);
			if (response is nChannelMap)
			{
				return ((nChannelMap)response).getChannels();
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity)response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}


        /// <summary>
        /// Returns a collection of nChannelInformation describing channel on the server. 
        /// </summary>
        public virtual System.Collections.ArrayList getChannelStats(string p_chanName)
        {
            nChannelMap evt = new nChannelMap(p_chanName);
            nEvent response = writeEvent(evt);
            if (response is nChannelMap)
            {
                return ((nChannelMap)response).getChannels();
            }
            else if (response is nSecurity)
            {
                throw new nSecurityException(((nSecurity)response).getMessage());
            }

            throw new nBaseClientException("Unhandled response");
        }

		/// <summary>
		/// Updates the configuration of the server. Will throw a SecurityException if not an administrator.
		/// </summary>
		/// <param name="newConfig">The new configuration</param>
		/// <seealso cref="#getConfiguration">
		/// </seealso>
		public virtual void setConfiguration(System.Collections.ArrayList newConfig)
		{
			// Code 53 sends new configuration and 52 reads it. Send errors are only logged, and
			// the reply is not checked.
			nConfiguration evt = new nConfiguration(53, newConfig);
			try
			{
				writeEvent(evt);
			}
			catch (System.Exception ex)
			{
				fLogger.log.report(3, "AdminSession error :" + ex.ToString());
			}
		}

		/// <summary>
		/// Create a cluster from a local realm.
		/// </summary>
		/// <param name="name">A cluster name</param> 
		/// <param name="convertLocal">Whether we are converting a local realm to a cluster of one</param>
		public virtual void createCluster(string name, bool convertLocal, nClusterConversionStatus callback)
		{
			nClusterRequest req = new nClusterRequest(nClusterRequest.sCreate, name);
			// Converting a local realm asks the server to convert (delete and remake) the existing
			// stores; the flag defaults to true, so it is set either way.
			req.setDeleteStore(convertLocal);

			// The request is marked synchronous, so writeEvent waits for a reply before the
			// polling starts.
			req.setSynchronous(true);
			nEvent response = null;

			response = writeEvent(req);
			if (response is nClusterRequest)
			{
				nClusterRequest creq = (nClusterRequest) response;
				// The server answers with command 2 while the conversion is still running, so the
				// request is resent until another command comes back. A reply that is not an
				// nClusterRequest ends the loop without an exception.
				while (creq.getCommand() == nClusterRequest.sConverting)
				{
					try
					{
						// The poll waits 100 ms when a callback is waiting for progress and 2000
						// ms otherwise. An interrupted sleep is ignored, and polling goes on.
						System.Threading.Thread.Sleep((callback != null) ? 100 : 2000);
					}
					catch (System.Exception)
					{
					}

					req = new nClusterRequest(nClusterRequest.sConverting, name);
					req.setSynchronous(true);
					response = writeEvent(req);
					if (!(response is nClusterRequest))
						break;

					creq = (nClusterRequest) response;
					if (callback != null && creq.getCommand() == nClusterRequest.sConverting)
					{
						// While polling, the remote realm name holds a progress record of four
						// colon-separated fields: host, current size, maximum size and percent.
						// For example, "nodeA:250:1000:25" reports 250 of 1000 at 25 percent.
						// Parse throws if a number field is not numeric.
						System.String progress = creq.getRemoteRealmName();
						if (progress != null)
						{
							System.String[] split = progress.Split(':');
							System.String hostName = split[0].ToString();
							System.String currSize = split[1].ToString();
							System.String maxSize = split[2].ToString();
							System.String currPercent = split[3].ToString();

							long lCurrSize = (System.Int64.Parse(currSize));
							long lMaxSize = (System.Int64.Parse(maxSize));
							int iCurrPercent = (System.Int32.Parse(currPercent));

							callback.status(hostName, lCurrSize, lMaxSize, iCurrPercent);
						}
					}
					continue;
				}
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}
			else
			{
				throw new nBaseClientException("Unhandled response");
			}

		}

		public virtual void addToCluster(nRealm remote, bool canBeMaster)
		{
		    // The remote realm is copied into an nSecureRealm with only its name and protocols,
		    // because that is the form nClusterRequest takes.
		    var remoteSecureRealm = new nSecureRealm(remote.getName(),
		                                            remote.getProtocols());

			nClusterRequest req = new nClusterRequest(nClusterRequest.sAddMember, remoteSecureRealm);
			// The same flag field carries "can be master" for add and join requests.
			req.setMasterOrDeleteStoreFlag(canBeMaster);
			nEvent response = writeEvent(req);

			if (response is nClusterRequest)
			{
				return;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		public virtual void joinCluster(string clusterName, nRealm remote, bool canBeMaster)
		{
            var remoteSecureRealm = new nSecureRealm(remote.getName(),
                                        remote.getProtocols());

			nClusterRequest req = new nClusterRequest(nClusterRequest.sInsertRequest, clusterName, remoteSecureRealm);
			req.setMasterOrDeleteStoreFlag(canBeMaster);
			nEvent response = writeEvent(req);

			if (response is nClusterRequest)
			{
				return;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		public virtual void deleteCluster(string realm, string clusterName, bool removeStore)
		{
			nSecureRealm sRealm = new nSecureRealm();

			nClusterRequest req = null;

			// With no realm name, this session's own server realm is removed from the cluster
			// using command 40. With a named realm, command 30 targets that realm.
			if (realm == null)
			{
				sRealm.Name = getServerRealmName();
				req = new nClusterRequest(nClusterRequest.sDestroy, sRealm);
				req.setClusterName(clusterName);
				req.setDeleteStore(removeStore);
			}
			else
			{
				sRealm.Name = realm;
				req = new nClusterRequest(nClusterRequest.sDelMember, sRealm);
				req.setClusterName(clusterName);
				req.setDeleteStore(removeStore);
			}

			nEvent response = writeEvent(req);

			if (response is nClusterRequest)
			{
				return;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		public virtual void deleteCluster(string clusterName, bool deleteStore)
		{
			deleteCluster(null, clusterName, deleteStore);
		}

		public virtual nClusterRequest getClusterStatus()
		{
			nClusterRequest req = new nClusterRequest(nClusterRequest.sGetMembers);
			nEvent response = writeEvent(req);

			if (response is nClusterRequest)
			{
				return (nClusterRequest) response;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		public virtual void sendClusterRequest(nClusterRequest req)
		{
			nEvent response = writeEvent(req);

			// A null reply counts as success here, unlike the other cluster calls.
			if (response == null)
			{
				return;
			}
			else if (response is nClusterRequest)
			{
				return;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		public virtual void addScheduler(string source, string subject, bool isClusterWide)
		{
			nSchedulerRequest req = new nSchedulerRequest(source, subject, isClusterWide);
			nEvent response = writeEvent(req);

			if (response is nSchedulerRequest)
			{
				// This needs an admin event listener to be added first, since the reply is passed
				// straight to it.
				myAdminListener.adminEvent(response);
				return ;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		public virtual void delScheduler(string name, bool cluster)
		{
			nSchedulerRequest req = new nSchedulerRequest(name);
			req.setClusterWide(cluster);
			nEvent response = writeEvent(req);

			if (response is nSchedulerRequest)
			{
				// As in addScheduler, an admin event listener must be set before this is called.
				myAdminListener.adminEvent(response);
				return ;
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}

		public virtual nSchedulerConfiguration getSchedulerConfig()
		{
			nSchedulerRequest req = new nSchedulerRequest();
			nEvent response = writeEvent(req);

			if (response is nSchedulerRequest)
			{
				nSchedulerRequest sreq = (nSchedulerRequest) response;
				// The scheduler settings, help, tasks and triggers are all taken from one reply,
				// so they describe the same moment.
				return new nSchedulerConfiguration(sreq.getCurrentConfig(), sreq.getHelp(), sreq.getTasks(), sreq.getTriggers());
			}
			else if (response is nSecurity)
			{
				throw new nSecurityException(((nSecurity) response).getMessage());
			}

			throw new nBaseClientException("Unhandled response");
		}


	    internal nAdminSession(nSessionAttributes attr)
			: base(attr, (NetworkCredential)null)
		{
			// Both constructors set the write handler type and the event factory through static
			// calls. This happens each time a session is built, so the admin event factory is in
			// place before any admin event is decoded.
			nConstants.setWriteHandlerType(1);
			nEventFactory.setInstance(new nAdminEventFactory(), nEventFactory.MainVersion);
			// isAdmin is set after the base constructor has run.
			isAdmin = true;
		}

		/// <summary>
		/// Internal constructor specifically for use by nJndiAdminSession
		/// </summary>
		internal nAdminSession(nSessionAttributes attr, nReconnectHandler handler, NetworkCredential creds = null)
			: base(attr, handler, creds)
		{
			nConstants.setWriteHandlerType(1);
			// Only this constructor also sets sMyFactory as well as the static factory instance.
			sMyFactory = new nAdminEventFactory();
			nEventFactory.setInstance(new nAdminEventFactory(), nEventFactory.MainVersion);
			isAdmin = true;
		}

		/// <summary>
		/// A way to force a reconnection
		/// </summary>
		protected override void reconnectToServer()
		{
			// The base reconnect has to finish before the resubscribe thread starts, because that
			// thread writes events on the new connection.
			base.reconnectToServer();
			ReconnectManager rm = new ReconnectManager(this);
			System.Threading.Thread t = new System.Threading.Thread(rm.run);
			t.Name = "NirvanaAdminReconThread " + connection.getID();
		    // A background thread does not keep the process alive at exit.
		    t.IsBackground = true;
			t.Start();
		}

		/// <summary>
		/// Every new channel is accepted without checks.
		/// </summary>
		internal virtual bool handleNewChannel(nMakeChannel channel)
		{
			return true;
		}

		/// <summary>
		/// Every case here returns true, so an event it matches never reaches the base handler,
		/// even when nothing is listening. Ids 53, 76, 77 and 78 are only delivered if an admin
		/// event listener has been added, because that listener owns adminQ. Without it, config,
		/// connection, log and audit events are silently dropped.
		/// </summary>
		protected override bool handleAsynchronousEvents(nEvent evt)
		{
			switch (evt.getId())
			{
				// Id 100 wraps another event, and only that inner event is queued for the admin
				// listener.
				case 100:
					if (adminQ != null)
						adminQ.push(((nAdminContainer) evt).getEvent());
					return true;

				// The status event is turned into a consume event and pushed to the channel list
				// with the matching attributes id. If no such list is cached, the event is
				// dropped. A failed conversion is logged and does not stop dispatch.
				case 59:
					{
						nStatusEvent statusEvt = (nStatusEvent) evt;
						nClientChannelList list = base.findChannel(statusEvt.getChannelAttributesId());
						if (list != null)
						{
							try
							{
								nConsumeEvent consumeEvt = base.nPublishedTonConsumeEvent(statusEvt);
								list.push(consumeEvt);
							}
							catch (System.Exception ex)
							{
								fLogger.log.report(3, "AdminSession error :" + ex.ToString());
							}
						}
						return true;
					}

				// Log events are queued only while a log listener is set, so nothing piles up in
				// the queue for no one.
				case 77:
					if (myLogListener != null && adminQ != null)
						adminQ.push(evt);
					return true;

				// Audit events are queued only while an audit listener is set.
				case 78:
					if (myAuditListener != null && adminQ != null)
						adminQ.push(evt);
					return true;

				// Config (53) and connection (76) events go through the queue so listeners run on
				// the queue thread, not the receiving thread.
				case 53:
				case com.lanritro.nirvana.nbase.events.nId.CONNECTION_UPDATE_ID:
					if (adminQ != null)
						adminQ.push(evt);
					return true;

				default:
					return base.handleAsynchronousEvents(evt);
			}
		}

		/// <summary>
		/// The ReconnectManager waits until the connection manager tells it that it has got the port information 
		/// </summary>
		public class ReconnectManager
		{
			private nAdminSession myAdmin;

			public ReconnectManager(nAdminSession adminSess)
			{
				myAdmin = adminSess;
			}

			/// <summary>
			/// This re-applies the subscriptions the session had before it lost its connection. It
			/// runs on its own background thread so reconnectToServer returns at once. Each step
			/// has its own try block, so a failure in one does not stop the next.
			/// </summary>
			public virtual void run()
			{
				try
				{
					// The configuration is fetched again only if getConfiguration was called at
					// least once on this session.
					if (myAdmin.hasRequestedConfiguration)
					{
						myAdmin.getConfiguration();
					}
				}
				catch (System.Exception)
				{
				}
				try
				{
					if (myAdmin.myListener != null)
						myAdmin.addConnectionListener(myAdmin.myListener);
				}
				catch (System.Exception)
				{
				}
				try
				{
					if (myAdmin.myLogListener != null)
						myAdmin.addLogListener(myAdmin.myLogListener);
				}
				catch (System.Exception )
				{
				}
				try
				{
					// The audit subscription is renewed with replay off, so audit history is not
					// sent again on each reconnect.
					if (myAdmin.myAuditListener != null)
						myAdmin.addAuditListener(myAdmin.myAuditListener, false);
				}
				catch (System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// The Status queue handles status information that will be sent to the listeners
		/// </summary>
		private class nAdminQueue  : fQueueHandler
		{
			private fProcessThreadedQueue processQ;
			private nAdminEventListener listener;
			private nAdminSession myAdmin;

			public nAdminQueue(nAdminEventListener p_listener, nAdminSession adminSess)
			{
				listener = p_listener;
				myAdmin = adminSess;
				// The queue is built with 100 and 300 as its two water marks, and reachedLWM and
				// reachedHWM are left empty here.
				processQ = new fProcessThreadedQueue(this, new com.lanritro.foundation.collections.Queue<object>(), 100, 300,"AdminEventQueue");
			}

			/// <summary>
			/// This runs on the fProcessThreadedQueue thread, in the order events were pushed. Ids
			/// the switch does not name go to the nAdminEventListener given at construction.
			/// </summary>
			public virtual void processObject(System.Object anObject, long queueSize, bool allowClose)
			{
				nEvent evt = (nEvent) anObject;
				switch (evt.getId())
				{
					case 77:
						if (myAdmin.myLogListener != null)
						{
							nLogEvent le = (nLogEvent) evt;
							System.String msg = le.getMessage();
							// A message whose text starts with a brace carries a tag naming the
							// listener that gets it. Each tag is cut off by its length:
							// "{fLogger}" is 9 characters, "{Access}" 8, "{Error}" 7 and
							// "{Plugin}" 8. A braced message with no known tag, or whose tagged
							// listener is null, is dropped. It does not fall back to the log
							// listener.
							if (msg.StartsWith("{"))
							{
								if (msg.StartsWith("{fLogger}"))
								{
									myAdmin.report(myAdmin.myLogListener, msg.Substring(9));
								    break;
								}
								if (msg.StartsWith("{Access}"))
								{
									if (myAdmin.myAccessListener != null)
									{
										myAdmin.report(myAdmin.myAccessListener, msg.Substring(8));
								        break;
									}
								}
								else if (msg.StartsWith("{Error}"))
								{
									if (myAdmin.myErrorListener != null)
									{
										myAdmin.report(myAdmin.myErrorListener, msg.Substring(7));
								        break;
									}
								}
								else if (msg.StartsWith("{Plugin}"))
								{
									if (myAdmin.myPluginListener != null)
									{
										myAdmin.report(myAdmin.myPluginListener, msg.Substring(8));
								        break;
									}
								}
							}
							else
							{
								myAdmin.report(myAdmin.myLogListener, msg);
							    break;
							}
							break;
						}
						break;

					case 78:
						if (myAdmin.myAuditListener != null)
						{
							nAuditEvent ae = (nAuditEvent) evt;
							myAdmin.myAuditListener.report(ae);
						    break;
						}
						break;

					case 53:
						{
    						nConfiguration rc = (nConfiguration) evt;
    						// All config listeners get the same config object list, in the order
    						// they were added. The list is enumerated while it stays open to add
    						// and remove calls from other threads.
    						foreach (nConfigListener l in myAdmin.myConfigListeners) 
    						{
    							l.go(rc.getConfigObjects());
    						}

    						break;
						}
					case com.lanritro.nirvana.nbase.events.nId.CONNECTION_UPDATE_ID:
						{
							nConnectionUpdate cu = (nConnectionUpdate) evt;
							// Only updates with channel attributes id 0 are realm-level connection
							// changes for the connection listener. All other updates go back to
							// the base session handler through callBaseAsync, because the base
							// method cannot be called from this nested class.
							if (cu.getChannelAttributesId() == 0)
							{
								if (myAdmin.myListener != null)
								{
									// State 0 means a new connection. Any other state is a
									// disconnection, and state 2 is passed on as the boolean flag
									// to delConnection.
									if (cu.getState() == nConnectionUpdate.NEW_CONNECTION)
									{
										myAdmin.myListener.newConnection(cu.getConnectionId(), cu.getSubject(), "", cu.getProtocol());
									}
									else
									{
										myAdmin.myListener.delConnection(cu.getConnectionId(), cu.getState() == nConnectionUpdate.CONNECTION_CLOSED);
									}
								}
							}
							else
							{
								myAdmin.callBaseAsync(cu);
							}

							break;
						}
					default: 
						listener.adminEvent((nEvent) anObject);
						break;
				}

			}

			public virtual void reachedLWM()
			{
			}

			public virtual void reachedHWM()
			{
			}

			public virtual void push(nEvent evt)
			{
				processQ.push(evt);
			}

			public virtual void close()
			{
				processQ.close();
			}
		}

		/// <summary>
		/// This splits a multi-line message and reports each line trimmed, with the last line
		/// first. For example, "a\nb\n" reports "b" and then "a". Text after the final newline is
		/// not reported. A message with no newline is reported whole, untrimmed.
		/// </summary>
		private void report(fLoggerListener listener, System.String message)
		{
			int pos = message.IndexOf("\n");
			if (pos == -1)
			{
				listener.report(message);
				return ;
			}
			System.Collections.ArrayList msgs = new System.Collections.ArrayList();
			System.String msg = message;
			while (pos != -1)
			{
				System.String m = msg.Substring(0, pos).Trim();

				msgs.Add(m);
				msg = msg.Substring(pos + 1);
				pos = msg.IndexOf("\n");
			}
			// This counts down from Count to 1 and indexes i - 1, so it walks the list backwards
			// without going below zero.
			for (int i = msgs.Count; i != 0; i--)
			{
				listener.report((System.String) msgs[i - 1]);
			}
		}

		public virtual nQueue getQueue(nChannelAttributes ca)
		{
			return base.constructQueue(ca);
		}

        /// <summary>
        /// Add a remote interest channel to the node this <code>nAdminSession</code> is connected to
        /// </summary>
        /// <param name="entry">A <see cref="nRemoteInterestEntry"/></param>
        /// <exception cref="nIllegalArgumentException">if the entry is incomplete or contains errors</exception>
        /// <exception cref="nSecurityException">if the connection to the node does not have administrator privileges</exception>
        /// <see cref="nRemoteInterestEntry"/>
        /// <seealso cref="nSubject"/>
        public void addRemoteInterestEntry(nRemoteInterestEntry entry)
        {
            // Remote interest codes are 0 for add, 1 for remove and 2 for list. Single entries and
            // sets use the same codes.
            nRemoteInterestEvent evt = new nRemoteInterestEvent(nRemoteInterestEvent.ADD, entry);
            nEvent response = writeEvent(evt);
            if (response is nRemoteInterestEvent)
            {
                return;
            }
            else if (response is nSecurity)
            {
                throw new nSecurityException(((nSecurity)response).getMessage());
            }
            if (response is nExceptionEvent)
            {
                // The exception id sent by the server picks the client exception type, so callers
                // can catch specific failures.
                throw nExceptionFactory.getException(((nExceptionEvent)response).getExceptionId(), ((nExceptionEvent)response).getMessage());
            }

            throw new nUnexpectedResponseException("Unknown response " + response.GetType().ToString());

        }

        /// <summary>
        /// Send a complete set of remote interest channel entries to the node this <code>nAdminSession</code>
        /// is connected to
        /// </summary>
        /// <param name="entries">An Enumeration of <see cref="nRemoteInterestEntry"/></param>
        /// <exception cref="nIllegalArgumentException">if an entry is incomplete or contains errors</exception>
        /// <exception cref="nSecurityException">if the connection to the node does not have administrator privileges</exception>
        /// <see cref="nRemoteInterestEntry"/>
        /// <seealso cref="nSubject"/>
        public void addRemoteInterestEntries(IEnumerable<nRemoteInterestEntry> entries)
        {
            nRemoteInterestEvent evt = new nRemoteInterestEvent(nRemoteInterestEvent.ADD, entries);
            nEvent response = writeEvent(evt);
            if (response is nRemoteInterestEvent)
            {
                return;
            }
            else if (response is nSecurity)
            {
                throw new nSecurityException(((nSecurity)response).getMessage());
            }
            if (response is nExceptionEvent)
            {
                throw nExceptionFactory.getException(((nExceptionEvent)response).getExceptionId(), ((nExceptionEvent)response).getMessage());
            }
            throw new nUnexpectedResponseException("Unknown response " + response.GetType().ToString());

        }

        /// <summary>
        /// Remove a <see cref="nRemoteInterestEntry"/> from the list of entries for the
        /// node this <code>nAdminSession</code> is connected to
        /// </summary>
        /// <param name="entry">A <see cref="nRemoteInterestEntry"/></param>
        /// <exception cref="nIllegalArgumentException">if the entry is incomplete or contains errors</exception>
        /// <exception cref="nSecurityException">if the connection to the node does not have administrator privileges</exception>
        /// <see cref="nRemoteInterestEntry"/>
        /// <seealso cref="nSubject"/>
        public void removeRemoteInterestEntry(nRemoteInterestEntry entry)
        {
            nRemoteInterestEvent evt = new nRemoteInterestEvent(nRemoteInterestEvent.DELETE, entry);
            nEvent response = writeEvent(evt);
            if (response is nRemoteInterestEvent)
            {
                return;
            }
            else if (response is nSecurity)
            {
                throw new nSecurityException(((nSecurity)response).getMessage());
            }
            if (response is nExceptionEvent)
            {
                throw nExceptionFactory.getException(((nExceptionEvent)response).getExceptionId(), ((nExceptionEvent)response).getMessage());
            }
            throw new nUnexpectedResponseException("Unknown response " + response.GetType().ToString());

        }

        /// <summary>
        /// Remove a set of <see cref="nRemoteInterestEntry"/> from the list of entries for the node this
        /// <code>nAdminSession</code> is connected to
        /// </summary>
        /// <param name="entries">A collection containing <see cref="nRemoteInterestEntry"/></param>
        /// <exception cref="nIllegalArgumentException">if an entry is incomplete or contains errors</exception>
        /// <exception cref="nSecurityException">if the connection to the node does not have administrator privileges</exception>
        /// <see cref="nRemoteInterestEntry"/>
        /// <seealso cref="nSubject"/>
        public void removeRemoteInterestEntries(IEnumerable<nRemoteInterestEntry> entries)
        {
            nRemoteInterestEvent evt = new nRemoteInterestEvent(nRemoteInterestEvent.DELETE, entries);
            nEvent response = writeEvent(evt);
            if (response is nRemoteInterestEvent)
            {
                return;
            }
            else if (response is nSecurity)
            {
                throw new nSecurityException(((nSecurity)response).getMessage());
            }
            if (response is nExceptionEvent)
            {
                throw nExceptionFactory.getException(((nExceptionEvent)response).getExceptionId(), ((nExceptionEvent)response).getMessage());
            }
            throw new nUnexpectedResponseException("Unknown response " + response.GetType().ToString());

        }

        /// <summary>
        /// Get a collection of <see cref="nRemoteInterestEntry"/> <code>entries</code> for the node this <code>nAdminSession</code> is 
        /// connected to.
        /// </summary>
        /// <exception cref="nSecurityException">if the connection to the node does not have administrator privileges</exception>
        /// <see cref="nRemoteInterestEntry"/>
        public IEnumerator<nRemoteInterestEntry> getRemoteInterestEntries()
        {
            nRemoteInterestEvent evt = new nRemoteInterestEvent(nRemoteInterestEvent.GET);
            nEvent response = writeEvent(evt);
            if (response is nRemoteInterestEvent)
            {
                // The enumerator comes from the reply event, so it covers the entries as they were
                // when the server answered.
                return (IEnumerator<nRemoteInterestEntry>)((nRemoteInterestEvent)response).GetEnumerator();
            }
            else if (response is nSecurity)
            {
                throw new nSecurityException(((nSecurity)response).getMessage());
            }
            if (response is nExceptionEvent)
            {
                throw nExceptionFactory.getException(((nExceptionEvent)response).getExceptionId(), ((nExceptionEvent)response).getMessage());
            }

            throw new nUnexpectedResponseException("Unknown response " + response.GetType().ToString());
        }

        public com.lanritro.nirvana.client.nDataGroupListener getGroupListener()
        {
            return myGroupListener;
        }

		public virtual nZone getZone()
		{
		    nZoneEvent zoneEvent = new nZoneEvent(nZoneEvent.ZONE_GET);
		    nEvent response = writeEvent(zoneEvent);
		    if (response is nZoneEvent)
		    {
		        nZoneEvent evt = (nZoneEvent)response;
		        // A null zone name in the reply means this realm is in no zone, so the caller gets
		        // null.
		        if (evt.getZoneName() != null)
		        {
                    return new nZone(evt.getZoneName(), evt.getUniqueIdentifier());
		        }
		        else
		        {
		            return null;
		        }
		    }
		    else if (response is nSecurity)
		    {
		        throw new nSecurityException(((nSecurity)response).getMessage());
		    }

		    throw new nBaseClientException("Unhandled response");
		}

		public virtual void joinZone(nZone zone)
		{
		    nZoneEvent zoneEvent = new nZoneEvent(nZoneEvent.ZONE_SET, zone.getName(),zone.getUniqueIdentifier());
		    nEvent response = writeEvent(zoneEvent);
		    if (response is nZoneEvent)
		    {
                // The listener receives the request event that was sent, not the server's reply.
                // An admin event listener must be set.
                myAdminListener.adminEvent(zoneEvent);
                return;
		    }
		    else if (response is nSecurity)
		    {
		        throw new nSecurityException(((nSecurity)response).getMessage());
		    }
		    else if (response is nExceptionEvent)
		    {
                // A server exception here always becomes an nAdminIllegalArgumentException,
                // whatever its id.
                throw new nAdminIllegalArgumentException(((nExceptionEvent)response).getMessage());
		    }

		    throw new nBaseClientException("Unhandled response");
		}

		public virtual void leaveZone(nZone zone)
		{
		    nZoneEvent zoneEvent = new nZoneEvent(nZoneEvent.ZONE_REMOVE, zone.getName(), zone.getUniqueIdentifier());
		    nEvent response = writeEvent(zoneEvent);
		    if (response is nZoneEvent)
		    {
                // As in joinZone, the request event is reported to the listener, and the listener
                // must be set.
                myAdminListener.adminEvent(zoneEvent);
                return;
		    }
		    else if (response is nSecurity)
		    {
		        throw new nSecurityException(((nSecurity)response).getMessage());
		    }
		    else if (response is nExceptionEvent)
		    {
                throw new nAdminIllegalArgumentException(((nExceptionEvent)response).getMessage());
		    }

		    throw new nBaseClientException("Unhandled response");
		}

		/// <summary>
		/// Construct a new Channel object.
		/// </summary>
		public virtual nChannel getChannel(nChannelAttributes ca)
		{
			return base.constructChannel(ca);
		}

		public virtual void close()
		{
			base.close();
			// As in mainClose, the base session is closed before the admin queue.
			if (adminQ != null)
				adminQ.close();
		}

		public void setGroupListener(nDataGroupListener listener)
		{
			myGroupListener = listener;
		}

		private void callBaseAsync(nEvent evt)
		{
			base.handleAsynchronousEvents(evt);
		}

        public void addRemoteClusterNode(nRealm remoteRealm, nAdminSession session, string clusterName, String localClusterName)
        {
            base.addRealm(remoteRealm, session, true, clusterName, localClusterName);
        }
	}
}
