/*
 * Spawns the game's popups and the launch cutscene as children of container and hands each one the
 * references it needs. A player crash opens the summary, and the kicker's kickSignal plays the
 * super kick cut. The summary, upgrades popup and upgrades button receive this manager so they can
 * call back. isMoneyOnScreen makes the "MoneyIn" and "MoneyOut" animations play only when the
 * money panel's shown state actually changes.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour
{
	public GameObject container;
	public GameObject player;
	public GameObject launcher;

	public GameObject moneyContainer;

	public AchievementsManager achievementsManager;
	public LanguageManager languageManager;
	public DataContainer dataContainer;
	public BeesCounter enemiesCounter;
	public TutorialsManager tutorialsManager;
	public GameObject upgradePopup;
	public float upgradesPosition;
	public GameObject achievementsPopup;
	public float achievementsPosition;
	public GameObject summaryPopup;
	public float summaryPosition;
	public GameObject launchCut;
	public float launchCutPosition;
	public GameObject hud;
	
	/// <summary>
	/// Whether the money panel is currently shown; guards against replaying its in or out
	/// animation.
	/// </summary>
	private bool isMoneyOnScreen = false;
	
	private void Start()
	{
		player.GetComponent<FinnScript>().crashSignal += showSummaryPopup;
		launcher.GetComponent<KickerLaunch>().kickSignal += showSuperKickCut;
	}
	
	public void showAchievementsPopup()
	{
		// The achievements popup hides the money panel if it is showing.
		if(isMoneyOnScreen)
			moneyContainer.animation.Play("MoneyOut");

		isMoneyOnScreen = false;

		GameObject p = GameObject.Instantiate(achievementsPopup, container.transform.position, Quaternion.identity) as GameObject;

		p.GetComponent<AchievementsPopup>().achievementsManager = achievementsManager;
		p.GetComponent<AchievementsPopup>().languageManager = languageManager;

		// Parenting keeps the spawn's world position; the z offset then places each popup at its
		// own depth.
		p.transform.parent = container.transform;
		p.transform.position += new Vector3(0, 0, achievementsPosition);

		// Walks the fixed child path HUB/ScreenAlignerBL/UpgradesButton; renaming any of these
		// objects breaks the lookup.
		p.transform.FindChild("HUB").transform.FindChild("ScreenAlignerBL").transform.FindChild("UpgradesButton").GetComponent<UpgradesButton>().popupManager = this;
	}
	
	public void showSummaryPopup()
	{
		// Restores normal time in case the crash happened with the time scale changed.
		Time.timeScale = 1;
		hud.animation.Play();
		
		if(!isMoneyOnScreen)
			moneyContainer.animation.Play("MoneyIn");

		isMoneyOnScreen = true;

		// The money value text needs the current language's font before the summary shows it.
		languageManager.changeFont(moneyContainer.transform.Find("Value").GetComponent<TextMesh>());

		GameObject p = GameObject.Instantiate(summaryPopup,container.transform.position,Quaternion.identity) as GameObject;
		
		p.GetComponent<SummaryPopup>().languageManager = languageManager;
		p.GetComponent<SummaryPopup>().dataContainer = dataContainer;
		p.GetComponent<SummaryPopup>().popupManager = this;
		p.GetComponent<SummaryPopup>().playerScript = player.GetComponent<FinnScript>();
		// The money display is the first TextMesh found under moneyContainer.
		p.GetComponent<SummaryPopup>().currentMoney = moneyContainer.GetComponentInChildren<TextMesh>();
		p.GetComponent<SummaryPopup>().enemiesCounter = enemiesCounter;
		p.GetComponent<SummaryPopup>().achievementsManager = achievementsManager;
		p.GetComponent<SummaryPopup>().tutorialsManager = tutorialsManager;


		p.transform.parent = container.transform;
		p.transform.position += new Vector3(0,0,summaryPosition);
	}
	
	public void showUpgradesPopup()
	{
		if(!isMoneyOnScreen)
			moneyContainer.animation.Play("MoneyIn");

		isMoneyOnScreen = true;

		GameObject p = GameObject.Instantiate(upgradePopup,container.transform.position,Quaternion.identity) as GameObject;
		
		p.GetComponent<UpgradesPopup>().dataContainer = dataContainer;
		p.GetComponent<UpgradesPopup>().achievementsManager = achievementsManager;
		p.GetComponent<UpgradesPopup>().languageManager = languageManager;
		p.GetComponent<UpgradesPopup>().currentMoney = moneyContainer.GetComponentInChildren<TextMesh>();
		p.GetComponent<UpgradesPopup>().tutorialsManager = tutorialsManager;
		p.GetComponent<UpgradesPopup>().popupManager = this;
		
		p.transform.parent = container.transform;
		p.transform.position += new Vector3(0,0,upgradesPosition);
	}
	
	public void showSuperKickCut()
	{
		// The cut gets no references; it is only placed at its depth and has its sound played.
		GameObject p = GameObject.Instantiate(launchCut,container.transform.position,Quaternion.identity) as GameObject;
		
		p.transform.parent = container.transform;
		p.transform.position += new Vector3(0,0,launchCutPosition);
		
		//Sonido de invocacion
		SoundManager.Instance.playFreeSound("puntAni",p.transform.position);
	}
}
