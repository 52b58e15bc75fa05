/*
 * Moves Jake down and to the left by hand after a kick. He starts at Finn's downward speed and
 * gains 100 units per second each second, and returns to follow once he touches the floor or his
 * renderer bounds are well past the bottom or left of the view.
 */
using UnityEngine;

public class KickerFall : MonoBehaviour {

    private float _fallSpeed;
    private bool _hasReachedTheFloor;

    private void OnEnable() {
        // If Finn is rising this starts negative, so Jake first climbs: a y velocity of 300 makes
        // him rise for about 3 s.
        _fallSpeed = -GetComponent<KickerAI>().player.rigidbody.velocity.y;
        _hasReachedTheFloor = false;
    }

    private void FixedUpdate() {
        _fallSpeed += Time.deltaTime * 100;

        float x = transform.position.x - Time.deltaTime * 20;
        float y = transform.position.y - _fallSpeed * Time.deltaTime;

        transform.position = new Vector3(x, y, transform.position.z);

        Bounds b = GetComponentInChildren<Renderer>().bounds;
        Vector3 v = Camera.mainCamera.WorldToViewportPoint(b.max);

        if (v.x < -1 || v.y < -1 || _hasReachedTheFloor) {
            GetComponent<KickerAI>().fsm.changeToGroup(KickerAI.FOLLOW_STATE);
        }
    }

    public void OnCollisionEnter(Collision collision) {
        if (!this.enabled) return;

        if (collision.gameObject.tag == "Floor") {
            _hasReachedTheFloor = true;
        }
    }
}
