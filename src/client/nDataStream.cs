using System;

namespace com.lanritro.nirvana.client
{
	/// <summary>
	/// A data stream: a session's connection that receives the events of the data groups it is in,
	/// known by its name.
	/// </summary>
	public class nDataStream
	{
		public nDataStream(string name)
		{
			Name = name;
		}

		public string Name { get; set; }

		public override bool Equals(object obj)
		{
			nDataStream other = obj as nDataStream;
			return other != null && string.Equals(Name, other.Name);
		}

		public override int GetHashCode()
		{
			return Name == null ? 0 : Name.GetHashCode();
		}
	}
}
