using Mathf = UnityEngine.Mathf;

/// <summary>
/// Entering limbo deactivates the enemy with its Sprite and Star children.
/// </summary>
public class EnemyLimbo : UnityEngine.MonoBehaviour
{
	private void OnEnable()
	{
		gameObject.active = false;
		transform.FindChild("Sprite").gameObject.active = false;
		transform.FindChild("Star").gameObject.active = false;
	}
}
