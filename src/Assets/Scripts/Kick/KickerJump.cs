/*
 * Brings Jake up from the floor to Finn for the kick. OnEnable moves him to at least 100 units
 * left of and 600 units below Finn and stores his offset from Finn. Update shrinks that offset
 * until Jake rides 75 units left of Finn, switches to boost after 0.15 s, and switches to fall if
 * Finn stops flying.
 */
using UnityEngine;

public class KickerJump : MonoBehaviour {

    private float _multiplier;
    private float _time;
    private Vector3 _positionDiff;

    private void OnEnable () {
        BroadcastMessage("ChangeAndStop", GetComponent<KickerAI>().player.GetComponent<FinnScript>().isOnFire() ? "JakeJumpAndPowerKick" : "JakeJumpAndKick");

        _multiplier = 1;
        _time = 0.15f;

        transform.position = new Vector3(
            Mathf.Max(GetComponent<KickerAI>().player.transform.position.x - 100, transform.position.x), 
            Mathf.Max(GetComponent<KickerAI>().player.transform.position.y - 600, transform.position.y),
            transform.position.z
        );

        _positionDiff = GetComponent<KickerAI>().player.transform.position - this.transform.position;
	}

    private void Update () {
        // The multiplier drops by 1.5 per second and multiplies the already shrunken offset each
        // frame, so the offset collapses far faster than linearly.
        _multiplier = Mathf.Max(0, _multiplier - Time.deltaTime * 1.5f);
        _positionDiff *= _multiplier;

        this.transform.position = new Vector3(
            GetComponent<KickerAI>().player.transform.position.x - _positionDiff.x - 75,
            GetComponent<KickerAI>().player.transform.position.y - _positionDiff.y, 
            transform.position.z
        );

        _time -= Time.deltaTime;

        // The group check matters because this component also runs inside the boost group.
        if (_time < 0 && GetComponent<KickerAI>().fsm.currentGroup == KickerAI.JUMP_STATE) {
            GetComponent<KickerAI>().fsm.changeToGroup(KickerAI.BOOST_STATE);
        }

        if (!GetComponent<KickerAI>().player.GetComponent<FinnScript>().isFlying()) {
            BroadcastMessage("ChangeAndStop", "JakeJumpAndKick");
            GetComponent<KickerAI>().fsm.changeToGroup(KickerAI.FALL_STATE);
        }
    }
}
