/*
 * Drives one achievement popup. showAchievement fills in the text and price and hides the
 * completion icon. complete() then plays a sound, destroys the price group, shows the icon and
 * starts the star burst. The next Update sets the in/out animation back to speed 1 after
 * stopAnimation set it to 0. showAchievement must run before complete, because it is the only
 * place completeIcon is looked up.
 */
using System;
using Mathf = UnityEngine.Mathf;

public class AchievementPopup : UnityEngine.MonoBehaviour
{
	public LanguageManager languageManager;
	public UnityEngine.GameObject starsBurst;
	public bool completed = false;

	public UnityEngine.TextMesh textMesh;
	public UnityEngine.GameObject priceGroup;

	private exSprite completeIcon;

	// Use this for initialization
	private void Start()
	{
		languageManager.changeFont(textMesh);
		languageManager.changeFont(priceGroup.transform.FindChild("Price").GetComponent<UnityEngine.TextMesh>());
	}

	public void showAchievement(string iconId, string text, string price)
	{
		textMesh.text = text;

		completeIcon = transform.FindChild("CompleteIcon").GetComponent<exSprite>();
		completeIcon.renderer.enabled = false;

		priceGroup.transform.FindChild("Price").GetComponent<UnityEngine.TextMesh>().text = price;
	}

	public void updateText(string text)
	{
		textMesh.text = text;
	}

	// Update is called once per frame
	private void Update()
	{
		if(completed)
		{
			// Disabling the component right after this makes the restart happen once, on the first
			// frame after complete().
			animation["AchievementInOut"].speed = 1;
			this.enabled = false;
		}
	}

	public void stopAnimation()
	{
		animation["AchievementInOut"].speed = 0;
	}

	public void complete()
	{
		SoundManager.Instance.playSound("achievement", audio);

		UnityEngine.Object.Destroy(priceGroup);

		completeIcon.renderer.enabled = true;

		completed = true;
		starsBurst.animation.Play();
	}

}
