/*
 * Rides along with the player, copying its velocity and rotation, while the CometRider has time
 * left and stays enabled. When either condition ends it broadcasts CometOut once and then slows by
 * 1% each physics step.
 */
using UnityEngine;

public class Comet : MonoBehaviour {

    public GameObject player;

    private bool isFlying = true;

	void Start () {
	}
	
    void FixedUpdate() {
        if (!player) return;

        if (isFlying) {
            if (player.GetComponent<CometRider>().getCurrentTime() <= 0 || !player.GetComponent<CometRider>().enabled) {
                BroadcastMessage("Change", "CometOut");
                isFlying = false;
            }

            rigidbody.velocity = player.rigidbody.velocity;
            transform.rotation = player.transform.rotation;
        }else{
            rigidbody.velocity *= 0.99f;
        }
    }
}
