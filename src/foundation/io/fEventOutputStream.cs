// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.io
{
	public class fEventOutputStream
	{
		public virtual void writeInt(int value)
		{
			throw new System.NotImplementedException();
		}
		public virtual void writeLong(long value)
		{
			throw new System.NotImplementedException();
		}
		public virtual void writeString(string value)
		{
			throw new System.NotImplementedException();
		}
		public virtual void writeBoolean(bool value)
		{
			throw new System.NotImplementedException();
		}
		public virtual void writeEvent(fBaseEvent evt)
		{
			throw new System.NotImplementedException();
		}
		public virtual void writeByte(byte value)
		{
			throw new System.NotImplementedException();
		}
		public virtual void writeShort(short value)
		{
			throw new System.NotImplementedException();
		}
	}
}
