/*
 * Looks up display strings by id in an XML table that has one child element per language name, and
 * swaps fonts for Arabic. The language is chosen once in Awake: the system language, or English
 * when AvailableFeature says the build is not localizable.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Xml;

public class LanguageManager : MonoBehaviour
{
	public string currentLanguage;
	public TextAsset languageData;
	
	private XmlDocument xmlDoc;
	
	private void Awake()
	{
		if (AvailableFeature.isLocalizable())	  {
			currentLanguage = Application.systemLanguage.ToString();
	    } 
		else {
			currentLanguage = SystemLanguage.English.ToString();
	    }
		xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(languageData.text);
	}
	
	public string getText(string id)
	{
		XmlNode text = xmlDoc.SelectSingleNode("texts/text[@id='"+id+"']");
		
		// An unknown id yields "?" rather than null.
		if(text == null)
		{
			return "?";
		}
		
		XmlNode textForCurrentLanguage = text.SelectSingleNode(currentLanguage);
		// Falls back to the English element when the current language has none.
		if(textForCurrentLanguage == null)
		{
			textForCurrentLanguage = text.SelectSingleNode(SystemLanguage.English.ToString());
		}
		
		string value = textForCurrentLanguage.InnerText;
		if(currentLanguage == SystemLanguage.Arabic.ToString())
		{
			// For Arabic each line has its characters reversed while the line order stays, e.g.
			// "abc\nde" becomes "cba\ned".
			string[] tmp = Regex.Split(value, "\n");
			for(int i=0; i<tmp.Length; i++)
			{
				string tmp2 = tmp[i];
				string forward = string.Empty;
				for(int j=0; j<tmp2.Length; j++)
				{
					forward = tmp2[j] + forward;
				}
				tmp[i] = forward;
			}
			value = string.Join("\n", tmp);
		}
		
		return value;
	}
	
	public static string FONTS_FOLDER = "Fonts/";
	public void changeFont(TextMesh textField)
	{
		if(currentLanguage == SystemLanguage.Arabic.ToString())
		{
			// Loads the font named "ara" plus the current font's name from Resources/Fonts, and
			// takes its material so the renderer matches the new font.
			textField.font = (Font) Resources.Load(FONTS_FOLDER+"ara"+textField.font.name);
			textField.GetComponent<MeshRenderer>().material = textField.font.material;
		}
	}
	
}
