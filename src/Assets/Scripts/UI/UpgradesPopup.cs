/*
 * Builds and runs the upgrades screen from the XML in upgradeData. Start parses it, creates one
 * UpgradeButton per upgrade element and shows the current money. Each button's level is saved in
 * PlayerPrefs under the upgrade's name, and its price comes from the level element at that index.
 * A buyable click subtracts the price, saves the new level, bumps "upgradesBought" and reads the
 * next price. It then re-checks every button's affordability, the maxed flags and the extra items
 * panel.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class UpgradesPopup : MonoBehaviour
{
	public AchievementsManager achievementsManager;
	public DataContainer dataContainer;
	public LanguageManager languageManager;
	public PopupManager popupManager;
	public TutorialsManager tutorialsManager;
	
	public TextAsset upgradeData;
	public CommonButton achievementsButton;
	public TextMesh currentMoney;
	public GameObject upgradeButton;
	
	/// <summary>
	/// Kept after Start so clicks can look up an upgrade's level prices by name.
	/// </summary>
	private XmlDocument xmlDoc;
    private List<UpgradeButton> upgradeButtons;
	private bool extraItemsShowed;

	// Use this for initialization
	void Start()
	{
		this.tutorialsManager.showTutorial("tutorial_upgrades");
		
        // The list and the parsed document must exist before createUpgradeButtons runs.
        this.upgradeButtons = new List<UpgradeButton>();

        this.xmlDoc = new XmlDocument();
        this.xmlDoc.LoadXml(this.upgradeData.text);
		
		this.achievementsButton.clickSignal += new CommonButton.ClickDelegator(this._onAchievementsButtonClick);

        this.createUpgradeButtons();
		
		this.showExtras();
        this.setCurrentMoney(this.dataContainer.getCurrentMoney());
        SoundManager.Instance.playSound("upgradeScreen", this.audio);
        
        MessageSender.Send("BGO_APP_PAGEVIEW", "Game Backpacks", "Game", string.Empty, "AYAKM", "CN");
	}
	
	private void _onAchievementsButtonClick(CommonButton target)
    {
		// Unsubscribing first stops a second click from repeating the transition.
		this.achievementsButton.clickSignal -= this._onAchievementsButtonClick;
        this.animation.Play("UpgradesOut");
		this.hideExtras();
        this.popupManager.showAchievementsPopup();
    }
	
	/// <summary>
	/// Expects upgrades/upgrade elements with name, lockTitle, title, icon, order and container
	/// attributes, and child level elements that each carry a value attribute.
	/// </summary>
	private void createUpgradeButtons()
	{
		Vector3 initialPosition = new Vector3(-140, 170, 0);
			    
		foreach(XmlNode xmlNode in this.xmlDoc.SelectNodes("upgrades/upgrade")) 
        {
			
            var upgradeName = xmlNode.Attributes.GetNamedItem("name").Value;
			var lockTitle = this.languageManager.getText(xmlNode.Attributes.GetNamedItem("lockTitle").Value);
			var title = this.languageManager.getText(xmlNode.Attributes.GetNamedItem("title").Value);
            var iconName = xmlNode.Attributes.GetNamedItem("icon").Value;
            var order = Convert.ToInt16(xmlNode.Attributes.GetNamedItem("order").Value);

            var newButton = (GameObject)Instantiate(this.upgradeButton);
            newButton.transform.parent = this.transform.FindChild(xmlNode.Attributes.GetNamedItem("container").Value);
            // Lays buttons out in rows of three from (-140, 170), 140 apart across and 170 apart
            // down. Order 4 lands in column 1, row 1, at (0, 0). order is an integer, so order / 3
            // already truncates.
            newButton.transform.localPosition = initialPosition + new Vector3(140 * (order % 3), -170 * Mathf.Floor(order / 3), 0);
            // The object name is the key used later for the XPath lookup and for the saved level.
            newButton.name = upgradeName;
			
            var upgradeScript = newButton.GetComponent<UpgradeButton>();
            // The number of level elements sets maxLevel, so four elements make 3 the top level.
            upgradeScript.setMaxLevel(xmlNode.SelectNodes("level").Count);
            // A missing key gives level 0.
            upgradeScript.setLevel(PlayerPrefs.GetInt(upgradeName));
			upgradeScript.setLockTitle(lockTitle);
            upgradeScript.setTitle(title);
            upgradeScript.setIcon(iconName);
			
			this.languageManager.changeFont(upgradeScript.transform.Find("lockTitle").GetComponent<TextMesh>());
			this.languageManager.changeFont(upgradeScript.transform.Find("title").GetComponent<TextMesh>());
			this.languageManager.changeFont(upgradeScript.transform.Find("priceFrame").Find("price").GetComponent<TextMesh>());
			

			// The price shown at level L is the value of level element L, the cost of going from L
			// to L + 1.
			XmlNode priceNode = xmlNode.SelectNodes("level").Item(PlayerPrefs.GetInt(upgradeName));
            var price = Convert.ToInt32(priceNode.Attributes.GetNamedItem("value").Value);

            upgradeScript.setCurrentPrice(price);
            upgradeScript.clickSignal += this.onUpgradeButtonClick;
            upgradeScript.setBuyable(price <= this.dataContainer.getCurrentMoney());

            this.upgradeButtons.Add(upgradeScript);
        }
		
		this.checkIfAllThePowerupsAreActived();
		this.checkIfAllThePowerupsAreMaxed();
	}

    private void onUpgradeButtonClick(UpgradeButton button, int level, bool buyable)
    {

        if (buyable == true)
        {
            SoundManager.Instance.playSound("buy", this.audio);
            // The XPath query is built from the button's object name, so that name must match the
            // upgrade's name attribute.
            XmlNode buttonNode = this.xmlDoc.SelectNodes("upgrades/upgrade[@name='" + button.gameObject.name + "']").Item(0);

            // Subtracts the price still stored on the button, before setCurrentPrice replaces it.
            // Going from level 1 to 2 charges element 1's value and then shows element 2's.
            this.dataContainer.substractMoney(button.getCurrentPrice());

            XmlNode priceNode = buttonNode.SelectNodes("level").Item(level);
            var price = Convert.ToInt32(priceNode.Attributes.GetNamedItem("value").Value);

            button.setCurrentPrice(price);
            PlayerPrefs.SetInt(button.gameObject.name, level);
            PlayerPrefs.SetInt("upgradesBought", PlayerPrefs.GetInt("upgradesBought") + 1);

            // Every button is re-checked because the balance has dropped.
            foreach (var upgradeButton in this.upgradeButtons)
            {
                upgradeButton.setBuyable(upgradeButton.getCurrentPrice() <= this.dataContainer.getCurrentMoney());
            }

            this.setCurrentMoney(this.dataContainer.getCurrentMoney());

            this.checkIfAllThePowerupsAreActived();
			this.checkIfAllThePowerupsAreMaxed();
			this.showExtras();
        }
        else
        {
            SoundManager.Instance.playSound("cantBuy", this.audio);
        }
    }

    private void setCurrentMoney(int value)
    {
        this.currentMoney.text = value.ToString();
    }

    private void checkIfAllThePowerupsAreActived()
    {
        foreach (var upgradeButton in this.upgradeButtons)
        {
            if (upgradeButton.isActive() == false)
            {
                return;
            }
        }
    }
    
    /// <summary>
    /// Sets "&lt;name&gt;Maxed" the first time a button is seen at its top level. Otherwise it sets
    /// "&lt;name&gt;&lt;level&gt;" the first time the button is seen at a level above 0. If every
    /// button is maxed, UPGRADES is reported on every call, and an empty list counts as all maxed.
    /// </summary>
    private void checkIfAllThePowerupsAreMaxed()
    {
		var maxed = true;
		
        foreach (var upgradeButton in this.upgradeButtons)
        {
			if (upgradeButton.isMaxed() == true && PlayerPrefs.HasKey(upgradeButton.gameObject.name + "Maxed") == false)
			{
				PlayerPrefs.SetInt(upgradeButton.gameObject.name + "Maxed", 1);
			}
			else if (upgradeButton.getLevel() > 0 && PlayerPrefs.HasKey(upgradeButton.gameObject.name + upgradeButton.getLevel()) == false)
			{
				PlayerPrefs.SetInt(upgradeButton.gameObject.name + upgradeButton.getLevel(), 1);
			}
			
            if (upgradeButton.isMaxed() == false)
            {
				maxed = false;
            }
        }
		
		if (maxed == true)
		{
			GCAchievements.report(GCAchievements.UPGRADES);
		}
    }
	
	private void showExtras()
	{
		// The extras slide in once 45 purchases have been made in total across sessions, and
		// extraItemsShowed stops this popup from playing that twice. The first unlock ever plays a
		// sound and the fast animation and sets "extraUnlocked"; later visits use the regular
		// animation.
		if (PlayerPrefs.GetInt("upgradesBought") >= 45 && this.extraItemsShowed == false)
		{
			if (PlayerPrefs.HasKey("extraUnlocked") == false)
			{
				SoundManager.Instance.playFreeSound("lordMonoUnlock", this.transform.position);
				this.transform.FindChild("ExtraItems").animation.Play("ExtraUpgradeFastIn");
				PlayerPrefs.SetInt("extraUnlocked", 1);
			}
			else
			{
				this.transform.FindChild("ExtraItems").animation.Play("ExtraUpgradeIn");
			}
			this.extraItemsShowed = true;
		}
	}
	
	private void hideExtras()
	{
		// Plays the out animation only if the extras were shown.
		if (this.extraItemsShowed == true)
		{
			this.transform.FindChild("ExtraItems").animation.Play("ExtraUpgradeOut");
		}
	}
}
