using Mathf = UnityEngine.Mathf;

/// <summary>
/// Settings that MyParticleEmitter copies when a body leaves this object's trigger or collider.
/// </summary>
public class ParticleContainer : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject particle;
	public int qty;
	public float velocityRatio;
	public string sound;
	public int radius = 20;
}
