/*
 * Picks one achievement the player has not yet earned from an XML text asset, shows it in a popup,
 * and then uses progress reports from other components to decide whether it has been reached.
 * Awake parses the XML once into xmlDoc, and both Start and getTriggerByAchievementId read that
 * parsed copy. Start stores the chosen id, its reward value and, for countdown texts, a template,
 * and the check methods reuse that state to refresh the popup and call achieve. An earned
 * achievement is stored as a PlayerPrefs key named by its id, which keeps it out of later picks
 * and blocks a second award.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class AchievementsManager : MonoBehaviour {

    public LanguageManager languageManager;
    public TextAsset achievementsData;
    public AchievementPopup achievementPopup;

    /// <summary>
    /// Set by achieve to the value read for the achievement chosen in Start, and stays 0 until
    /// something is earned.
    /// </summary>
    public int achievementScore = 0;

    /// <summary>
    /// achieve and the check methods accept only this id or achievement_princess, and it stays null
    /// when Start picks nothing.
    /// </summary>
    private string currentAchievementId;
    private int currentTrigger;
    private int achievementValue;
    /// <summary>
    /// Countdown template with n$ and $n already filled in but c$, $c and s$ still present; an
    /// empty value means the chosen text has no countdown.
    /// </summary>
    private string currentAchievementText = string.Empty;

    private XmlDocument xmlDoc;

    void Awake() {
        xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(achievementsData.text);
    }

	void Start () {
        // mostrar um achievement
        // 1. Buscar o elemento no XML
        List<XmlNode> achievements = new List<XmlNode>();

        XmlNodeList achievementsNodes = xmlDoc.SelectNodes("achievements/achievement");
        for (int i = 0; i < achievementsNodes.Count; ++i) {
            // Candidates must not already be stored as a PlayerPrefs key, and achievement_princess
            // is left out of the random pick.
            if (!PlayerPrefs.HasKey(achievementsNodes.Item(i).Attributes.GetNamedItem("id").Value) && achievementsNodes.Item(i).Attributes.GetNamedItem("id").Value != "achievement_princess") {
                if (fulfilDependencies(achievementsNodes.Item(i))) {
                    achievements.Add(achievementsNodes.Item(i));
                }
            }
        }

        // Select a random achievement from the generated list
        if (achievements.Count > 0 && PlayerPrefs.GetInt("turnNum") > 1) {
            // Random.value can be exactly 1, so the floor can reach Count and the Min clamps it:
            // with 5 candidates and a value of 1.0, Floor gives 5 and the index becomes 4.
            int index = (int)Mathf.Min(Mathf.Floor(Random.value * achievements.Count), achievements.Count - 1);

            string id = achievements[index].Attributes.GetNamedItem("id").Value;
            string icon = achievements[index].Attributes.GetNamedItem("icon").Value;
            string text = languageManager.getText(achievements[index].Attributes.GetNamedItem("id").Value);

            string trigger = achievements[index].Attributes.GetNamedItem("trigger").Value;
            achievementValue = System.Convert.ToInt32(achievements[index].Attributes.GetNamedItem("value").Value);

            // Both orders of the marker become the trigger number, so "n$ trees" with trigger 20
            // reads "20 trees".
            text = text.Replace("n$", trigger);
            text = text.Replace("$n", trigger);

            // A c$ or $c marker makes this a countdown. The template is saved before it is filled,
            // so the check methods can later insert the amount still needed, and s$ becomes "s"
            // only when the trigger is above 1.
            if (text.IndexOf("c$") != -1 || text.IndexOf("$c") != -1) {
                currentAchievementText = text;
                currentTrigger = System.Convert.ToInt32(trigger);

                text = text.Replace("c$", trigger).Replace("s$", currentTrigger > 1 ? "s" : string.Empty);
                text = text.Replace("$c", trigger);
            }

            // guardar o ID atual
            currentAchievementId = id;

            if (achievementPopup != null) {
                achievementPopup.showAchievement(icon, text, achievementValue.ToString());
            }
        }else{
            // Se não tiver, esconder o popup-manager
            if (achievementPopup != null) {
                Destroy(achievementPopup.gameObject);
            }
        }
	}

    /// <summary>
    /// requireKey is a comma-separated list of PlayerPrefs keys. A missing or empty attribute means
    /// no dependency, and any one missing key rejects the node. Entries are used exactly as Split
    /// returns them.
    /// </summary>
    private bool fulfilDependencies(XmlNode node) {
        if (node.Attributes.GetNamedItem("requireKey") == null || node.Attributes.GetNamedItem("requireKey").Value == string.Empty) {
            return true;
        }

        string[] dependeciesList = node.Attributes.GetNamedItem("requireKey").Value.Split(new char[] { ',' });

        for (int i = 0; i < dependeciesList.Length; ++i) {
            if (!PlayerPrefs.HasKey(dependeciesList[i])) {
                return false;
            }
        }

        return true;
    }

    public void achieve(string id) {
        if (id == currentAchievementId || id == "achievement_princess") {
            // Returning here keeps a repeat call from completing the popup again or overwriting
            // achievementScore.
            if (PlayerPrefs.HasKey(id)) return;

            if (achievementPopup != null) {
                achievementPopup.complete();
            }

            // For achievement_princess this also takes the value of the achievement chosen in
            // Start, because achievementValue holds nothing else.
            achievementScore = achievementValue;

            PlayerPrefs.SetString(id, "true");
        }
    }

    // O 'Check' faz com que o trigger só seja acionado quando o valor bater com o especificado no XML, vai ser bom nos situações de 
    // menos graduais como "Plantar 20 árvores"
    public bool checkAchivement(string id, int value, bool trigger = true) {
        // value is the current count, and the goal is reached once it equals or passes the XML
        // trigger; passing trigger as false tests the goal without awarding it.
        if (id == currentAchievementId || id == "achievement_princess") {
            if (!PlayerPrefs.HasKey(id)) {
                if (achievementPopup != null && currentAchievementText != string.Empty && id != "achievement_princess") {
                    // The popup shows how many remain, never fewer than 1: with a trigger of 20
                    // and a value of 7 it shows 13, and at 25 it shows 1 while this call awards
                    // the achievement.
                    int remainingToAchieve = Mathf.Max(currentTrigger - value, 1);
                    achievementPopup.updateText(currentAchievementText.Replace("c$", remainingToAchieve.ToString()).Replace("s$", remainingToAchieve > 1 ? "s" : string.Empty));
                }

                // An unknown id yields int.MaxValue, so this test then never passes.
                if (value >= getTriggerByAchievementId(id)) {
                    if (trigger) {
                        achieve(id);
                    }

                    return true;
                }
            }
        }

        return false;
    }

    public bool checkAchivementByEquality(string id, int value, bool trigger = true) {
        if (id == currentAchievementId || id == "achievement_princess") {
            if (!PlayerPrefs.HasKey(id)) {
                if (achievementPopup != null && currentAchievementText != string.Empty && id != "achievement_princess") {
                    int remainingToAchieve = Mathf.Max(currentTrigger - value, 1);
                    // Unlike checkAchivement, this fills $c as well as c$ and leaves any s$ in
                    // place.
                    achievementPopup.updateText(currentAchievementText.Replace("c$", remainingToAchieve.ToString()).Replace("$c", remainingToAchieve.ToString()));
                }

                // Only an exact hit counts, so overshooting the trigger never awards this goal.
                if (value == getTriggerByAchievementId(id)) {
                    if (trigger) {
                        achieve(id);
                    }

                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Linear scan of the parsed XML that skips nodes without an id; the trigger attribute must
    /// parse as an integer.
    /// </summary>
    public int getTriggerByAchievementId(string id) {
        XmlNode node = null;
        foreach (XmlNode candidate in xmlDoc.SelectNodes("achievements/achievement")) {
            XmlNode idAttribute = candidate.Attributes.GetNamedItem("id");
            if (idAttribute != null && idAttribute.Value == id) {
                node = candidate;
                break;
            }
        }
        if (node == null) return int.MaxValue;

        return System.Convert.ToInt32(node.Attributes.GetNamedItem("trigger").Value);
    }
}
