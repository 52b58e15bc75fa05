/*
 * Times the click window for bouncing Finn off Jake. Once launched, bounceTime counts down every
 * frame. A click while Finn is inside the trigger, with bounceTime below −3 and the
 * tutorial_bounce_ready key set, raises it to 10, and isReady holds while it stays positive.
 */
using UnityEngine;

public class BounceController : MonoBehaviour {

    public TutorialsManager tutorialsManager;
    public bool hasBeenLaunched = false;

    private float bounceTime;
    private bool isInside = false;
    private bool _wasClicked = false;

	void Update () {
        if (!hasBeenLaunched) return;

        bounceTime -= Time.deltaTime;

        if (Input.GetButtonDown("Fire1")) {
            prepare();
        }

        if (_wasClicked && PlayerPrefs.HasKey("tutorial_bounce_ready")) {
            if (isInside && bounceTime < -3) {
                // Because bounceTime starts at 0, the first arming needs more than 3 s after
                // launch, and each later one needs 3 s after the previous window ends.
                bounceTime = 10;
            }
        }

        // Cleared every frame, so a click from Fire1 or prepare counts only in the next Update
        // that runs.
        _wasClicked = false;
	}

    public void prepare() {
        _wasClicked = true;
    }

    public void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.tag == "Finn") {
            isInside = true;

            if (bounceTime < -5) {
                tutorialsManager.showTutorial("tutorial_bounce");
            }
        }
    }

    public void OnTriggerExit(Collider collider) {
        if (collider.gameObject.tag == "Finn") {
            isInside = false;
        }
    }

    public bool isReady() {
        return bounceTime > 0;
    }

    public bool isInsideTheCollider() {
        // True only under the same conditions in which a click would arm the bounce.
        if (isReady() || !hasBeenLaunched || !this.enabled) return false;

        return isInside && bounceTime < -3;
    }
}
