/*
 * Register fills the engine's table from level name to builder, which is looked up whenever a
 * level loads, so every scene name the game asks for must be entered there. Each builder first
 * calls B.Keepers for the camera and managers. It then adds its own objects and wires its scripts'
 * fields to them and to the returned LanguageManager. Several names share one builder, and lambdas
 * supply a flag or a next-scene name where scenes differ only in that. Moving on to another scene
 * is left to the scripts, through scene names stored in their fields such as sceneName and
 * nextScreen.
 */
using UnityEngine;

// The scenes around the game: splash, starter, title screens, comics, loading screens and the CN menu.
public static partial class Scenes
{
	public static void Register()
	{
		// Cleared first so that a second Register keeps no builder from an earlier run.
		Engine.Scenes.Clear();
		Engine.Scenes["Splash"] = Splash;
		// Keepers(false) leaves out the MusicManager, as in the splash and loading scenes; the
		// title, comic and CN scenes pass true.
		Engine.Scenes["GameStarter"] = () => { B.Keepers(false); B.Obj("GameStarter").AddComponent<GameStarter>(); };
		// All four title names build the same scene.
		foreach (string title in new[] { "GameIntro", "GameIntroEur", "GameIntroLatam", "GameIntroAndroid" }) Engine.Scenes[title] = Title;
		Engine.Scenes["GameIntroComic"] = () => Comic(false);
		Engine.Scenes["GameOutroComic"] = () => Comic(true);
		Engine.Scenes["GameWorldPreloader"] = Loading;
		// This preloader only adds an unloader that moves on to the outro comic, while
		// GameWorldPreloader uses the Loading builder instead.
		Engine.Scenes["GameOutroComicPreloader"] = () => { B.Keepers(false); B.Obj("AssetsUnloader").AddComponent<AssetsUnloader>().nextScreen = "GameOutroComic"; };
		Engine.Scenes["CNMenu"] = CNMenu;
		Engine.Scenes["CNCredits"] = CNCredits;
		// Instructions reuses the credits builder, so both scenes hold the same CNCredits script
		// and the same two close buttons.
		Engine.Scenes["CNInstructions"] = CNCredits;
		Engine.Scenes["GameWorldBackUp"] = GameWorld;
	}

	static void Splash()
	{
		B.Keepers(false);
		GameObject splash = B.Obj("Splash");
		// Four frames 0.2 s apart, not looping, with an OnFrameReached event; the SceneChanger on
		// the same object names GameStarter as the next scene.
		exSpriteAnimClip clip = B.Clip("Splash", false, 4, 0.2f).Event(3, "OnFrameReached");
		B.SpriteAnim(splash, clip).playAutomatically = true;
		splash.AddComponent<SceneChanger>().sceneName = "GameStarter";
	}

	static void Title()
	{
		LanguageManager language = B.Keepers(true);

		// At z 10 the logo lies behind the buttons at z 0, as seen from the camera at z -10.
		GameObject logo = B.Obj("Logo", null, 0, 0, 10);
		B.Sprite(logo, "title", 960, 640);
		Texture2D title = new Texture2D(960, 640);
		title.name = "title";
		logo.GetComponent<MeshRenderer>().material.mainTexture = title;
		logo.AddComponent<ImageTranslator>();
		logo.AddComponent<ImageSizeAdapter>().changeTexture = true;

		GameObject bar = B.Obj("Buttons");
		// The bar carries the aligner and the scaler, and the buttons below are its children, so
		// their positions are local to the aligned bar.
		bar.AddComponent<ScreenAligner>().position = ScreenAligner.Position.Bottom;
		bar.AddComponent<GameObjectScaler>().constrainProportions = true;

		TitleScreen screen = B.Obj("Title").AddComponent<TitleScreen>();
		// The exit clip runs only when played, because playAutomatically is false; its event at
		// 0.5 s, the clip's end, calls exitScreen.
		B.Anim(screen.gameObject, false, new AnimationClip("IntroOut", 0.5f).Event(0.5f, "exitScreen"));
		screen.languageManager = language;
		screen.continueButton = B.Button<CommonButton>(bar, "Continue", -150, 120);
		// Each label is a child of its button, so it moves with it.
		screen.continueText = B.Text(screen.continueButton.gameObject, "text");
		screen.newGameButton = B.Button<CommonButton>(bar, "NewGame", 150, 120);
		screen.newGameText = B.Text(screen.newGameButton.gameObject, "text");
		screen.musicButton = B.Button<MuteButton>(bar, "Music", -400, 60);
		screen.menuButton = B.Button<CommonButton>(bar, "Menu", 400, 60);
		screen.moreButton = B.Button<CommonButton>(bar, "More", 300, 60);

		// The popup starts 1000 units above the centre, well outside the camera's default
		// half-height of 320, at z -5 in front of the title. NewGamePopupIn slides it to the
		// centre in 0.3 s, and NewGamePopupOut takes it back.
		GameObject popupObject = B.Obj("NewGamePopup", null, 0, 1000, -5);
		NewGamePopup popup = popupObject.AddComponent<NewGamePopup>();
		B.Anim(popupObject, false, 
			new AnimationClip("NewGamePopupIn", 0.3f).Move(new Vector3(0, 1000, -5), new Vector3(0, 0, -5)),
			new AnimationClip("NewGamePopupOut", 0.3f).Move(new Vector3(0, 0, -5), new Vector3(0, 1000, -5)));
		popup.languageManager = language;
		popup.yesButton = B.Button<CommonButton>(popupObject, "Yes", -80, -60);
		popup.noButton = B.Button<CommonButton>(popupObject, "No", 80, -60);
		popup.restartText = B.Text(popupObject, "restartText", "", 0, 40);
		screen.newGamePopup = popup;

		B.Obj("GCLoger").AddComponent<GCLoger>();
	}

	static void Comic(bool outro)
	{
		LanguageManager language = B.Keepers(true);
		GameObject comic = B.Obj("Comic");
		B.Sprite(comic, outro ? "outro_comic" : "intro_comic", 960, 640);
		// A 4 s clip with onAnimationStop events at 1, 2 and 3 s and onAnimationEnd at its end; it
		// starts on load because playAutomatically is true.
		AnimationClip clip = new AnimationClip(outro ? "Outro" : "Intro", 4)
			.Event(1, "onAnimationStop").Event(2, "onAnimationStop").Event(3, "onAnimationStop").Event(4, "onAnimationEnd");
		B.Anim(comic, true, clip);
		// ComicOutro is stored as a ComicIntro, so it must derive from it, and the shared fields
		// are set once below.
		ComicIntro script = outro ? comic.AddComponent<ComicOutro>() : comic.AddComponent<ComicIntro>();
		script.languageManager = language;
		// The Next button has no parent, so it sits at the scene root at the given position.
		script.nextButton = B.Button<CommonButton>(null, "Next", 400, -260);
		// Only the outro gets the end text and the achievement objects, and only the intro names a
		// next screen.
		if (outro)
		{
			script.endText = B.Text(comic, "endText", "", 0, -280);
			AchievementsManager achievements = B.Obj("AchievementsManager").AddComponent<AchievementsManager>();
			achievements.achievementsData = B.Data("achievements");
			achievements.languageManager = language;
			AchievementTrigger trigger = B.Obj("AchievementTrigger").AddComponent<AchievementTrigger>();
			trigger.achievementsManager = achievements;
			trigger.achievementId = "achievement_princess";
		}
		else script.nextScreen = "GameWorldPreloader";
	}

	static void Loading()
	{
		LanguageManager language = B.Keepers(false);
		LoadingScreen loading = B.Obj("LoadingScreen").AddComponent<LoadingScreen>();
		// GameWorldBackUp is registered above with the GameWorld builder, so the loader leads into
		// the game scene.
		loading.nextScreen = "GameWorldBackUp";
		loading.languageManager = language;
		loading.loaderText = B.Text(loading.gameObject, "loaderText", "", 0, -280);
	}

	static void CNMenu()
	{
		B.Keepers(true);
		CNMenu menu = B.Obj("CNMenu").AddComponent<CNMenu>();
		// The buttons step down by 60 units from y 200 to -220, and the two close buttons sit in
		// opposite corners.
		menu.btnIntructions = B.Button<CommonButton>(menu.gameObject, "Instructions", 0, 200);
		menu.btnAchievements = B.Button<CommonButton>(menu.gameObject, "Achievements", 0, 140);
		menu.btnRateThisGame = B.Button<CommonButton>(menu.gameObject, "Rate", 0, 80);
		menu.btnLeaderBoard = B.Button<CommonButton>(menu.gameObject, "LeaderBoard", 0, 20);
		menu.btnMoreTallaVex = B.Button<CommonButton>(menu.gameObject, "More", 0, -40);
		menu.btnCredits = B.Button<CommonButton>(menu.gameObject, "Credits", 0, -100);
		menu.btnPrivacyPolicy = B.Button<CommonButton>(menu.gameObject, "Privacy", 0, -160);
		menu.btnTerms = B.Button<CommonButton>(menu.gameObject, "Terms", 0, -220);
		menu.btnClose = B.Button<CommonButton>(menu.gameObject, "Close", 400, 260);
		menu.btnClose2 = B.Button<CommonButton>(menu.gameObject, "Close2", -400, -260);
	}

	static void CNCredits()
	{
		B.Keepers(true);
		CNCredits credits = B.Obj("CNCredits").AddComponent<CNCredits>();
		credits.btnClose = B.Button<CommonButton>(credits.gameObject, "Close", 400, 260);
		credits.btnClose2 = B.Button<CommonButton>(credits.gameObject, "Close2", -400, -260);
	}
}
