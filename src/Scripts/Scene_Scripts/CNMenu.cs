using Mathf = UnityEngine.Mathf;

/// <summary>
/// Start binds each menu button to a handler that loads a scene, shows the social achievements or
/// leaderboard UI, or opens a web page; both close buttons return to GameIntro.
/// </summary>
public class CNMenu : UnityEngine.MonoBehaviour
{
	public CommonButton btnIntructions;
	public CommonButton btnAchievements;
	public CommonButton btnRateThisGame;
	public CommonButton btnLeaderBoard;
	public CommonButton btnMoreTallaVex;
	public CommonButton btnCredits;
	public CommonButton btnPrivacyPolicy;
	public CommonButton btnTerms;
	public CommonButton btnClose;
	public CommonButton btnClose2;

	private void Start()
	{
		btnIntructions.clickSignal += onInstructionsClick;
		btnAchievements.clickSignal += onAchievementsClick;
		btnRateThisGame.clickSignal += onRateThisGameClick;
		btnLeaderBoard.clickSignal += onLeaderBoardClick;
		btnMoreTallaVex.clickSignal += onMoreTallaVexClick;
		btnCredits.clickSignal += onCreditsClick;
		btnPrivacyPolicy.clickSignal += onPrivacyPolicyClick;
		btnTerms.clickSignal += onTermsClick;
		btnClose.clickSignal += onCloseClick;
		btnClose2.clickSignal += onCloseClick;
	}

	// BUTTON METHODS //
	private void onInstructionsClick(CommonButton target)
	{
		UnityEngine.Application.LoadLevel("CNInstructions");
	}

	private void onAchievementsClick(CommonButton target)
	{
		// The native UI opens only if the feature check passes and the local user is already
		// authenticated; nothing here authenticates, so otherwise the click does nothing.
		if(AvailableFeature.hasGameCenter())
			if(UnityEngine.Social.localUser.authenticated)
				UnityEngine.Social.ShowAchievementsUI();
	}

	private void onRateThisGameClick(CommonButton target)
	{
		// Links open only when internetReachability reports a connection; without one the click is
		// ignored.
		if(UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
			UnityEngine.Application.OpenURL("http://itunes.apple.com/us/app/jumping-finn-turbo/idYOUR_APP_ID?ls=1&mt=8");
	}

	private void onLeaderBoardClick(CommonButton target)
	{
		if(AvailableFeature.hasGameCenter())
			if(UnityEngine.Social.localUser.authenticated)
				UnityEngine.Social.ShowLeaderboardUI();
	}

	private void onMoreTallaVexClick(CommonButton target)
	{
		if(UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
			UnityEngine.Application.OpenURL("http://itunes.apple.com/us/artist/sample-studio/idYOUR_ARTIST_ID?mt=8&ign-mpt=uo%3D4");
	}

	private void onCreditsClick(CommonButton target)
	{
		// LoadLevel replaces the current scene, dropping this menu and its subscriptions.
		UnityEngine.Application.LoadLevel("CNCredits");
	}

	private void onPrivacyPolicyClick(CommonButton target)
	{
		if(UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
			UnityEngine.Application.OpenURL("http://www.publisher.example/legal/privacy/mobile.html");
	}

	private void onTermsClick(CommonButton target)
	{
		if(UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
			UnityEngine.Application.OpenURL("http://www.publisher.example/legal/termsofuse.html");
	}

	private void onCloseClick(CommonButton target)
	{
		UnityEngine.Application.LoadLevel("GameIntro");
	}

	/// <summary>
	/// Takes the success flag of an authentication attempt and only prints a message; it changes no
	/// state.
	/// </summary>
	void ProcessAuthentication (bool success) {
		if (success) {
			UnityEngine.MonoBehaviour.print ("Authenticated, checking achievements");
		}
		else
			UnityEngine.MonoBehaviour.print ("Failed to authenticate");
	}
}
