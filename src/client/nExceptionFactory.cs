using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// Turns the exception id of an nExceptionEvent reply into the client exception it stands for. The
	/// server uses the same numbers (see the constants).
	/// </summary>
	public static class nExceptionFactory
	{
		/// <summary>A channel, queue or realm of that name already exists.</summary>
		public const int NAME_SPACE_CONFLICT = 1;
		/// <summary>The channel or queue named does not exist.</summary>
		public const int CHANNEL_NOT_FOUND = 2;
		/// <summary>An argument of the request is not acceptable.</summary>
		public const int ILLEGAL_ARGUMENT = 3;
		/// <summary>The realm named is not known.</summary>
		public const int REALM_NOT_FOUND = 4;
		/// <summary>The realm is already known.</summary>
		public const int REALM_ALREADY_BOUND = 5;
		/// <summary>The server gave up waiting on something the request needs.</summary>
		public const int REQUEST_TIMED_OUT = 6;

		/// <summary>
		/// The exception for the id; an unknown id (and CHANNEL_NOT_FOUND) gives an nBaseClientException.
		/// </summary>
		public static nBaseClientException getException(int id, string message)
		{
			switch (id)
			{
				case NAME_SPACE_CONFLICT:
					return new nNameSpaceConflictException(message);
				case ILLEGAL_ARGUMENT:
					return new nIllegalArgumentException(message);
				case REALM_NOT_FOUND:
					return new nRealmNotFoundException(message);
				case REALM_ALREADY_BOUND:
					return new nRealmAlreadyBoundException(message);
				case REQUEST_TIMED_OUT:
					return new nRequestTimedOutException(message);
				default:
					return new nBaseClientException(message);
			}
		}
	}
}
