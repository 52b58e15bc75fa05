using UnityEngine;

public class CollisionParticleEffect : MonoBehaviour {
	
	/// <summary>
	/// Holds an effect prefab reference; this component defines no behaviour.
	/// </summary>
	public GameObject effect;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
