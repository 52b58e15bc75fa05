/*
 * Shows an action's cooldown as a mask that slides with a ratio from 0 to 1 and fades overlay
 * sprites toward target alphas. InGameGUI calls setRatio every frame. Dropping below 1 marks the
 * icon not ready, shows the off sprite and disables its CommonButton. Reaching exactly 1 again
 * plays a cooldown sound, flashes the bright sprite and re-enables the button. Update eases each
 * alpha toward its target.
 */
using UnityEngine;

public class ActionIcon : MonoBehaviour {

	public exSoftClip mask;
	public exSprite maskChild;
	public exSprite off;
	public GameObject bright;

	private bool isReady = true;

	/// <summary>
	/// Never set above its default 0, so after setRatio sets bright to alpha 1 it fades back out.
	/// </summary>
	private float _brightAlpha;
	private float _maskChildAlpha;
	private float _offAlpha;

	// Use this for initialization
	public void Start () {
		_changeRendererAlpha(bright.renderer, _brightAlpha);
		_changeRendererAlpha(maskChild.renderer, _maskChildAlpha);
		_changeRendererAlpha(off.renderer, _offAlpha);		
	}
	
	public void setRatio(float value)
	{
		// Mask and child move by opposite offsets: a value of 0.5 puts the mask at y 55 and the
		// child at y -55.
		mask.transform.localPosition = new Vector3(0, 110 * value, 0);
		maskChild.transform.localPosition = new Vector3(0, -110 * value, -1);

		// Exact comparison, so only a ratio of exactly 1 counts as ready.
		if(value == 1)
		{
			if(!isReady)
			{
				SoundManager.Instance.playSound("cooldown",audio);
				_changeRendererAlpha(bright.renderer, 1);

				_maskChildAlpha = 0;
				_offAlpha = 0;

				isReady = true;

				this.GetComponent<CommonButton>().enabled = true;
			}
		}
		else
		{
			if(value == 0)
			{
				_maskChildAlpha = 1;
			}
			// Runs only on the change from ready to not ready, so the button is disabled once per
			// cooldown.
			if(isReady)
			{
				isReady = false;

				_offAlpha = 1;

				this.GetComponent<CommonButton>().enabled = false;
			}
		}
	}

	private void Update()
	{
		// Each alpha moves a fraction of its gap to the target every frame, with rate 2 for bright
		// and 4 for the others.
		_changeRendererAlpha(bright.renderer, bright.renderer.material.color.a + (_brightAlpha - bright.renderer.material.color.a) * (Time.deltaTime * 2));
		_changeRendererAlpha(maskChild.renderer, maskChild.renderer.material.color.a + (_maskChildAlpha - maskChild.renderer.material.color.a) * (Time.deltaTime * 4));
		// The off sprite may be absent, so its fade is skipped when it is not assigned.
		if(off)
			_changeRendererAlpha(off.renderer, off.renderer.material.color.a + (_offAlpha - off.renderer.material.color.a) * (Time.deltaTime * 4));
	}

	private void _changeRendererAlpha(Renderer renderer , float alpha)
	{
		Color c = renderer.material.color;
		c.a = alpha;
		renderer.material.color = c;
	}
}
