/*
 * Keeps a bird at the player's position plus an offset that turns toward positionTarget at a
 * limited rate, and copies the player's velocity. A tap after the first 0.66 s spawns feathers,
 * hands the bird to BirdsRider and sends it faster toward the player's centre. stop lets it drift
 * off under outForce, and reset puts it back in flight.
 */
using UnityEngine;

public class FlyingBird : MonoBehaviour {

    public GameObject explosion;

    public FeathersSpawner featherSpawner;
    public PlayerAI player;
    public Vector3 positionTarget;
    public Vector3 force;

    private Vector3 offset;
    private float speed;
    private float currentSpeed;
    private float rot;
    private float currentRot;
    private Vector3 outForce;

    private bool tapped = false;

    private Vector3 v3;
    private float _time = 0;
    private bool isFlying = true;

	void Start () {
        offset = new Vector3();
        // Base speed is random in 50–100, and currentSpeed starts at four times that before
        // FixedUpdate decays it.
        speed = 50 + Random.value * 50;
        currentSpeed = speed * 4;
        rot = 2 * Mathf.PI;
        // The offset starts at zero, so this heading points straight from the player toward
        // positionTarget.
        currentRot = Mathf.Atan2(positionTarget.y, positionTarget.x);

        // Push applied each step after stop: x from −250 to −500 and y from −500 to 500.
        outForce = new Vector3(-(250 + Random.value * 250), -500 + Random.value * 1000, 0);
	}

    void FixedUpdate() {
        _time += Time.deltaTime;

        if (isFlying) {
            reachTarget();
            transform.position = player.transform.position + offset;
            rigidbody.velocity = player.rigidbody.velocity;
        } else {
            rigidbody.AddForce(outForce);
        }

        // Each step loses the fraction deltaTime of itself and never drops below speed: with speed
        // 80 and a 0.02 s step it goes 320, 313.6, and so on.
        currentSpeed = Mathf.Max(currentSpeed - currentSpeed * Time.deltaTime, speed);
    }

    private void reachTarget() {
        Vector2 a = new Vector2(Mathf.Cos(currentRot) * currentSpeed, Mathf.Sin(currentRot) * currentSpeed);
        Vector2 b = new Vector2(offset.x - positionTarget.x, offset.y - positionTarget.y);

        // The sign of the 2D cross product between the heading and the target-to-bird vector picks
        // the turn direction, and rot limits the turn to that many radians per second, so the bird
        // curves toward the target instead of snapping to it.
        float cross = a.x * b.y - b.x * a.y;

        if (cross < 0) {
            currentRot += rot * Time.deltaTime;
        } else {
            currentRot -= rot * Time.deltaTime;
        }

        float x = Mathf.Cos(currentRot);
        float y = Mathf.Sin(currentRot);

        v3 = new Vector3(x, y, 0) * currentSpeed * Time.deltaTime;
        offset += v3;
    }

    void OnMouseDown() {
        // Taps in the first 0.66 s after Start or reset, and any repeat tap, are ignored.
        if (_time < 0.66f) return;

        if (tapped) return;

        SoundManager.Instance.playFreeSound("birdTap" + Mathf.Floor(Random.value * 2), transform.position);

        GameObject particleInstance = featherSpawner.getAvailableParticle(explosion);

        particleInstance.transform.position = this.transform.position + new Vector3(0, 0, -1);

        // A zero target pulls the bird onto the player's own position, and it does so with a
        // faster speed and twice the turn rate.
        positionTarget = new Vector3();
        speed = 300;
        rot = 4 * Mathf.PI;
        tapped = true;

        player.GetComponent<BirdsRider>().addBird(gameObject);
        transform.FindChild("Sprite").GetComponent<MeshRenderer>().enabled = false;
    }

    public void stop() {
        isFlying = false;
        GetComponent<SphereCollider>().enabled = false;
        rigidbody.velocity = player.rigidbody.velocity * 0.75f;
        transform.localScale = new Vector3(-1, 1, 1);
        transform.FindChild("Sprite").GetComponent<MeshRenderer>().enabled = true;
    }

    public void reset() {
        isFlying = true;
        tapped = false;
        GetComponent<SphereCollider>().enabled = true;
        rigidbody.velocity = new Vector3();
        transform.localScale = new Vector3(1, 1, 1);
        gameObject.active = true;

        // Running Start again re-randomises speed and outForce, clears the offset and recomputes
        // the heading from positionTarget.
        Start();
    }
}
