using System;
using System.Collections;
using UnityEngine;

namespace StagePack
{
	public class ParserSrcValue
	{
		// The query of the page's URL as a table, null without one.
		public static Hashtable Parse()
		{
			string src = Application.srcValue;
			int start = src == null ? -1 : src.IndexOf('?');
			if(start < 0)
			{
				return null;
			}

			Hashtable values = new Hashtable();
			foreach(string pair in src.Substring(start + 1).Split('&'))
			{
				int eq = pair.IndexOf('=');
				if(eq > 0)
				{
					values[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
				}
			}
			return values;
		}
	}
}
