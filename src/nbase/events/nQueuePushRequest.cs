using System;
using System.Collections.Generic;
using nConsumeEvent = com.lanritro.nirvana.client.nConsumeEvent;

namespace com.lanritro.nirvana.nbase.events
{
	/// <summary>
	/// Pushes a batch of events onto the end of a queue (by unique id) as one transaction. Same body
	/// and reply as nPublishRequest.
	/// </summary>
	public class nQueuePushRequest : nPublishRequest
	{
		public nQueuePushRequest() : base(nId.QUEUE_PUSH_ID, 0, new List<nConsumeEvent>())
		{
		}

		public nQueuePushRequest(long queueId, List<nConsumeEvent> events) : base(nId.QUEUE_PUSH_ID, queueId, events)
		{
		}
	}
}
