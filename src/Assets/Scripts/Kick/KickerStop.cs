/*
 * Plays the stop animation and matches Finn's horizontal speed.
 */
using UnityEngine;

public class KickerStop : MonoBehaviour {

    private void OnEnable() {
        BroadcastMessage("Change", "JakeStop");
        rigidbody.velocity = new Vector3(GetComponent<KickerAI>().player.rigidbody.velocity.x, rigidbody.velocity.y, 0);
    }
}
