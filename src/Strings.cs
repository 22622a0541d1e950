/*
 * Holds display text by StringConsts id, read from XML; Get falls back to the id's enum name when
 * no text was loaded for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

public class Strings
{
	private static Dictionary<StringConsts, string> s_Strings = new Dictionary<StringConsts, string>();

	// Reads <strings><string id="STR_PLAY">Play</string>...</strings>; throws on a malformed file.
	public static void LoadFromStream(byte[] data)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(new MemoryStream(data));

		Dictionary<StringConsts, string> strings = new Dictionary<StringConsts, string>();
		foreach(XmlElement e in doc.DocumentElement.GetElementsByTagName("string"))
		{
			strings[(StringConsts)Enum.Parse(typeof(StringConsts), e.GetAttribute("id"))] = e.InnerText;
		}
		// Swapped in only after every element parsed, so a load that throws leaves the earlier
		// table in use.
		s_Strings = strings;
	}

	public static string Get(StringConsts id)
	{
		string text;
		return s_Strings.TryGetValue(id, out text) ? text : id.ToString();
	}
}
