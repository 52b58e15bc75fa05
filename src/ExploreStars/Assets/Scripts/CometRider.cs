/*
 * A Rider in which the player holds input to grab a spawned comet. A grip meter fills while
 * pressed and drains otherwise, and it is shown by choosing a frame of the current sprite
 * animation. A full grip switches to animRide, resets currentTime to extraTime and steers the
 * velocity toward the upgrade angle; otherwise the velocity is steered toward -0.4 rad. rideEnd
 * either plays the release animation or counts a completed ride for achievements.
 */
using UnityEngine;

public class CometRider : Rider {
	
	public DataContainer dataContainer;
	public GameObject comet;
	public string animRide;
	public float extraTime;
	
	private exSpriteAnimation esa;
	private int framesNum;
	private float grip;
	private float currentGrip;
	private bool caught;	
	
	public AchievementsManager achievementsManager;
	public TutorialsManager tutorialsManager;
	
	private int count = 0;
	/* Methods */
	
	// Use this for initialization	
	private float _angle;
	protected override void OnEnable() {
		
		base.OnEnable();
		
		_angle = dataContainer.getUpgrade("CometUpgrade")["angle"];
		
		tutorialsManager.showTutorial("tutorial_comet");
		
		caught = false;
		
		grip = 4;
		currentGrip = 2;
		
		esa = GetComponentInChildren<exSpriteAnimation>();
		framesNum = esa.GetCurrentAnimation().frameTimes.Count;
		// The frame index is floor(framesNum * currentGrip/grip); with 8 frames and grip 2 of 4,
		// frame 4 is shown. The animation is then stopped so only SetFrame moves it.
		esa.SetFrame(anim, (int)Mathf.Floor(framesNum * (currentGrip/grip)));
		esa.Stop();
		
		GameObject newComet = (GameObject) Instantiate(comet, transform.position + new Vector3(0,0,0.1f), Quaternion.identity);
		newComet.rigidbody.velocity = gameObject.rigidbody.velocity;
		newComet.GetComponent<Comet>().player = gameObject;
		
		SoundManager.Instance.playSound("comet", this.audio);
		
		GCAchievements.report(GCAchievements.COMET);
		
	}
	
	protected override void FixedUpdate() {		
	
		// While paused, neither the grip nor the base Rider step advances.
		if(Time.timeScale == 0) {
			return;
		}
		
		if(!caught) {
			
			esa.SetFrame (anim, (int)Mathf.Floor(framesNum * (currentGrip/grip)));
			
			if(pressed) {
				// Filling runs at 20 per second against a drain of 1 per second, so a held input
				// takes the grip from 2 to 4 in about 0.1 s.
				currentGrip += 20*Time.deltaTime;
			} else {
				currentGrip -= Time.deltaTime;
			}
					
            currentGrip = Mathf.Clamp(currentGrip, 0, grip);		
			
			// Exact equality works because Clamp returns grip itself whenever the value
			// overshoots.
			if(currentGrip == grip) {
				caught = true;
		
				BroadcastMessage("Change", animRide);	
				currentTime = extraTime;				
				
				SoundManager.Instance.playSound("cometRide", this.audio);
			}
		}
		
		base.FixedUpdate();
	}

	protected override void applyForce() {
		
		float _impulso = rigidbody.velocity.magnitude;
		float angle = Mathf.Atan2(rigidbody.velocity.y,rigidbody.velocity.x);
		// The angle (in radians, from Atan2) closes a fraction of its gap to the target each step,
		// at a rate of 1.5/s when caught and 0.5/s when not, while speed grows by 50 per second.
		angle += ((caught ? _angle : -0.4f) - angle)*(caught ? 1.5f : 0.5f)*Time.deltaTime;
		_impulso += 50 * Time.deltaTime;
		
		float xSpeed = Mathf.Cos(angle)*_impulso;
		float ySpeed = Mathf.Sin(angle)*_impulso;
		rigidbody.velocity = new Vector3(xSpeed, ySpeed, 0);
	}
	
	protected override void rideEnd() {
		
		if( !caught) {
			
			BroadcastMessage("Change", "FinnCometRelease");
		} else {			
			
			count++;
			achievementsManager.checkAchivement("achievement_comet", count, true);
			achievementsManager.checkAchivement("achievement_comet2", count, true);
			achievementsManager.checkAchivement("achievement_comet3", count, true);
			achievementsManager.checkAchivement("achievement_comet4", count, true);
			
		}		
	}
}
