// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.foundation.collections
{
	public interface MergeManager
	{
		void merge(object original, object newObj);
		void added(object obj);
		void deleted(object obj);
	}
}
