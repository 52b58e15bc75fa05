/*
 * Holds an enemy's tuning values and a SimpleFSM whose states are groups of sibling behaviour
 * components. Appear and wait circle around a target, attack and go move in a straight line,
 * go-back circles away, die explodes, and limbo deactivates the object. The enemy's position is
 * kept as currentPosition, an offset from the player. Each frame the enemy is placed at the
 * player's position plus that offset and given the player's velocity, so the behaviours change
 * only the offset.
 */
using Mathf = UnityEngine.Mathf;

public class EnemyAI : UnityEngine.MonoBehaviour
{
	public static string APPEAR_STATE    = "appear";
	public static string WAIT_STATE      = "wait";
	public static string ATTACK_STATE    = "attack";
	public static string GO_STATE        = "go";
	public static string GO_BACK_STATE   = "goback";
	public static string STOP_STATE      = "stop";
	public static string DIE_STATE       = "die";
	public static string LIMBO_STATE	 = "limbo";

	private SimpleFSM _fsm;

	[UnityEngine.HideInInspector]
	public PlayerAI player;
	[UnityEngine.HideInInspector]
	public UnityEngine.Vector3 currentPosition;
	[UnityEngine.HideInInspector]
	public UnityEngine.Vector3 targetPosition;
	[UnityEngine.HideInInspector]
	public float currentSpeed;
	
	public float speed;
	public float attackSpeed;
	public float minVerticalAttackLimit;
	public float maxVerticalAttackLimit;
	public string flyAnim;
	public string explosionAnim;
	public string attackAnim;

	public SimpleFSM fsm
	{
		get { return _fsm; }
	}

	private void Start()
	{
		_fsm = new SimpleFSM();
		// One component can be registered under several state names, e.g. EnemyLifeChecker under
		// appear, wait and attack.
		_fsm.addBehaviour(LIMBO_STATE, GetComponent<EnemyLimbo>());
		
		_fsm.addBehaviour(APPEAR_STATE, GetComponent<EnemyAppearance>());
		_fsm.addBehaviour(APPEAR_STATE, GetComponent<EnemyCircularMove>());
		_fsm.addBehaviour(APPEAR_STATE, GetComponent<EnemyLimitsChecker>());
		_fsm.addBehaviour(APPEAR_STATE, GetComponent<EnemyLifeChecker>());

		_fsm.addBehaviour(WAIT_STATE, GetComponent<EnemyWait>());
		_fsm.addBehaviour(WAIT_STATE, GetComponent<EnemyCircularMove>());
		_fsm.addBehaviour(WAIT_STATE, GetComponent<EnemyLimitsChecker>());
		_fsm.addBehaviour(WAIT_STATE, GetComponent<EnemyLifeChecker>());

		_fsm.addBehaviour(ATTACK_STATE, GetComponent<EnemyAttack>());
		_fsm.addBehaviour(ATTACK_STATE, GetComponent<EnemyLinearMove>());
		_fsm.addBehaviour(ATTACK_STATE, GetComponent<EnemyLimitsChecker>());
		_fsm.addBehaviour(ATTACK_STATE, GetComponent<EnemyLifeChecker>());
		
		_fsm.addBehaviour(GO_STATE, GetComponent<EnemyGo>());
		_fsm.addBehaviour(GO_STATE, GetComponent<EnemyLinearMove>());
		
		_fsm.addBehaviour(GO_BACK_STATE, GetComponent<EnemyGoBack>());
		_fsm.addBehaviour(GO_BACK_STATE, GetComponent<EnemyCircularMove>());
		
		_fsm.addBehaviour(DIE_STATE, GetComponent<EnemyDeath>());

		_fsm.changeToGroup(LIMBO_STATE);
	}

	// Update is called once per frame
	private void Update()
	{
		// Example: player at (1000, 200, 0) with currentPosition (650, 0, 0) puts the enemy at
		// (1650, 200, 0).
		transform.position = player.transform.position + currentPosition;
		rigidbody.velocity = player.rigidbody.velocity;
	}
}
