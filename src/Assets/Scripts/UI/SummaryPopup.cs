/*
 * Builds the end-of-run summary. Start reads the player's distance, max height and max velocity,
 * plus the enemy tally with the achievement score added. It shows these raw values, scales them by
 * the multipliers and compares each scaled value with a stored best in PlayerPrefs, hiding the
 * medal of any stat that did not beat it. The scaled stats are summed into a total that is added
 * to the saved money at once. The score labels start at zero, and countScore later counts them up
 * one after another. onContinueClick sets exiting, shows the final money and opens the upgrades
 * popup.
 */
using System.Collections;
using UnityEngine;

public class SummaryPopup : MonoBehaviour
{
	public float distanceMult = 1.0f;
	public float heightMult = 1.0f;
	public float velocityMult = 1.0f;
	public float enemiesMult = 1.0f;
	
	public TutorialsManager tutorialsManager;
	public DataContainer dataContainer;
	public PopupManager popupManager;
	public LanguageManager languageManager;
	public FinnScript playerScript;
	public exSpriteFont continueButtonLabel;
	public BeesCounter enemiesCounter;
	public AchievementsManager achievementsManager;
	
	public TextMesh totalLabel;
	public TextMesh currentMoney;
	public TextMesh distance;
	public TextMesh maxVelocity;
	public TextMesh maxHeight;
	public TextMesh maxStars;
	public TextMesh distanceScore;
	public TextMesh maxVelocityScore;
	public TextMesh maxHeightScore;
	public TextMesh maxStarsScore;
	public TextMesh totalScore;
	public CommonButton continueButton;
	public GameObject finnMark;
	public GameObject distanceMedal;
	public GameObject maximunHeightMedal;
	public GameObject maximunSpeedMedal;
	public GameObject maximunEnemiesMedal;
	
	/// <summary>
	/// These first hold the raw stats divided by ten. From the multiplier step on, they hold the
	/// scaled scores that are compared, saved and counted up.
	/// </summary>
	private int distanceValue;
	private int maxHeightValue;
	private int maxVelocityValue;
	private int maxStarsValue;
	private int totalValue;
	private int currentMoneyValue;
	private bool exiting;

	// Use this for initialization
	void Start ()
	{
		totalLabel.text = languageManager.getText("total_label");
		
		tutorialsManager.showTutorial("tutorial_summary");
		
        this.continueButton.clickSignal += new CommonButton.ClickDelegator(this.onContinueClick);

		this.languageManager.changeFont(this.distance);
		this.languageManager.changeFont(this.maxHeight);
		this.languageManager.changeFont(this.maxVelocity);
		this.languageManager.changeFont(this.maxStars);
		this.languageManager.changeFont(this.totalLabel);
		
		this.languageManager.changeFont(this.distanceScore);
		this.languageManager.changeFont(this.maxHeightScore);
		this.languageManager.changeFont(this.maxVelocityScore);
		this.languageManager.changeFont(this.maxStarsScore);
		this.languageManager.changeFont(this.totalScore);
		
		// Position x is divided by 10 and truncated, so x = 1234.5 gives 123. maxHeight and
		// maxVelocity use integer division, so 59 becomes 5.
		this.distanceValue = (int)(this.playerScript.transform.position.x / 10);
		this.maxHeightValue = this.playerScript.maxHeight / 10;
		this.maxVelocityValue = this.playerScript.maxVelocity / 10;
		// The stars stat adds achievementsManager.achievementScore to the enemy tally, so it can
		// exceed the enemy count alone.
		this.maxStarsValue = this.enemiesCounter.count + this.achievementsManager.achievementScore;

        // The labels show the unscaled values; only the score columns use the multipliers.
        this.distance.text = this.distanceValue.ToString();
        this.maxHeight.text = this.maxHeightValue.ToString();
        this.maxVelocity.text = this.maxVelocityValue.ToString();
        this.maxStars.text = this.maxStarsValue.ToString();
		
		// Each product is truncated again, so with distanceMult 1.5 the value 123 becomes 184.
		this.distanceValue = (int)(this.distanceValue * this.distanceMult);
		this.maxHeightValue = (int)(this.maxHeightValue * this.heightMult);
		this.maxVelocityValue = (int)(this.maxVelocityValue * this.velocityMult);
		this.maxStarsValue = (int)(this.maxStarsValue * this.enemiesMult);
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so any positive stat counts as a record
		// on the first run. Records are stored in their scaled form.
		if (this.distanceValue > PlayerPrefs.GetInt("maxDistance"))
		{
			PlayerPrefs.SetInt("maxDistance", this.distanceValue);
            PlayerPrefs.SetFloat("recordDistance", this.playerScript.transform.position.x);
            
            if(AvailableFeature.hasGameCenter() == true && 
               Social.localUser.authenticated == true) 
            {
                // Dividing by the multiplier brings the leaderboard value back near the raw stat,
                // but the two truncations can lose one: 184 / 1.5 = 122.67 reports 122, not 123. A
                // report is sent only when the feature is available and the local user is
                // authenticated.
                Social.ReportScore((long)(this.distanceValue / this.distanceMult), "SJFDistance", (bool success) => {
                    // handle success or failure
                    Debug.Log(success ? "Reported score successfully" : "Failed to report score");
                });
            }
		}
		else
		{
			// Without a new record the medal is hidden; a record leaves the medal as the scene set
			// it.
			this.distanceMedal.active = false;
		}
		
		if (this.maxHeightValue > PlayerPrefs.GetInt("maxHeight"))
		{
			PlayerPrefs.SetInt("maxHeight", this.maxHeightValue);
            
            if(AvailableFeature.hasGameCenter() == true && 
               Social.localUser.authenticated == true) 
            {
				Social.ReportScore((long)(this.maxHeightValue / this.heightMult), "SJFHeight", (bool success) => {
                    // handle success or failure
                    Debug.Log(success ? "Reported score successfully" : "Failed to report score");
                });
            }
		}
		else
		{
			this.maximunHeightMedal.active = false;
		}
		
		// The speed record is saved locally only, with no leaderboard report.
		if (this.maxVelocityValue > PlayerPrefs.GetInt("maxSpeed"))
		{
			PlayerPrefs.SetInt("maxSpeed", this.maxVelocityValue);
		}
		else
		{
			this.maximunSpeedMedal.active = false;
		}
		
		if (this.maxStarsValue > PlayerPrefs.GetInt("maxStars"))
		{
			PlayerPrefs.SetInt("maxStars", this.maxStarsValue);
            
            if(AvailableFeature.hasGameCenter() == true && 
               Social.localUser.authenticated == true) 
            {
				Social.ReportScore((long)(this.maxStarsValue / this.enemiesMult), "SJFPenguins", (bool success) => {
                    // handle success or failure
                    Debug.Log(success ? "Reported score successfully" : "Failed to report score");
                });
            }
		}
		else
		{
			this.maximunEnemiesMedal.active = false;
		}
		
		// The total is built from the scaled values, so changing a multiplier changes both the
		// records and the money earned.
		this.totalValue = this.distanceValue +
						  this.maxHeightValue +
						  this.maxVelocityValue +
						  this.maxStarsValue;
		
		
		// Score labels start at zero so that countScore can count them up.
		this.distanceScore.text = "0";
        this.maxVelocityScore.text = "0";
        this.maxHeightScore.text = "0";
        this.maxStarsScore.text = "0";
        this.totalScore.text = "0";
		
		// The balance before payout is kept as the starting point of the last count-up. The saved
		// balance is raised by the total right away, so the payout is kept even if counting is
		// skipped or cut short.
		this.currentMoneyValue = PlayerPrefs.GetInt("money");
		
		PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + this.totalValue * 1);
		this.currentMoney.text = this.currentMoneyValue.ToString();

		// Maps player x, as a fraction of the "ice_king_castle" value, onto a range that starts at
		// -250 and is 440 units wide, capped at 240. At half the value the marker sits at -30; at
		// the full value it sits at 190.
		float targetX = Mathf.Min(-250 + 440 * (this.playerScript.gameObject.transform.position.x / this.dataContainer.getVariable("ice_king_castle")), 240);
		this.finnMark.transform.localPosition = new Vector3(targetX, this.finnMark.transform.localPosition.y, this.finnMark.transform.localPosition.z);

        // When LevelWiner is enabled the scene changes at once, and the records and money above
        // are already saved.
        if(this.playerScript.GetComponent<LevelWiner>().enabled == true)
        {
            Application.LoadLevel("GameOutroComicPreloader");
        }
        else
        {
		    StartCoroutine("countScore");
        }
	}
	
	/// <summary>
	/// Waits two seconds, sends two analytics messages and unloads unused assets, then counts each
	/// label up in turn. Each count-up finishes before the next one starts. The last one runs the
	/// money label from the pre-payout balance to the saved balance.
	/// </summary>
	private IEnumerator countScore()
	{
		yield return new WaitForSeconds(2.0f);
        
        MessageSender.Send("Game_Complete", "Level 1 Success", "Game", "Game Complete", "AYAKM", "CN");
        MessageSender.Send("BGO_APP_PAGEVIEW", "Game Results", "Game", string.Empty, "AYAKM", "CN");
		
        yield return Resources.UnloadUnusedAssets();
	
		yield return StartCoroutine(this.completeTextField(0, distanceValue, this.distanceScore));
		yield return StartCoroutine(this.completeTextField(0, maxHeightValue, this.maxHeightScore));
		yield return StartCoroutine(this.completeTextField(0, maxVelocityValue, this.maxVelocityScore));
		yield return StartCoroutine(this.completeTextField(0, maxStarsValue, this.maxStarsScore));
		yield return StartCoroutine(this.completeTextField(0, totalValue, this.totalScore));
		yield return StartCoroutine(this.completeTextField(this.currentMoneyValue, PlayerPrefs.GetInt("money"), this.currentMoney));
		
		StopCoroutine("countScore");
	}
	
	/// <summary>
	/// Steps initialValue toward finalValue every 0.01 seconds, ticking a sound at each step, until
	/// the two meet or exiting is set. It only steps upward; when the two values are equal, the
	/// loop does not run at all.
	/// </summary>
	private IEnumerator completeTextField(int initialValue, int finalValue, TextMesh container)
	{
		while (initialValue != finalValue && !this.exiting)
		{
			// The step is a hundredth of the target, and at least 1. Counting money from 37 to 250
			// steps by 2 (37, 39 … 249), and the Min clamp turns 251 into 250.
			initialValue += Mathf.Max(finalValue / 100, 1);
			initialValue = Mathf.Min(initialValue, finalValue);
			
			container.text = initialValue.ToString();
			if (Input.GetButtonDown("Fire1"))
			{
				// A tap sets the value one below the target. The next pass then adds the step,
				// clamps the result to finalValue, shows it and leaves the loop.
				initialValue = finalValue - 1;
			}
			SoundManager.Instance.playSound("scoreCounter", this.audio);
			yield return new WaitForSeconds(0.01f);
		}
	}
	
    private void onContinueClick(CommonButton target)
    {
		// Setting exiting ends a running completeTextField loop at its next check. The money label
		// is then set directly so it shows the final balance even when counting stopped early.
		this.exiting = true;
		StopCoroutine("countScore");
		
		this.currentMoney.text = PlayerPrefs.GetInt("money").ToString();
		
        // Unsubscribing stops further clicks from repeating the exit.
        this.continueButton.clickSignal -= this.onContinueClick;
        this.animation.Play("SummaryOut");
        MessageSender.Send("Click", "Continue High Score", "Home or Game", string.Empty, "AYAKM", "CN");

        popupManager.showUpgradesPopup();
    }
}
