// PLACEHOLDER generated skeleton
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Globalization;

namespace com.lanritro.nirvana.nAdminAPI.xml
{
	public class RealmInterfaceSet
	{

	}
}
