/*
 * Fires one laser when a Finn-tagged object with collideWithHelpers set enters this trigger. The
 * laser copies this object's velocity, and its z angle is the signed angle from this object's up
 * to the line from Finn to this object.
 */
using UnityEngine;

public class BlastronautShoot : MonoBehaviour {
    
    public GameObject laser;
	
	void Start () {
	}
	
	void Update () {
	}

    public void OnTriggerEnter(Collider collision) {
        if (collision.gameObject.tag != "Finn") return;
        if (!collision.gameObject.GetComponent<FinnScript>().collideWithHelpers) return;

        Vector3 diff = transform.position - collision.gameObject.transform.position;

        GameObject newLaser = Instantiate(laser, transform.position, Quaternion.identity) as GameObject;
        newLaser.rigidbody.velocity = rigidbody.velocity;

        newLaser.transform.eulerAngles = new Vector3(0, 0, Vector3.Angle(transform.up, diff) * Mathf.Sign(Vector3.Cross(transform.up, diff).z));
    }
}
