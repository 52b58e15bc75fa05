/*
 * Builds the state machine that drives Jake through the kick sequence and starts it in the launch
 * state. The Kicker* components registered here do their per-state setup in OnEnable and move on
 * by calling changeToGroup on the fsm exposed below.
 */
using UnityEngine;

public class KickerAI : MonoBehaviour {

    public static string LAUNCH_STATE = "launch";
    public static string FOLLOW_STATE = "follow";
    public static string JUMP_STATE = "jump";
    public static string BOOST_STATE = "boost";
    public static string FALL_STATE = "fall";
    public static string REBOUND_STATE = "rebound";
    public static string STOP_STATE = "stop";

    public PlayerAI player;
    public DataContainer dataContainer;
    public AchievementsManager achievementsManager;
    public TutorialsManager tutorialsManager;

    private SimpleFSM _fsm;

    public SimpleFSM fsm {
        get { return _fsm; }
    }

    private void Start() {
        // Sends Game_Start marked as a first play when stored money is zero, and as a replay
        // otherwise.
        if (PlayerPrefs.GetInt("money") == 0) {
            MessageSender.Send("Game_Start", "Level 1 Play", "Game", "Game Play", "AYAKM", "CN");
        } else {
            MessageSender.Send("Game_Start", "Level 1 Replay", "Game", "Game Play", "AYAKM", "CN");
        }

        _fsm = new SimpleFSM();

        _fsm.addBehaviour(LAUNCH_STATE, GetComponent<KickerLaunch>());
        _fsm.addBehaviour(FOLLOW_STATE, GetComponent<KickerFollow>());
        _fsm.addBehaviour(REBOUND_STATE, GetComponent<KickerRebound>());
        _fsm.addBehaviour(JUMP_STATE, GetComponent<KickerJump>());
        _fsm.addBehaviour(BOOST_STATE, GetComponent<KickerBoost>());
        // KickerJump is also in the boost group, so its Update keeps tracking Finn during the
        // boost, and its currentGroup check stops it from entering boost again.
        _fsm.addBehaviour(BOOST_STATE, GetComponent<KickerJump>());
        _fsm.addBehaviour(FALL_STATE, GetComponent<KickerFall>());
        _fsm.addBehaviour(STOP_STATE, GetComponent<KickerStop>());

        _fsm.changeToGroup(LAUNCH_STATE);
	}

	private void Update() {
	}
}
