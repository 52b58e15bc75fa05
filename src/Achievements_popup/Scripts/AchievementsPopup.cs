/*
 * Builds the achievements screen from an XML asset. Each achievement node becomes a button in a
 * grid. The button gets its localized tip, icons suffixed "_off" unless PlayerPrefs holds a key
 * equal to its id, and a star sprite unless the node is marked unique. Nodes with eol="true" end a
 * row and add a divider line. A click shows that button's tip in the description field, and Update
 * then eases the field's container toward y = -256.
 */
using UnityEngine;
using System;
using System.Xml;
using Mathf = UnityEngine.Mathf;

public class AchievementsPopup : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject achievementButton;
	public UnityEngine.GameObject achievementLine;

	public AchievementsManager achievementsManager;
	public LanguageManager languageManager;

	public UnityEngine.TextAsset achievementData;
	public UnityEngine.TextMesh achievementDescriptionTextField;

	private System.Xml.XmlDocument xmlDoc;
	private UnityEngine.Transform container;
	private UnityEngine.Transform descriptionContainer;
	private bool tooltipFilled = false;
	
	// Use this for initialization
	private void Start()
	{
		xmlDoc = new System.Xml.XmlDocument();
		// With no resolver, external entities and DTDs referenced by the XML are not fetched.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(achievementData.text);
		createAchievements();

		descriptionContainer = achievementDescriptionTextField.transform.parent;

		SoundManager.Instance.playSound("achievementsScreen", audio);
		
		languageManager.changeFont(achievementDescriptionTextField);
	}

	private void createAchievements()
	{
		container = transform.FindChild("AchievementsItems").transform.FindChild("Items");

		// Local position of the first button; columns are 106 apart and rows 126.66 apart.
		float originalX = -159;
		float originalY = 142.5f;
		
		// linha is the column inside the current row, linhas the number of rows already closed by
		// eol.
		int linha = 0;
		int linhas = 0;

		foreach (XmlNode node in xmlDoc.SelectNodes("achievements/achievement"))
		{
			// id, icon and trigger are required: a missing attribute makes GetNamedItem return
			// null and reading Value throws.
			string id = node.Attributes.GetNamedItem("id").Value;
			string icon = node.Attributes.GetNamedItem("icon").Value;
			// The star sprite depends on the column, e.g. column 0 uses "achievements_stars0001"
			// and column 2 "achievements_stars0003".
			string starsIcon = "achievements_stars000"+(linha+1);
			
			string tip = languageManager.getText(id);
			string trigger = node.Attributes.GetNamedItem("trigger").Value;
			// Both orders of each placeholder are replaced with the trigger value.
			tip = tip.Replace("n$", trigger);
			tip = tip.Replace("$n", trigger);
			tip = tip.Replace("c$", trigger);
			tip = tip.Replace("$c", trigger);
			// Plural suffix: trigger "5" turns "s$" into "s", trigger "1" removes it; a
			// non-numeric trigger makes Convert.ToInt32 throw.
			tip = tip.Replace("s$", Convert.ToInt32(trigger) > 1 ? "s" : string.Empty);

			if(!PlayerPrefs.HasKey(id))
			{
				icon += "_off";
				starsIcon += "_off";
			}
			
			UnityEngine.GameObject button = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(achievementButton);
			button.transform.parent = container;
			// Example: linha 2, linhas 1 gives x = -159 + 212 = 53 and y = 142.5 - 126.66 = 15.84.
			button.transform.localPosition = new UnityEngine.Vector3(originalX + linha*106, originalY - linhas*126.66f, -.5f);
			button.GetComponent<AchievementButton>().tip = tip;
			button.GetComponent<AchievementButton>().clickSignal += onButtonClick;

			exSprite iconSprite = button.GetComponent<exSprite>();
			int index = iconSprite.atlas.GetIndexByName(icon);
			iconSprite.SetSprite(iconSprite.atlas, index, false);
			
			UnityEngine.GameObject stars = button.transform.Find("stars").gameObject;
			// Unique achievements hide their stars entirely instead of showing a star sprite.
			if(node.Attributes.GetNamedItem("unique") != null && node.Attributes.GetNamedItem("unique").Value == "true")
			{
				stars.active = false;
			}else
			{
				exSprite starsSprite = stars.GetComponent<exSprite>();
				int index2 = starsSprite.atlas.GetIndexByName(starsIcon);
				starsSprite.SetSprite(starsSprite.atlas, index2, false);
			}
			
			linha++;
			
			if(node.Attributes.GetNamedItem("eol") != null && node.Attributes.GetNamedItem("eol").Value == "true")
			{
				UnityEngine.GameObject line = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(achievementLine);
				line.transform.parent = container;
				// The divider sits 63 units, half a row, below the row just closed.
				line.transform.localPosition = new UnityEngine.Vector3(-5, originalY - linhas*126.66f - 63, -0.5f);
				linha = 0;
				linhas++;
			}
		}

		// Only rows closed by eol are counted, and the scroller receives that count minus 3, which
		// is negative when fewer than three rows were closed.
		transform.FindChild("AchievementsItems").GetComponent<AchievementsScroller>().lines = linhas - 3;
		transform.FindChild("AchievementsItems").GetComponent<AchievementsScroller>().lineHeight = 126.66f;
		transform.FindChild("AchievementsItems").GetComponent<exSoftClip>().UpdateClipList();
	}
	
	// Update is called once per frame
	private void Update()
	{
		if(tooltipFilled)
		{
			// Each frame moves the container 5 × deltaTime of the remaining gap. At 60 fps,
			// starting from y = 0, the first step reaches about -21.3.
			float newValue = descriptionContainer.localPosition.y + (-256 - descriptionContainer.localPosition.y)*UnityEngine.Time.deltaTime * 5;
			descriptionContainer.localPosition = new UnityEngine.Vector3(descriptionContainer.localPosition.x, newValue, descriptionContainer.localPosition.z);
		}
	}

	private void onButtonClick(string tip)
	{
		achievementDescriptionTextField.text = tip;
		tooltipFilled = true;
	}
}
