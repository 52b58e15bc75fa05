using Mathf = UnityEngine.Mathf;

/// <summary>
/// Turns a pooled particle off when its sprite animation stops; reset switches it back on and
/// replays the default animation, so the pools see it as busy again.
/// </summary>
public class ParticleDeactivator : UnityEngine.MonoBehaviour
{
	private exSpriteAnimation _esa;
	
	private void Start()
	{
		_esa = GetComponent<exSpriteAnimation>();
	}
	
	private void Update()
	{
		if(!_esa.IsPlaying(string.Empty))
		{
			gameObject.active = false;
		}
	}

	public void reset()
	{
		gameObject.active = true;
		GetComponent<UnityEngine.MeshRenderer>().enabled = true;
		GetComponent<exSprite>().enabled = true;
		GetComponent<exSpriteAnimation>().PlayDefault();
	}
}
