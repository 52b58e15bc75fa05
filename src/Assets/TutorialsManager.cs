/*
 * Shows each tutorial popup at most once per saved profile, using a PlayerPrefs key named by the
 * tutorial id as the shown flag. showTutorial replaces any popup on screen and creates a new one
 * from the prefab. It fills the popup's delay, stop flag, icon and audio source from the
 * tutorial's XML row, places it in the top or bottom-right container, and sets its localized text
 * and title.
 */
using UnityEngine;
using System.Xml;

public class TutorialsManager : MonoBehaviour
{
	public LanguageManager languageManager;
	public TextAsset tutorialsData;
	public GameObject tutorialPopup;
	public GameObject bottomRightContainer;
	public GameObject topContainer;
	public PlayerAI player;
	
	private XmlDocument xmlDoc;
	
	private TutorialPopup _currentTutorialPopup;
	
	private void Awake()
	{
		xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(tutorialsData.text);
	}
	
	public void showTutorial(string id)
	{
		// Any existing key suppresses the tutorial, including keys that DataContainer sets on
		// later launches.
		if(!PlayerPrefs.HasKey(id))
		{
			// Only one popup is shown at a time, so the previous one is told to exit first.
			if(_currentTutorialPopup)
			{
				_currentTutorialPopup.exit();
			}
			XmlNode tutorial = xmlDoc.SelectNodes("tutorials/tutorial[@id='"+id+"']").Item(0);
			GameObject go = (GameObject) Instantiate(tutorialPopup);
			_currentTutorialPopup = go.GetComponent<TutorialPopup>();
			_currentTutorialPopup.delayTime = float.Parse(tutorial.Attributes.GetNamedItem("delay").Value, System.Globalization.CultureInfo.InvariantCulture);
			_currentTutorialPopup.stopsGameplay = tutorial.Attributes.GetNamedItem("stop").Value == "true";
			_currentTutorialPopup.tutorialKey = id;
			_currentTutorialPopup.setIcon(tutorial.Attributes.GetNamedItem("icon").Value);
			_currentTutorialPopup.audioSource = player.audio;
			
			// A position attribute selects the top container and is passed on to the popup;
			// without it the popup goes bottom right.
			if(tutorial.Attributes.GetNamedItem("position") != null)
			{
				go.transform.parent = topContainer.transform;
				_currentTutorialPopup.setPosition(tutorial.Attributes.GetNamedItem("position").Value);
			}
			else
			{
				go.transform.parent = bottomRightContainer.transform;
			}
			
			// Fonts are switched after the text is set, so Arabic gets its own font.
			TextMesh text = go.transform.FindChild("Text").GetComponent<TextMesh>();
			text.text = languageManager.getText(id);
			languageManager.changeFont(text);
			TextMesh title = go.transform.FindChild("Title").GetComponent<TextMesh>();
			title.text = languageManager.getText("tutorial_title");
			languageManager.changeFont(title);
			
			// The tutorial is marked as shown as soon as it is created, not when it is dismissed.
			PlayerPrefs.SetString(id, "true");
			
		}
	}
}
