// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public interface nDataGroupListener
	{
		void addedStream(nDataGroup group, nDataStream stream, int count);
		void deletedStream(nDataGroup group, nDataStream stream, int count, bool serverRemoved);
		void createdGroup(nDataGroup group);
		void addedGroup(nDataGroup to, nDataGroup group, int count);
		void removedGroup(nDataGroup from, nDataGroup group, int count);
		void deletedGroup(nDataGroup group);
	}
}
