/*
 * Plays a comic animation scene that the Next button advances. onAnimationStop sets the clip speed
 * to 0 and a Next click sets it back to 1. onAnimationEnd loads nextScreen. When endText is
 * present, it gets the localized "theEnd" string and font.
 */
using UnityEngine;

public class ComicIntro : MonoBehaviour {
	public CommonButton nextButton;

	public string nextScreen;

	public TextMesh endText;
	public LanguageManager languageManager;

	// Use this for initialization
	void Start () {
		if (endText != null) {
			endText.text = languageManager.getText ("theEnd");
			languageManager.changeFont (endText);

			// On a 768-high screen the end text is moved to y -315.
			if(Camera.mainCamera.GetComponent<CameraSizeAdapter>().getCurrentSize().y == 768)
				endText.transform.localPosition = new Vector3(endText.transform.localPosition.x,-315,endText.transform.localPosition.z);
		}

		nextButton.clickSignal += onNextClick;
	}

	private void onNextClick(CommonButton target)
	{
		animation[animation.clip.name].speed = 1;
	}

	public void onAnimationStop()
	{
		animation[animation.clip.name].speed = 0;
	}
	
	public virtual void onAnimationEnd()
	{
		Application.LoadLevel(nextScreen);
		
		// Frees assets no longer referenced once the next scene is requested.
		Resources.UnloadUnusedAssets();

	}


}
