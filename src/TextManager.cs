/*
 * Builds one key-to-text table for each language element of a Resources XML file and makes one
 * table current. ReadXML must run before SetCurrentLanguage. SetCurrentLanguage looks the table up
 * by the enum's name and throws KeyNotFoundException for a language the file lacks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

/// <summary>
/// Holds the game's texts by language, read from a Resources XML file, and the table in use.
/// </summary>
public class TextManager : IMultilanguage
{
	private Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

	private Dictionary<string, string> currentTable;

	/// <summary>Reads &lt;texts&gt;&lt;EN&gt;&lt;text key="..."&gt;...&lt;/text&gt;&lt;/EN&gt;...&lt;/texts&gt;.</summary>
	public void ReadXML(string fileName)
	{
		XmlDocument document = new XmlDocument();
		document.LoadXml(Resources.Load<TextAsset>(fileName).text);
		foreach (XmlElement language in document.DocumentElement.ChildNodes.OfType<XmlElement>())
		{
			// A language element that appears twice replaces the earlier table, and a key repeated
			// within one language keeps its last text.
			tables[language.Name] = new Dictionary<string, string>();
			foreach (XmlElement text in language.GetElementsByTagName("text"))
			{
				tables[language.Name][text.GetAttribute("key")] = text.InnerText;
			}
		}
	}

	public void SetCurrentLanguage(SuportedLanguages language)
	{
		currentTable = tables[language.ToString()];
		DebugMessages.Write("Language " + language + ": " + currentTable.Count + " texts");
	}
}

public static class LanguageDetection
{
	public static SuportedLanguages GetDeviceLanguage()
	{
		// Any system language other than Chinese gives EN.
		return Application.systemLanguage == SystemLanguage.Chinese ? SuportedLanguages.CN : SuportedLanguages.EN;
	}
}
