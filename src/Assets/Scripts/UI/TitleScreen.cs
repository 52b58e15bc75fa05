/*
 * Drives the title screen. Start localises the two button labels and wires the buttons and the
 * new-game confirmation popup. It hides Continue when there is no "money" key, treating that key
 * as the sign of saved progress. Continue and a confirmed new game set nextScreen and play the
 * outro animation. exitScreen then loads whatever nextScreen holds, so it must run only after one
 * of them has set it. buttonsEnable blocks Continue and New Game while the confirmation popup is
 * open.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class TitleScreen : MonoBehaviour
{
    public string outroAnimationName = "IntroOut";

	public NewGamePopup newGamePopup;
	public CommonButton continueButton;
	public CommonButton musicButton;
	public CommonButton newGameButton;
	public CommonButton menuButton;
	public CommonButton moreButton;
	public TextMesh continueText;
	public TextMesh newGameText;
	
	/// <summary>
	/// Scene chosen by the last accepted action; it stays null until Continue or a confirmed new
	/// game sets it.
	/// </summary>
	private string nextScreen;
    private bool buttonsEnable = true;
	public LanguageManager languageManager;

	// Use this for initialization
	void Start()
	{
		this.continueText.text = languageManager.getText("continue_button");
		this.languageManager.changeFont(this.continueText);
		this.newGameText.text = languageManager.getText("new_game_button");
		this.languageManager.changeFont(this.newGameText);
		
        this.continueButton.clickSignal += new CommonButton.ClickDelegator(this.onContinueButtonClick);
        this.musicButton.clickSignal += new CommonButton.ClickDelegator(this.onMusicButtonClick);
        this.newGameButton.clickSignal += new CommonButton.ClickDelegator(this.onNewGameButtonClick);
		
		// The Menu and More buttons are optional; the Unity null check skips the wiring when they
		// are not assigned.
		if (this.menuButton) 
		{
        	this.menuButton.clickSignal += new CommonButton.ClickDelegator(this.onMenuClick);
		}
		
		if (this.moreButton)
		{
			this.moreButton.clickSignal += new CommonButton.ClickDelegator(this.onMoreClick);
		}
		
        this.newGamePopup.yesSignal += new NewGamePopup.YesDelegator(this.onNewGameAccept);
        this.newGamePopup.noSignal += new NewGamePopup.NoDelegator(this.onNewGameCancel);
		
		if (PlayerPrefs.HasKey("money") == false)
		{
			this.continueButton.gameObject.active = false;
			// Both the button object and its "text" child are deactivated.
			this.continueButton.transform.FindChild("text").gameObject.active = false;
		}
        
        MessageSender.Send("BGO_APP_PAGEVIEW", "Home", "Home", string.Empty, "AYAKM", "CN");
    }

    void Update()
    {
        // R resets the platform achievements, wipes all PlayerPrefs and reloads the current scene,
        // so the title screen rebuilds as on a first launch. The reset callback's result is
        // ignored.
        if (Input.GetKeyDown(KeyCode.R))
        {
            // Clear Cloud Achievements
            GameCenterPlatform.ResetAllAchievements((bool result) => 
            {
            });
            
            PlayerPrefs.DeleteAll();
            Application.LoadLevel(Application.loadedLevelName);
        }
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    
    /// <summary>
    /// Deletes every saved key, including money, upgrade levels and records, before the intro scene
    /// is chosen. It does not check buttonsEnable, because it is reached either from the popup or
    /// directly when there is no save.
    /// </summary>
    private void onNewGameAccept()
    {
        PlayerPrefs.DeleteAll();
        MessageSender.Send("Click", "New Game", "Home or Game", string.Empty, "AYAKM", "CN");
		
		this.nextScreen = "GameIntroComic";
		this.animation.Play(this.outroAnimationName);
    }

    private void onNewGameCancel()
    {
        // The popup's No answer is the only place the buttons are re-enabled.
        this.buttonsEnable = true;
    }

    private void onContinueButtonClick(CommonButton button)
    {
        if (this.buttonsEnable == true)
        {
            MessageSender.Send("Click", "Continue", "Home or Game", string.Empty, "AYAKM", "CN");

            this.nextScreen = "GameWorldPreloader";
            this.animation.Play(this.outroAnimationName);
        }
    }

    private void onMusicButtonClick(CommonButton button)
    {
        if (this.buttonsEnable == true)
        {
        }
    }

    private void onNewGameButtonClick(CommonButton button)
    {
        if (this.buttonsEnable == true)
        {
            // With no save there is nothing to lose, so the confirmation is skipped.
            if (PlayerPrefs.HasKey("money") == false)
            {
                this.onNewGameAccept();
            }
            else
            {
                // The buttons stay blocked while the popup is up. After Yes, the outro runs and
                // they are not re-enabled.
                this.buttonsEnable = false;
                this.newGamePopup.show();
            }
        }
    }
	
	private void onMenuClick(CommonButton button)
	{
		Application.LoadLevel("CNMenu");
	}
    
    private void onMoreClick(CommonButton button)
    {
        // Opens an external page only when some network is reachable, and only for the two zones
        // checked; any other zone does nothing.
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            if(AvailableFeature.CURRENT_ZONE == AvailableFeature.USA)
            {
                Application.OpenURL("http://itunes.apple.com/us/artist/example-studio/id000000000?mt=8");
            }
            else if(AvailableFeature.CURRENT_ZONE == AvailableFeature.LATAM)
            {
                Application.OpenURL("http://event.studio-la.example/event/moregames/index.html");
            }
        }
    }

    /// <summary>
    /// Loads the chosen scene, then asks Unity to unload assets that are no longer referenced.
    /// </summary>
    public void exitScreen()
    {
        Application.LoadLevel(this.nextScreen);
        Resources.UnloadUnusedAssets();
    }
}
