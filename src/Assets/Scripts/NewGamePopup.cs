using UnityEngine;

public class NewGamePopup : MonoBehaviour
{

	public YesDelegator yesSignal;
	public NoDelegator noSignal;
	
	public CommonButton yesButton;
	public CommonButton noButton;
	
	public TextMesh restartText;						
	public LanguageManager languageManager;
	
	private string nextScreen;	
private void Start()
{
		// Localized "restart" text and its font are set before the buttons are wired.
		restartText.text = languageManager.getText("restart");
		languageManager.changeFont(restartText);
		yesButton.clickSignal += onYesButtonClick;
		noButton.clickSignal += onNoButtonClick;
}
	

public void show()
{
		animation.Play("NewGamePopupIn");
}
	
private void onYesButtonClick(CommonButton button)
{
		// The signal is invoked without a null check, so a listener has to be subscribed before
		// the popup is answered.
		yesSignal();
		animation.Play("NewGamePopupOut");
}
	
private void onNoButtonClick(CommonButton button)
{
		noSignal();
		animation.Play("NewGamePopupOut");
}
	
private void OnDestroy()
{
		noSignal = null;
		yesSignal = null;
}

	public delegate void NoDelegator();
	
	public delegate void YesDelegator();
}
