// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.io
{
	public class fEventInputStream
	{
		public virtual int readInt()
		{
			throw new System.NotImplementedException();
		}
		public virtual long readLong()
		{
			throw new System.NotImplementedException();
		}
		public virtual bool readBoolean()
		{
			throw new System.NotImplementedException();
		}
		public virtual byte readByte()
		{
			throw new System.NotImplementedException();
		}
		public fEventInputStream(MemoryStream stream)
		{
		}
		public virtual short readShort()
		{
			throw new System.NotImplementedException();
		}
		public fEventInputStream(MemoryStream stream, int bufferSize, bool flag)
		{
		}
		public virtual string readString()
		{
			throw new System.NotImplementedException();
		}
		public virtual fBaseEvent readEvent()
		{
			throw new System.NotImplementedException();
		}
	}
}
