/*
 * Loads two XML tables from text assets and keeps the player's persistent counters in PlayerPrefs.
 * Awake parses both documents before any lookup, so getUpgrade and getVariable work only after it
 * has run. getUpgrade picks an upgrade's level row using the level number stored in PlayerPrefs
 * under the upgrade's own name, and returns that row's attributes as floats. The money helpers
 * read and write the shared "money" key.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Xml;

public class DataContainer : MonoBehaviour
{
	public TextAsset upgradeData;
	private XmlDocument upgradeXml;
	
	public TextAsset variableData;
	private XmlDocument variableXml;
	
	public int turnNum;
	
	private void Awake()
	{
		Application.targetFrameRate = 24;
		upgradeXml = new XmlDocument();
		upgradeXml.LoadXml(upgradeData.text);
		variableXml = new XmlDocument();
		variableXml.LoadXml(variableData.text);
		initializePlayerPref();
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Counters are seeded only on first launch, which is detected by a missing money key. turnNum
	/// then counts this launch. From the second launch on, the kick and bounce tutorial keys exist,
	/// and from the third on the penguin keys do too; showTutorial skips any id that already has a
	/// key.
	/// </summary>
	private void initializePlayerPref()
	{
		if(!PlayerPrefs.HasKey("money"))
		{
			PlayerPrefs.SetInt("money", 0);
			PlayerPrefs.SetInt("maxDistance", 0);
			PlayerPrefs.SetInt("maxHeight", 0);
			PlayerPrefs.SetInt("maxSpeed", 0);
			PlayerPrefs.SetInt("turnNum", 0);
			PlayerPrefs.SetInt("upgradesBought", 0);
		}
		
		PlayerPrefs.SetInt("turnNum", PlayerPrefs.GetInt("turnNum")+1);
		if(PlayerPrefs.GetInt("turnNum") > 1)
		{
			PlayerPrefs.SetInt("tutorial_kick", 1);
			PlayerPrefs.SetInt("tutorial_kick_ready", 1);
			PlayerPrefs.SetInt("tutorial_bounce", 1);
			PlayerPrefs.SetInt("tutorial_bounce_ready", 1);
		}
		if(PlayerPrefs.GetInt("turnNum") > 2)
		{
			PlayerPrefs.SetInt("tutorial_penguin", 1);
			PlayerPrefs.SetInt("tutorial_penguin_ready", 1);
		}
	}
	
	public Dictionary<string, float> getUpgrade(string name)
	{
		XmlNode upgrade = upgradeXml.SelectNodes("upgrades/upgrade[@name='"+name+"']").Item(0);
		// The stored level indexes the level children in document order; a missing key means level
		// 0.
		XmlNode level = upgrade.SelectNodes("level").Item(PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name) : 0);
		
		Dictionary<string, float> variables = new Dictionary<string, float>();
		
		foreach (XmlAttribute attr in level.Attributes)
		{
			// The invariant culture makes a dot parse as the decimal mark whatever the device
			// locale.
			variables.Add(attr.Name, (float) Convert.ToDouble(attr.Value, System.Globalization.CultureInfo.InvariantCulture));
		}
		
		return variables;
	}
	
	public float getVariable(string name)
	{
		XmlNode variable = variableXml.SelectSingleNode("variables/variable[@name='"+name+"']");
		
		return (float) Convert.ToDouble(variable.Attributes.GetNamedItem("value").Value, System.Globalization.CultureInfo.InvariantCulture);
	}
	
	public int getCurrentMoney()
	{
		return PlayerPrefs.GetInt("money");
	}
	
	/// <summary>
	/// Writes back the current balance minus value, with no lower bound; e.g. 50 with value 20
	/// stores 30.
	/// </summary>
	public void substractMoney(int value)
	{
		PlayerPrefs.SetInt("money", getCurrentMoney() - value);
	}
		
}
