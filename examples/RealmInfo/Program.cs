using System;
using System.Collections;
using com.lanritro.nirvana.client;
using com.lanritro.nirvana.nAdminAPI;

namespace RealmInfo
{
	/// <summary>
	/// Connects to the realm server at the address on the command line (e.g. nsp://127.0.0.1:9000),
	/// prints the realm's name, its namespace tree (folders, channels, queues) and its configuration
	/// groups with their entries, and closes.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: RealmInfo <address, e.g. nsp://127.0.0.1:9000>");
				return 2;
			}
			nRealmNode realm;
			try
			{
				realm = new nRealmNode(new nSessionAttributes(args[0]));
			}
			catch (nBaseAdminException e)
			{
				Console.Error.WriteLine("Cannot connect to " + args[0] + ": " + e.Message);
				return 1;
			}
			try
			{
				realm.waitForNameSpace(10000);
				Console.WriteLine("Realm " + realm.Name);
				Console.WriteLine("Namespace:");
				printTree(realm.getNodes(), "  ");
				Console.WriteLine("Configuration:");
				IEnumerator groups = realm.getConfigGroups();
				while (groups.MoveNext())
				{
					nConfigGroup group = (nConfigGroup) groups.Current;
					Console.WriteLine("  " + group.Name);
					IEnumerator entries = group.getItems();
					while (entries.MoveNext())
					{
						nConfigEntry entry = (nConfigEntry) entries.Current;
						Console.WriteLine("    " + entry.Name + " = " + entry.Value);
					}
				}
			}
			finally
			{
				realm.close();
			}
			return 0;
		}

		/// <summary>
		/// Prints folders (with their children, indented), channels and queues; other nodes (realms,
		/// data groups) are printed by name and kind.
		/// </summary>
		private static void printTree(IEnumerator nodes, string indent)
		{
			while (nodes.MoveNext())
			{
				nNode node = (nNode) nodes.Current;
				if (node is nLeafNode)
				{
					Console.WriteLine(indent + node.Name + (((nLeafNode) node).isQueue() ? " (queue)" : " (channel)"));
				}
				else if (node is nRealmNode || node is nLinkNode)
				{
					Console.WriteLine(indent + node.Name + " (realm)");
				}
				else if (node is nDataGroupsContainer)
				{
					Console.WriteLine(indent + node.Name + " (data groups)");
				}
				else if (node is nContainer)
				{
					Console.WriteLine(indent + node.Name + "/");
					printTree(((nContainer) node).getNodes(), indent + "  ");
				}
			}
		}
	}
}
