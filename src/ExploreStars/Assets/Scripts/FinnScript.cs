/*
 * Drives the player through a flight. Launch and Fly set the flying state and broadcast animation
 * changes to children. Update caps horizontal speed, turns the body along its velocity, switches
 * into cosmonaut or on-fire states by height and falling speed, and feeds achievements every
 * frame. Floor collisions end the run in different ways for frozen, on-fire, flying or crashing
 * states, setting crashed and invoking crashSignal. Other scripts query it through the is/can/get
 * methods and trigger kick, bounce and Explode.
 */
using UnityEngine;

public class FinnScript : MonoBehaviour {

	public delegate void CrashDelegator();
	/// <summary>
	/// This is invoked directly on each final landing, so a subscriber has to be attached before
	/// then.
	/// </summary>
	public CrashDelegator crashSignal;
	
	
	public DataContainer dataContainer;
	public AchievementsManager achievementsManager;
	public TutorialsManager tutorialsManager;
	
	public GameObject kicker;
	public GameObject helm;
	public GameObject explosion;
	public GameObject iceExplosion;
	public float maxSpeed;
	public float onFireVelocity;
	public float cosmos;
	
	public bool collideWithHelpers = true;
	private bool flying = false;
	private bool crashing = false;
	private bool isInTheOuterSpace = false;
	private bool onFire = false;
	private bool hasAnHelm = false;
	private Vector3 currentVelocity;	
	private int flyNum = 0;

	private bool hasCollidedWithJake = false;
	
	public int maxVelocity;
	public int maxHeight;
    private bool _insideClouds;
	private float _finishLine;
    public bool crashed = false;

	/* Methods */
	
	public void Start() {
		// For example, 0 upgrades bought gives 1500 and 45 gives 5000; counts above 45 go beyond
		// 5000.
		maxSpeed = 1500 + 3500*(PlayerPrefs.GetInt("upgradesBought")/45f);
		// This is the x distance that getDistanceRatio measures against.
		_finishLine = dataContainer.getVariable("ice_king_castle");
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Z)) {
			rigidbody.AddForce(new Vector3(0,5000,0));
		}
		
		if(Input.GetKeyDown(KeyCode.X)) {
			rigidbody.AddForce(new Vector3(5000,0,0));
		}
		
		if(Input.GetKeyDown(KeyCode.C)) {
			rigidbody.AddForce(new Vector3(0,-50000,0));
		}
		if(Input.GetKeyDown(KeyCode.M)) {
			PlayerPrefs.SetInt("money", 1000000);
		}
		if(Input.GetKeyDown(KeyCode.W)) {
			transform.position = new Vector3(1070000, transform.position.y, transform.position.z);
		}
		
		// While crashing, the body spins clockwise at 150 degrees per second, even when not
		// flying.
		if(isCrashing()) {
			transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z - 150*Time.deltaTime);
		}
		
		if(!flying) return;
		
		// This caps positive x speed at maxSpeed and adds a slight drag; at 2000 and 60 fps, it
		// loses about 0.33 per frame.
		float speed = Mathf.Min(rigidbody.velocity.x,maxSpeed);
		rigidbody.velocity = new Vector3(speed - speed*Time.deltaTime*0.01f, rigidbody.velocity.y, rigidbody.velocity.z);
		
		float angle = Mathf.Atan2(rigidbody.velocity.y, rigidbody.velocity.x)*180f/Mathf.PI;
		
		// During a bird ride the body is held level.
		if(GetComponent<BirdsRider>().enabled) angle = 0;
		
		// Below a speed of 10, the heading is left as it was, since the direction of a near-zero
		// velocity is unstable.
		if(rigidbody.velocity.magnitude > 10) {
			transform.eulerAngles = new Vector3(0, 0, angle);
		}
		
		// This is saved for bounce, which reflects this pre-collision velocity rather than the one
		// after impact.
		currentVelocity = rigidbody.velocity;
		
		

		
		if(transform.position.y > cosmos && collideWithHelpers && !isInTheOuterSpace && !isOnFire() && !isFrozen()) {
			BroadcastMessage("Change", "FinnCosmonaut");
			isInTheOuterSpace = true;
			hasAnHelm = true;
			achievementsManager.achieve("achievement_height4");
		}
		
		// Fly is called before isInTheOuterSpace is cleared, so its dropHelm still sees the flag
		// and drops the helm.
		if(transform.position.y < cosmos && isInTheOuterSpace) {
			
			if(!isOnFire() && ! isFrozen()) {
				Fly();
			}
			isInTheOuterSpace = false;
		}
		
		if(!isOnFire()) {
			
			// Falling faster than onFireVelocity (more negative) sets the player on fire, unless
			// frozen. It also turns off helper collisions and drops any helm.
			if(rigidbody.velocity.y < onFireVelocity && collideWithHelpers) {
				if(!isFrozen()) {
					onFire = true;
					collideWithHelpers = false;
					BroadcastMessage("Change", "FinnOnFire");
					SoundManager.Instance.playSound("burned", this.audio);
					
					dropHelm();
					
					achievementsManager.achieve("achievement_falling");
				}
			}
		}
		
		//Achievements
		
		achievementsManager.checkAchivement("achievement_height", (int)(transform.position.y/10), true);
		// Heights, speeds and distances are passed divided by 10 and truncated; for example, y
		// 3456 is checked as 345.
		achievementsManager.checkAchivement("achievement_height2", (int)(transform.position.y/10), true);
		achievementsManager.checkAchivement("achievement_height3", (int)(transform.position.y/10), true);
		
		achievementsManager.checkAchivement("achievement_vel", (int)(rigidbody.velocity.x/10), true);
		achievementsManager.checkAchivement("achievement_vel2", (int)(rigidbody.velocity.x/10), true);
		achievementsManager.checkAchivement("achievement_vel3", (int)(rigidbody.velocity.x/10), true);
		achievementsManager.checkAchivement("achievement_vel4", (int)(rigidbody.velocity.x/10), true);
		
		achievementsManager.checkAchivement("achievement_distance", (int)(transform.position.x/10), true);
		achievementsManager.checkAchivement("achievement_distance2", (int)(transform.position.x/10), true);
		achievementsManager.checkAchivement("achievement_distance3", (int)(transform.position.x/10), true);
		achievementsManager.checkAchivement("achievement_distance4", (int)(transform.position.x/10), true);
		
		// A true result ends the run as a win. flying is set false after Explode, because
		// Explode's call to Fly sets it true again.
		if(achievementsManager.checkAchivement("achievement_princess", (int)(transform.position.x/10), false)) {
			Explode();
			flying = false;
			collideWithHelpers = false;
			enabled = false;
			GetComponent<LevelWiner>().enabled = true;
		}
		GCAchievements.report(GCAchievements.DISTANCE, transform.position.x/10);
		GCAchievements.report(GCAchievements.HEIGHT, transform.position.y/10);
		GCAchievements.report(GCAchievements.SPEED, rigidbody.velocity.x/10);
		
		if(rigidbody.velocity.x > maxVelocity) maxVelocity = (int)rigidbody.velocity.x;
		if(transform.position.y > maxHeight) maxHeight = (int)transform.position.y;
		
	
		
		
		
	}
	
	public float getSpeedRatio() {
		// This can exceed 1 above maxSpeed, or go negative when moving left.
		return rigidbody.velocity.x/maxSpeed;
	}
	
	private void dropHelm() {
		if(hasAnHelm) {
			Instantiate(helm, transform.position, transform.rotation);
			hasAnHelm = false;
		}
	}
	
	public float getVelocityRatio() {
		return Mathf.Abs(rigidbody.velocity.magnitude/maxSpeed);
		
	}
	
	public float getDistanceRatio() {
		// The ratio is capped at 1 past the finish; for example, x at half of _finishLine gives
		// 0.5.
		return Mathf.Min(1, transform.position.x/_finishLine);
	}
	
	public void Launch() {
		flying = true;
		crashing = false;		
		
		transform.eulerAngles = new Vector3(0f, 0f, 45);	
		
		// The first fly animation and the kick tutorial wait 0.025 s in this coroutine.
		StartCoroutine("delayLaunch");
	}
	
	System.Collections.IEnumerator delayLaunch() {
		
		yield return new WaitForSeconds(0.025f);
		
		// Setting 3 here makes the next Fly pick a different number.
		flyNum = 3;
		string anim = "FinnFly" + flyNum;
		
		BroadcastMessage("Change", anim);
		
		tutorialsManager.showTutorial("tutorial_kick");
	}
	
	public void kick() {
		OnMouseDown();
	}
	
	protected void OnMouseDown() {
		
		if(! canBeBoosted()) {
			
		return;
		}
		
		kicker.GetComponent<KickerFollow>().kick();
	}
	
	public bool canBeBoosted() {
		
		// A kick needs height above 200 before any rebound and above 600 after one, plus the kick
		// tutorial key already saved.
		float minHeight = kicker.GetComponent<KickerFollow>().reboundsAmount == 0 ? 200 : 600;
		
		return enabled == true && transform.position.y > minHeight && flying == true && (collideWithHelpers || onFire == true) && ( PlayerPrefs.HasKey("tutorial_kick_ready") == true );
	}
	
	/// Selects a new fly animation.
	public void Fly() {
		if(isInTheOuterSpace) dropHelm();
		flying = true;
		crashing = false;
		
		int _flyNum = 0;
		
		// Ceil(Random.value*6) gives 1 to 6, or 0 if value is exactly 0. The loop redraws until
		// the result differs from flyNum, so two consecutive Fly calls never repeat an animation.
		do {
			_flyNum = (int) Mathf.Ceil(Random.value*6);
		} while (flyNum == _flyNum);
		
		flyNum = _flyNum;
		string anim = "FinnFly" + flyNum;
		
		BroadcastMessage("Change", anim);
	}
	
	public void Explode() {
		
		achievementsManager.achieve("achievement_falling2");
		
		// Fire is cleared and helpers are re-enabled before Fly, so the next Update treats the
		// player as a normal flyer.
		onFire = false;
		collideWithHelpers = true;
		Instantiate(explosion, transform.position + new Vector3(0,0,-1), Quaternion.identity);
		Fly();
	}
	
	public void crashWithKicker() {
		hasCollidedWithJake = true;
		Crash();
	}
	
	public void Crash() {
		
		SoundManager.Instance.playSound("crash", this.audio);
		
		// Ceil(Random.value*1) is 1 unless value is exactly 0, so the name is normally
		// "FinnCrash1" or "FinnJakeCrash1".
		string anim = (hasCollidedWithJake ? "FinnJakeCrash" : "FinnCrash") + Mathf.Ceil(Random.value*1);
		BroadcastMessage("Change", anim);
		
		transform.eulerAngles = new Vector3(0f, 0f, 0);
		// This pops the player up at 200 with crashing set, so the next floor hit takes the final
		// crashing branch.
		rigidbody.velocity = new Vector3(rigidbody.velocity.x, 200, 0);
		flying = false;
		
		crashing = true;
	}
	
	public bool isCrashing() {
		return crashing;
	}
	
	public bool hasCrashed() {
		return crashed;
	}
	
	public bool isFlying() {
		return flying;
	}
	
	public bool isOnFire() {
		return onFire;
	}
	
	public bool isFrozen() {
		// Frozen means the sibling IceRider component is enabled.
		return GetComponent<IceRider>().enabled;
	}
	
	public bool canCollideWithHelpers() {
		// Helpers are ignored while inside a CloudLimit trigger.
		return collideWithHelpers && !_insideClouds;
	}
	
	/* Collisions */
	
	public void OnCollisionEnter(Collision collision) {
		
		// After any final landing this script is disabled, so later collisions do nothing.
		if(enabled == false) {
			return;
		}
			
		// Floor hits are checked in order: frozen, on fire, flying (the first hit crashes and
		// bounces up), then crashing (the second hit stops the run).
		if(collision.gameObject.tag == "Floor") {
			//If Finn has activated Ice
			if(isFrozen()) {
				// IceRider is disabled first, so isFrozen reports false from here on.
				GetComponent<IceRider>().enabled = false;
				transform.eulerAngles = new Vector3(0f, 0f, 0);
				rigidbody.velocity = new Vector3(0,0,0);
				enabled = false;
				BroadcastMessage("Change", "FinnBurried");
				
				achievementsManager.achieve("achievement_falling3");
				
				Instantiate(iceExplosion, transform.position + new Vector3(0,0,-1), Quaternion.identity);
				flying = false;
                crashed = true;
				
				SoundManager.Instance.playSound("frozenCrash", this.audio);
				crashSignal();
			//If he's on Fire
			} else if (isOnFire()) {
				transform.eulerAngles = new Vector3(0f, 0f, 0);
				rigidbody.velocity = new Vector3(0,0,0);
				enabled = false;
				BroadcastMessage("Change", "FinnCrater");
				flying = false;
                crashed = true;
				
				SoundManager.Instance.playSound("burnedCrash", this.audio);
				crashSignal();
			} else if(flying == true) {
				
				Crash();
			} else if(crashing == true) {
				transform.eulerAngles = new Vector3(0f, 0f, 0);
				rigidbody.velocity = new Vector3(rigidbody.velocity.x, 50, 0);
				enabled = false;
				BroadcastMessage("Change", hasCollidedWithJake ? "FinnJakeStop" : "FinnStop");
				
				SoundManager.Instance.playSound("crash2", this.audio);
                crashed = true;
				crashSignal();
				
			}
		}
		
	}
	
	public void OnCollisionStay(Collision collision) {
		
		if(collision.gameObject.tag == "Floor") {
			
			// While resting on the floor frozen or burning, the body is held at zero velocity.
			if(isOnFire() || isFrozen()) {
				rigidbody.velocity = new Vector3(0,0, 0);
			} 
			
			
		}
	}

	public void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.tag == "CloudLimit") {
            _insideClouds = true;
        }
    }
    
    public void OnTriggerExit(Collider collider) {
        if (collider.gameObject.tag == "CloudLimit") {
            _insideClouds = false;
        }
    }
	
	public void bounce(Transform bouncer) {
		
		// If the player has sunk below the bouncer, it is lifted to the bouncer's height so it
		// leaves from its top.
		if(transform.position.y < bouncer.position.y) {
			transform.position = new Vector3(transform.position.x, bouncer.position.y, transform.position.z);
		}
		
		float bouncevel = dataContainer.getUpgrade("JakeBounceUpgrade")["bounces"];
		
		// This reflects the saved velocity: for example, with a bounces value of 0.8, (1000,-500)
		// becomes (800,400).
		rigidbody.velocity = new Vector3(currentVelocity.x*bouncevel, -currentVelocity.y*bouncevel, currentVelocity.z);
		
		achievementsManager.achieve("achievement_bounce");
		
		SoundManager.Instance.playSound("bounce", this.audio);
		
		Fly();
		
		
	}
	
	public bool canBounce() {
		return !isOnFire() && !isFrozen() && flying == true && crashing == false && enabled == true;
	}
	
	
	void OnDestroy() {
		// Subscribers are cleared so that a destroyed player keeps no references to them.
		crashSignal = null;
	}
	
	
}
