using UnityEngine;

public class RelativeVelocity : MonoBehaviour {
	public Vector2 velocityMultiplier;
	
	private GameObject target;
	
	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag("Finn");
	}
	
	// Update is called once per frame
	void Update () {
		if(target) {
			// Copies Finn's velocity per axis, scaled, and does nothing if no Finn was found at
			// Start.
			rigidbody.velocity = new Vector3(target.rigidbody.velocity.x * velocityMultiplier.x, target.rigidbody.velocity.y * velocityMultiplier.y, 0);
		} 
	}
}
