using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// Told of changes to the server's data groups (see nSession.getDataGroups).
	/// </summary>
	public interface nDataGroupListener
	{
		/// <param name="count">the number of streams in the group after the change</param>
		void addedStream(nDataGroup group, nDataStream stream, int count);

		/// <param name="serverRemoved">true when the server removed the stream (it went away), false
		/// when a client took it out of the group</param>
		void deletedStream(nDataGroup group, nDataStream stream, int count, bool serverRemoved);

		void createdGroup(nDataGroup group);

		/// <param name="count">the number of groups in "to" after the change</param>
		void addedGroup(nDataGroup to, nDataGroup group, int count);

		void removedGroup(nDataGroup from, nDataGroup group, int count);

		void deletedGroup(nDataGroup group);
	}
}
