/*
 * A Rider variant in which a flock of pooled birds fans out from the player, and the force pushed
 * each physics step is built from the birds handed back through addBird. OnEnable reads the birds
 * upgrade, launches qty birds from birdsSpawner toward random points and zeroes the gathered
 * force. addBird hides the given bird, adds its share of the force and switches to an animation
 * named after the count. rideEnd brings hidden birds back near the player, stops them all and
 * checks achievements by the final count.
 */
using UnityEngine;

public class BirdsRider : Rider {

	public DataContainer dataContainer;
	public FeathersSpawner feathersSpawner;
	public BirdsSpawner birdsSpawner;
	public GameObject explosion;
	
	public int qty = 5;
	
	private GameObject[] _birds;	
	private Vector3 birdForce;
	private int currentQty;
	
	public AchievementsManager achievementsManager;
	public TutorialsManager tutorialsManager;
	
	/* Methods */
	
	// Use this for initialization
	void Awake() {
		// The array is sized once from qty here, so qty must not grow after Awake or the loops
		// would index past it.
		_birds = new GameObject[qty];
	}
	
	protected override void OnEnable() {
		base.OnEnable();
		
		force = new UnityEngine.Vector3(dataContainer.getUpgrade("BirdsUpgrade")["forceX"],dataContainer.getUpgrade("BirdsUpgrade")["forceY"],0);
		
		tutorialsManager.showTutorial("tutorial_birds");
		
		GameObject feather = feathersSpawner.getAvailableParticle(explosion);
		feather.transform.position =  transform.position + new Vector3(0,0, -1);
	
		currentQty = 0;
		
		// Downward velocity is cancelled with x kept, so the ride starts level; upward motion is
		// left untouched.
		if(rigidbody.velocity.y < 0) {
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, 0);
		}
		
		for(int i = 0; i < qty; i++) {
			
			// A point 150 units out along x, turned by a random 0–360° about z; for example, 90°
			// gives (0,150,0), which becomes the bird's positionTarget.
			Vector3 startPosition = new Vector3(150,0,0);
			startPosition = Quaternion.Euler(0,0,Random.value*360) * startPosition;
			
			_birds[i] = birdsSpawner.getAvailableBird();
			GameObject bird = _birds[i];
			bird.transform.position = transform.position;
			bird.rigidbody.velocity = gameObject.rigidbody.velocity;
			bird.GetComponent<FlyingBird>().positionTarget = startPosition;
			// Each bird carries an equal share of the upgrade force. With qty 5 and force
			// (100,50,0), each bird gets (20,10,0), so five addBird calls add back the full force.
			bird.GetComponent<FlyingBird>().force = force/qty;
			
			_birds[i].GetComponent<FlyingBird>().reset();
		}
		
		// This starts at zero, so applyForce pushes nothing until addBird adds bird forces.
		birdForce = new Vector3(0,0,0);
		
		SoundManager.Instance.playSound("birds", this.audio);
		
		GCAchievements.report(GCAchievements.BIRDS);
	}
		
	protected override void FixedUpdate() {
		
		base.FixedUpdate();
		
		// currentTime comes from Rider; once it drops below zero, stop is sent to every
		// still-active bird on each step.
		if(currentTime < 0) stopBirds();
	}
	
	protected void stopBirds() {		
		for(int i = 0; i < qty; i++) {
			if(_birds[i].active) _birds[i].GetComponent<FlyingBird>().stop();
		}			
	}
	
	public void addBird(GameObject losedBird) {	
		
		for(int i =0; i < qty; i++) {
			if(_birds[i] == losedBird) {
				_birds[i].active = false;
			}
		}
		
		birdForce += losedBird.GetComponent<FlyingBird>().force;
		currentQty++;	
		
		// The animation name carries the count; for example, the third bird gives "Finn3Birds".
		BroadcastMessage("Change", "Finn" + currentQty + "Birds");	
	}
	
	protected override void rideEnd() {
						
		BroadcastMessage("Change", "FinnFly6");
		
		for(int i = 0; i < qty; i++) {
			
			GameObject bird = _birds[i];
			
			if(bird.active == false) {					
				// Each hidden bird reappears 40 units along the player's up axis, somewhere
				// between 80 units right and 80 units left, and one unit nearer on z.
				bird.transform.position = transform.position + transform.up*40f + transform.right*80f - transform.right*Random.value*160f + new Vector3(0,0,-1);
				bird.rigidbody.velocity = gameObject.rigidbody.velocity;
				bird.active = true;
			}
		}
		
		stopBirds();
		
		// With no birds gathered, the achievement checks and the second feather burst are skipped.
		if(currentQty == 0) return;
		
		achievementsManager.checkAchivementByEquality("achievement_birds", currentQty, true);
		achievementsManager.checkAchivementByEquality("achievement_birds2", currentQty, true);
		achievementsManager.checkAchivementByEquality("achievement_birds3", currentQty, true);
		achievementsManager.checkAchivementByEquality("achievement_birds4", currentQty, true);
		
		GameObject feather = feathersSpawner.getAvailableParticle(explosion);
		feather.transform.position =  transform.position + new Vector3(0,0, -1);
	}
	
	protected override void applyForce() {
				
		rigidbody.AddForce(birdForce);
	}
	
}
