/*
 * Power meter for the launch. A first click starts the needle swinging between ratios 0 and 1 at
 * speed, and a second click releases it. On the next Update the kicker is launched with the
 * current ratio, the meter fades out and the component disables itself. Clicks are ignored during
 * tutorial turns until their flags are stored, and nothing advances while time is frozen.
 */
using UnityEngine;

public class PowerCharger : MonoBehaviour
{
 	public enum StateID{
		Idle,
		Charging,
		Releasing
	};
	
	public GameObject kicker;
	public GameObject needle;

	public float speed;

	public PowerCharger.StateID currentState;
	public float currentRatio;
	
	/// <summary>
	/// Sign of the ratio's movement, flipped at each end.
	/// </summary>
	private float direction;
	private float delayTime;
	
	 private void Start()
	{
		this.currentState = PowerCharger.StateID.Idle;
		this.direction = 1f;
		this.currentRatio = 0f;
		this.needle.transform.eulerAngles = new Vector3(0f, 0f, 360f);
	}
	
	private void Update()
	{
		if(Time.timeScale == 0)
			return;
		
		if (this.currentState == PowerCharger.StateID.Charging)
		{
			// Starting at 0 with direction 1, the first frame flips the direction to -1 and the
			// clamp holds 0. The next frame flips it back to 1 and the ratio rises.
			if (this.currentRatio <= 0f || this.currentRatio >= 1f)
			{
				this.direction *= -1f;
			}
			this.currentRatio = this.currentRatio + this.speed * Time.deltaTime * this.direction;
			this.currentRatio = Mathf.Max(0f, Mathf.Min(this.currentRatio, 1f));
			// Needle angle goes from 360 at ratio 0 to 150 at ratio 1; a ratio of 0.5 gives 255.
			this.needle.transform.eulerAngles = new Vector3(0f, 0f, 360f - this.currentRatio * 210f);
		}
		else if (this.currentState == PowerCharger.StateID.Releasing)
		{
			// Launches once, then disabling stops Update from launching again.
			this.kicker.GetComponent<KickerLaunch>().launch(this.currentRatio);
			iTween.FadeTo(gameObject, 0f, 0.5f);
			enabled = false;
		}
	}
	
	private void OnMouseDown()
	{
		// Turn 1 without "tutorial_punt_ready", or turn 2 without "tutorial_mission_ready", blocks
		// charging.
		if (PlayerPrefs.GetInt("turnNum") == 1 && !PlayerPrefs.HasKey("tutorial_punt_ready") || (PlayerPrefs.GetInt("turnNum") == 2 && !PlayerPrefs.HasKey("tutorial_mission_ready")))
		{
			return;
		}
		
		if (this.currentState == PowerCharger.StateID.Idle)
		{
			this.currentState = PowerCharger.StateID.Charging;
		}
		else if (this.currentState == PowerCharger.StateID.Charging)
		{
			this.currentState = PowerCharger.StateID.Releasing;
		}
	}
}
