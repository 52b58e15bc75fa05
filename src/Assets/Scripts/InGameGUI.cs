/*
 * Drives the in-game HUD. It shows a progress bar with markers for the player and the record
 * distance, text readouts of distance, height, speed and stars, and kick and bounce cooldown
 * icons. It also handles pausing through a button or Escape. Start reads the record and the finish
 * line and wires the buttons, and Update refreshes everything each frame while the player has a
 * rigidbody.
 */
using UnityEngine;

public class InGameGUI : MonoBehaviour {
	public LanguageManager languageManager;
	public DataContainer dataContainer;

	public GameObject player;
	public GameObject jake;
	public BounceController bounceController;
	public BeesCounter enemiesCounter;
	public AchievementsManager achievementsManager;

	public Transform finnMark;
	public Transform maxDistanceMark;

	public TextMesh distance;
	public TextMesh high;
	public TextMesh velocity;
	public TextMesh stars;

	public CommonButton pauseButton;
	public PausePopup pausePopup;

	public ActionIcon kickIcon;
	public ActionIcon bounceIcon;

	/// <summary>
	/// Marker's starting x, the zero point of the 622-unit bar.
	/// </summary>
	private float finnMarkInitialPos;

	/// <summary>
	/// Full course length, read from dataContainer as "ice_king_castle"; positions are divided by
	/// it to get progress.
	/// </summary>
	private float _finishLine;

	void Start () {
		finnMarkInitialPos = finnMark.localPosition.x;

		pauseButton.clickSignal += onPauseClick;

		float distance = 0;
		if(PlayerPrefs.HasKey("recordDistance"))
			distance = PlayerPrefs.GetFloat("recordDistance");

		_finishLine = dataContainer.getVariable("ice_king_castle");

		// The record marker moves right by 622 * record / finish line, capped at x 388. A record
		// at half the finish line adds 311.
		maxDistanceMark.localPosition = new Vector3(Mathf.Min(maxDistanceMark.localPosition.x + 622f * (distance / _finishLine),388),maxDistanceMark.localPosition.y,maxDistanceMark.localPosition.z);

		kickIcon.GetComponent<CommonButton>().clickSignal += onKickClick;
		bounceIcon.GetComponent<CommonButton>().clickSignal += onBounceClick;

		languageManager.changeFont(this.distance);
		languageManager.changeFont(this.high);
		languageManager.changeFont(this.velocity);
		languageManager.changeFont(this.stars);
	}

	private void onPauseClick(CommonButton target)
	{
		if(!pausePopup.isPaused())
		{
			pausePopup.pause ();
		}
	}

	private void onKickClick(CommonButton target)
	{
		player.GetComponent<FinnScript>().kick();
	}

	private void onBounceClick(CommonButton target)
	{
		bounceController.prepare();
	}

	void Update () {
		// Without a rigidbody the whole update is skipped, including the Escape check.
		if(!player.rigidbody)
		{
			return;
		}

		finnMark.localPosition = new Vector3(Mathf.Min(finnMarkInitialPos + 622f * (player.transform.position.x / _finishLine),388),finnMark.localPosition.y,finnMark.localPosition.z);
		// World units are shown divided by 10 and rounded, with negatives shown as 0: x 1234 shows
		// 123.
		distance.text = Mathf.Max(Mathf.Round(player.transform.position.x / 10),0).ToString();
		high.text = Mathf.Max(Mathf.Round(player.transform.position.y / 10),0).ToString();
		velocity.text = Mathf.Max(Mathf.Round(player.rigidbody.velocity.x / 10),0).ToString();

		// Stars shown are the achievement score plus the number of enemies counted.
		stars.text = (achievementsManager.achievementScore + enemiesCounter.count).ToString();

		// Jake may be gone, so the icon updates are skipped then.
		if(jake)
		{
			kickIcon.setRatio(jake.GetComponent<KickerFollow>().kickTimeRatio);

			// reboundsAmount is used as the icon ratio, so the bounce icon reads ready only when
			// it is exactly 1.
			bounceIcon.setRatio(jake.GetComponent<KickerFollow>().reboundsAmount);

			float _bounceIconY = jake.GetComponent<KickerFollow>().canRebound() ? 60 : -60;

			// Slides the icon 20% of the way toward y 60 when a rebound is possible, or toward -60
			// otherwise.
			bounceIcon.transform.localPosition += (new Vector3(0,_bounceIconY - bounceIcon.transform.localPosition.y,0) * 0.2f);
		}

		// Escape pauses only during live play; resuming with Escape is handled in
		// PausePopup.Update.
		if(!player.GetComponent<FinnScript>().crashed && Input.GetKeyUp(KeyCode.Escape) && !pausePopup.isPaused())
		{
			pausePopup.pause ();
		}
	}
}
