// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.client
{
	public class nDataGroup
	{
		public virtual long getID()
		{
			throw new System.NotImplementedException();
		}
		public string Name { get; set; }
		public virtual IEnumerable getGroups()
		{
			throw new System.NotImplementedException();
		}
		public virtual long size()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isNested()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool isReadOnly()
		{
			throw new System.NotImplementedException();
		}
		public virtual nDataGroup[] getGroupsContaining()
		{
			throw new System.NotImplementedException();
		}
		public virtual IEnumerable<nDataStream> getStreams()
		{
			throw new System.NotImplementedException();
		}
	}
}
