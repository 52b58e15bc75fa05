/*
 * Plays Jake's bounce animation and returns to follow after one second.
 */
using UnityEngine;

public class KickerRebound : MonoBehaviour {

    private float _time;

    private void OnEnable() {
        BroadcastMessage("Change", "JakeBounce");
        _time = 1;
    }

    private void Update() {
        _time -= Time.deltaTime;

        if (_time < 0) {
            GetComponent<KickerAI>().fsm.changeToGroup(KickerAI.FOLLOW_STATE);
        }
    }
}
