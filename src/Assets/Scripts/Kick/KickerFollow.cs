/*
 * Runs Jake along the floor behind Finn, closing the gap over time, and decides what contact with
 * Finn does. OnEnable sets the starting gap and how close Jake may get. Update keeps him that far
 * behind, advances the kick cooldown and switches to stop once Finn no longer flies. A collision
 * bounces Finn if BounceController is armed, using up a rebound; otherwise Finn crashes and Jake
 * is removed.
 */
using UnityEngine;

public class KickerFollow : MonoBehaviour {

    private const float MAXIMUM_DISTANCE = 1024;
    private const float FLOOR_LIMIT = -204;

    public BounceController bounceController;
    public GameObject bounceMissExplosion;

    private float _maxDistance;
    private float _minDistance;

    private int _reboundsAmount = 1;
    private float _totalKickTime = 1;
    private float _currentKickTime = 1;

    public int reboundsAmount {
        get { return _reboundsAmount; }
    }

    public float kickTimeRatio {
        // Fraction of the kick cooldown that has elapsed, clamped to 0–1.
        get { return Mathf.Clamp(_currentKickTime / _totalKickTime, 0, 1); }
    }

    private void Start() {
        _totalKickTime = GetComponent<KickerAI>().dataContainer.getUpgrade("JakeKickUpgrade")["cooldown"];
        _currentKickTime = _totalKickTime;
    }

    private void OnEnable() {
        BroadcastMessage("Change", "JakeRun");

        // The bounce click window runs only while a rebound remains.
        bounceController.hasBeenLaunched = _reboundsAmount > 0;

        // The starting gap is the horizontal distance to Finn, capped at 1024. With rebounds left
        // it can shrink to 0; otherwise _minDistance equals it and Jake holds that gap.
        _maxDistance = Mathf.Min(MAXIMUM_DISTANCE, GetComponent<KickerAI>().player.transform.position.x - transform.position.x);
        _minDistance = _reboundsAmount > 0 ? 0 : _maxDistance;

        this.transform.position = new Vector3(transform.position.x, FLOOR_LIMIT, transform.position.z);
    }

    private void Update() {
        // The gap shrinks by 512 units per second, so from 700 it reaches 0 after about 1.37 s.
        _maxDistance -= 512 * Time.deltaTime;
        _maxDistance = Mathf.Max(_minDistance, _maxDistance);

        this.transform.position = new Vector3(GetComponent<KickerAI>().player.transform.position.x - _maxDistance, transform.position.y, transform.position.z);

        if (!GetComponent<KickerAI>().player.GetComponent<FinnScript>().isFlying()) {
            GetComponent<KickerAI>().fsm.changeToGroup(KickerAI.STOP_STATE);
        }

        if (GetComponent<KickerAI>().player.GetComponent<FinnScript>().isOnFire() || GetComponent<KickerAI>().player.GetComponent<FinnScript>().isFrozen()) {
            // Being on fire or frozen pushes Jake back to the full 1024 gap, which then shrinks
            // again.
            _maxDistance = MAXIMUM_DISTANCE;
        }

        // The cooldown advances only while this state is active.
        _currentKickTime += Time.deltaTime;
    }

    public void kick() {
        if (!this.enabled) return;

        // The first kick is accepted because Start fills the timer to the full cooldown.
        if (_currentKickTime < _totalKickTime) return;

        _currentKickTime = 0;

        // With hasBeenLaunched false, BounceController's Update returns early, so clicks during
        // the kick cannot arm a bounce.
        bounceController.hasBeenLaunched = false;

        GetComponent<KickerAI>().fsm.changeToGroup(KickerAI.JUMP_STATE);
    }

    public void OnCollisionEnter(Collision collision) {
        if (!this.enabled) return;

        if (collision.gameObject.tag == "Finn") {
            if (bounceController && bounceController.isReady()) {
                if (_reboundsAmount > 0) {
                    _reboundsAmount--;
                }

                collision.gameObject.GetComponent<FinnScript>().bounce(transform);

                GetComponent<KickerAI>().fsm.changeToGroup(KickerAI.REBOUND_STATE);
            }else{
                collision.gameObject.GetComponent<FinnScript>().crashWithKicker();
                Instantiate(bounceMissExplosion, this.transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity);

                Destroy(this.gameObject);
            }
        }
    }

    public void OnCollisionExit(Collision collision) {
        if (!this.enabled) return;

        if (collision.gameObject.tag == "Finn") {
            // Clears any velocity left from the contact so physics does not carry Jake along.
            rigidbody.velocity = new Vector3();
        }
    }

    public bool canRebound() {
        return _reboundsAmount > 0;
    }
}
