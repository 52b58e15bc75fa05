/*
 * Hud builds the in-game interface as a child of the camera. It wires that interface into scripts
 * and managers the caller passes in, so the game scene must create those first. The pause, mission
 * and money popups are built directly in the scene under the HUD. The tutorial, summary, upgrades
 * and achievements popups and the launch cut are built as prefabs kept out of the scene, which
 * PopupManager and TutorialsManager receive through their fields. Most popups get an Animation
 * whose Move clips slide them between a far-off position, often 1000 units away, and an on-screen
 * one, and whose events name methods on the popup's scripts.
 */
using UnityEngine;

// The game's HUD and its popups: tutorial, summary, upgrades, achievements, pause, mission and money.
public static partial class Scenes
{
	/// <summary>
	/// Short form for the many positions below; z is 0 unless given.
	/// </summary>
	static Vector3 V(float x, float y, float z = 0) { return new Vector3(x, y, z); }

	static void Hud(GameObject cam, LanguageManager language, DataContainer data, AchievementsManager achievements, TutorialsManager tutorials,
		BeesCounter bees, PopupManager popups, GameObject finn, GameObject jake, BounceController bounce)
	{
		// far behind the world's plane, so that the HUD's and its popups' colliders never meet Finn and the world's bodies
		GameObject hud = B.Obj("HUD", cam, 0, 0, 200);
		// HUDOut gets no Move keys and no events, so it only supplies a clip of that name and
		// length.
		B.Anim(hud, false, new AnimationClip("HUDOut", 0.5f));
		// Top and BottomRight get ScreenAligners, so the texts, buttons and icons placed under
		// them are offset from those screen edges; Popups becomes PopupManager's container below.
		GameObject top = B.Obj("Top", hud), bottomRight = B.Obj("BottomRight", hud), popupsContainer = B.Obj("Popups", hud);
		top.AddComponent<ScreenAligner>().position = ScreenAligner.Position.Top;
		bottomRight.AddComponent<ScreenAligner>().position = ScreenAligner.Position.BottomRight;

		InGameGUI gui = hud.AddComponent<InGameGUI>();
		gui.languageManager = language;
		gui.dataContainer = data;
		gui.player = finn;
		gui.jake = jake;
		gui.bounceController = bounce;
		gui.enemiesCounter = bees;
		gui.achievementsManager = achievements;
		GameObject bar = B.Obj("Progress", top, 0, -30);
		B.Sprite(bar, "progress_bar", 640, 20);
		gui.finnMark = B.Obj("FinnMark", bar, -311, 0).transform;
		gui.maxDistanceMark = B.Obj("MaxDistanceMark", bar, -311, 0).transform;
		B.Sprite(gui.finnMark.gameObject, "progress_finn", 30, 30);
		B.Sprite(gui.maxDistanceMark.gameObject, "progress_record", 30, 30);
		gui.distance = B.Text(top, "Distance", "", -380, -70);
		gui.high = B.Text(top, "Height", "", -250, -70);
		gui.velocity = B.Text(top, "Speed", "", -120, -70);
		gui.stars = B.Text(top, "Stars", "", 250, -70);
		gui.pauseButton = B.Button<CommonButton>(top, "Pause", 420, -40);
		gui.kickIcon = Icon(bottomRight, "KickIcon", -80, 80);
		gui.bounceIcon = Icon(bottomRight, "BounceIcon", -200, -60);

		// The pause popup starts 1000 above, off screen. PauseIn drops it to the centre and
		// PauseOut lifts it back, each over 0.4 s.
		GameObject pause = B.Obj("PausePopup", hud, 0, 1000, -5);
		B.Sprite(pause, "pause_popup", 400, 300);
		B.Anim(pause, false, new AnimationClip("PauseIn", 0.4f).Move(V(0, 1000, -5), V(0, 0, -5)), new AnimationClip("PauseOut", 0.4f).Move(V(0, 0, -5), V(0, 1000, -5)));
		pause.AddComponent<UnstopableAnimation>();
		PausePopup pausePopup = pause.AddComponent<PausePopup>();
		pausePopup.resumeButton = B.Button<CommonButton>(pause, "Resume", 0, 60);
		pausePopup.resetButton = B.Button<CommonButton>(pause, "Reset", 0, -20);
		B.Button<ExitButton>(pause, "Home", 0, -100);
		gui.pausePopup = pausePopup;

		GameObject mission = B.Obj("AchievementPopup", top, 0, 150);
		mission.AddComponent<AudioSource>();
		B.Sprite(mission, "achievement_popup", 500, 100);
		// Plays by itself. With four keys over 2 s, each step takes 2/3 s: it drops from y 150 to
		// -130, holds, and rises back. The event at 1 s falls inside the hold and calls
		// stopAnimation.
		B.Anim(mission, true, new AnimationClip("AchievementInOut", 2).Move(V(0, 150), V(0, -130), V(0, -130), V(0, 150)).Event(1, "stopAnimation"));
		AchievementPopup missionPopup = mission.AddComponent<AchievementPopup>();
		missionPopup.languageManager = language;
		missionPopup.textMesh = B.Text(mission, "Text", "", -50, 0);
		// PriceGroup, CompleteIcon and StarsBurst all share the spot at x 200 on the popup's
		// right.
		missionPopup.priceGroup = B.Obj("PriceGroup", mission, 200, 0);
		B.Text(missionPopup.priceGroup, "Price");
		B.Sprite(B.Obj("CompleteIcon", mission, 200, 0), "achievement_complete", 60, 60);
		missionPopup.starsBurst = B.Obj("StarsBurst", mission, 200, 0);
		B.Anim(missionPopup.starsBurst, false, new AnimationClip("StarsBurst", 0.5f));
		achievements.achievementPopup = missionPopup;

		// The money frame waits off screen at y 1000. MoneyIn brings it down to y 250 near the top
		// and MoneyOut takes it back, keeping x 330 and z -3.
		GameObject money = B.Obj("Money", hud, 330, 1000, -3);
		B.Sprite(money, "money_frame", 200, 60);
		B.Anim(money, false, new AnimationClip("MoneyIn", 0.3f).Move(V(330, 1000, -3), V(330, 250, -3)), new AnimationClip("MoneyOut", 0.3f).Move(V(330, 250, -3), V(330, 1000, -3)));
		B.Text(money, "Value", "0");

		// The tutorial player is read from Finn's object, so that object must already hold a
		// PlayerAI or the field stays null.
		tutorials.tutorialPopup = TutorialPopupPrefab();
		tutorials.bottomRightContainer = bottomRight;
		tutorials.topContainer = top;
		tutorials.player = finn.GetComponent<PlayerAI>();

		popups.container = popupsContainer;
		popups.player = finn;
		popups.launcher = jake;
		popups.moneyContainer = money;
		popups.achievementsManager = achievements;
		popups.languageManager = language;
		popups.dataContainer = data;
		popups.enemiesCounter = bees;
		popups.tutorialsManager = tutorials;
		popups.upgradePopup = UpgradesPopupPrefab();
		// One z of -10 for upgrades, achievements and summary, the same z their prefabs' Out clips
		// move in; the launch cut's -20 below is nearer the camera.
		popups.upgradesPosition = popups.achievementsPosition = popups.summaryPosition = -10;
		popups.achievementsPopup = AchievementsPopupPrefab();
		popups.summaryPopup = SummaryPopupPrefab();
		// The launch cut is a prefab kept out of the scene. Its 1 s clip plays by itself and fires
		// DestroyGO at its end, on an object that also carries a GameObjectDestroyer.
		popups.launchCut = B.Prefab("LaunchCut");
		B.Sprite(popups.launchCut, "launch_cut", 960, 640);
		B.Anim(popups.launchCut, true, new AnimationClip("LaunchCut", 1).Event(1, "DestroyGO"));
		popups.launchCut.AddComponent<GameObjectDestroyer>();
		popups.launchCutPosition = -20;
		popups.hud = hud;
	}

	static GameObject TutorialPopupPrefab()
	{
		GameObject go = B.Prefab("TutorialPopup");
		// Parked far off at y 5000. Over 1.2 s, in 0.4 s steps, one clip rises in at x -250 and
		// the other drops in at x 0; each holds and then leaves, and stopAnimation at 0.6 s falls
		// inside the hold.
		go.transform.position = V(0, 5000);
		B.Sprite(go, "tutorial_popup", 400, 200);
		B.Anim(go, false,
			new AnimationClip("TutorialInOut", 1.2f).Move(V(-250, -300), V(-250, 130), V(-250, 130), V(-250, -300)).Event(0.6f, "stopAnimation"),
			new AnimationClip("TutorialInOutCenter", 1.2f).Move(V(0, 200), V(0, -320), V(0, -320), V(0, 200)).Event(0.6f, "stopAnimation"));
		TutorialPopup popup = go.AddComponent<TutorialPopup>();
		// Title and Text are made but not assigned to the script; only the icon is.
		B.Text(go, "Title", "", 0, 60);
		B.Text(go, "Text", "", 0, 0);
		popup.icon = B.Sprite(B.Obj("Icon", go, -150, 0), "tutorial_icon", 60, 60);
		return go;
	}

	static GameObject SummaryPopupPrefab()
	{
		GameObject go = B.Prefab("SummaryPopup");
		go.AddComponent<AudioSource>();
		B.Sprite(go, "summary_popup", 700, 500);
		// The popup has only an exit clip: SummaryOut lifts it 1000 up from the z -10 plane over
		// 0.4 s.
		B.Anim(go, false, new AnimationClip("SummaryOut", 0.4f).Move(V(0, 0, -10), V(0, 1000, -10)));
		SummaryPopup s = go.AddComponent<SummaryPopup>();
		// The rows step down by 60 units from y 150 to -30, with labels at x -100 and scores at x
		// 150; the total row sits lower, at -120.
		s.totalLabel = B.Text(go, "TotalLabel", "", -200, -120);
		s.distance = B.Text(go, "Distance", "", -100, 150);
		s.maxHeight = B.Text(go, "MaxHeight", "", -100, 90);
		s.maxVelocity = B.Text(go, "MaxVelocity", "", -100, 30);
		s.maxStars = B.Text(go, "MaxStars", "", -100, -30);
		s.distanceScore = B.Text(go, "DistanceScore", "", 150, 150);
		s.maxHeightScore = B.Text(go, "MaxHeightScore", "", 150, 90);
		s.maxVelocityScore = B.Text(go, "MaxVelocityScore", "", 150, 30);
		s.maxStarsScore = B.Text(go, "MaxStarsScore", "", 150, -30);
		s.totalScore = B.Text(go, "TotalScore", "", 150, -120);
		s.continueButton = B.Button<CommonButton>(go, "Continue", 250, -200);
		// The button's label is an exSpriteFont child rather than a TextMesh like the other texts.
		s.continueButtonLabel = B.Obj("Label", s.continueButton.gameObject).AddComponent<exSpriteFont>();
		s.finnMark = B.Obj("FinnMark", go, -250, 210);
		B.Sprite(s.finnMark, "progress_finn", 30, 30);
		s.distanceMedal = B.Obj("DistanceMedal", go, 250, 150);
		s.maximunHeightMedal = B.Obj("HeightMedal", go, 250, 90);
		s.maximunSpeedMedal = B.Obj("SpeedMedal", go, 250, 30);
		s.maximunEnemiesMedal = B.Obj("StarsMedal", go, 250, -30);
		// All four medals share one element and size and sit at x 250, level with the score rows.
		foreach (GameObject medal in new[] { s.distanceMedal, s.maximunHeightMedal, s.maximunSpeedMedal, s.maximunEnemiesMedal }) B.Sprite(medal, "summary_medal", 40, 40);
		return go;
	}

	static GameObject UpgradesPopupPrefab()
	{
		GameObject go = B.Prefab("UpgradesPopup");
		go.AddComponent<AudioSource>();
		// Unlike the other popups, UpgradesOut moves this one 1000 down rather than up.
		B.Anim(go, false, new AnimationClip("UpgradesOut", 0.4f).Move(V(0, 0, -10), V(0, -1000, -10)));
		UpgradesPopup popup = go.AddComponent<UpgradesPopup>();
		popup.upgradeData = B.Data("upgrades");
		popup.achievementsButton = B.Button<CommonButton>(go, "Achievements", 380, -260);
		B.Obj("Items", go);
		GameObject extras = B.Obj("ExtraItems", go, 450, -1000);
		// ExtraItems waits at y -1000. ExtraUpgradeIn raises it to -100 over 1 s and
		// ExtraUpgradeFastIn over 0.3 s, and ExtraUpgradeOut returns it.
		Vector3 off = V(450, -1000), on = V(450, -100);
		B.Anim(extras, false, new AnimationClip("ExtraUpgradeIn", 1).Move(off, on), new AnimationClip("ExtraUpgradeFastIn", 0.3f).Move(off, on), new AnimationClip("ExtraUpgradeOut", 0.3f).Move(on, off));
		// Same sprite and box that B.Button would give an object named Play, but with no
		// AudioSource.
		GameObject play = B.Obj("Play", go, -380, -260);
		B.Sprite(play, "play_button");
		B.Box(play, 100, 100);
		play.AddComponent<ContinueButton>();

		// The upgrade button template is a prefab of its own, handed to the popup as
		// upgradeButton.
		GameObject button = B.Prefab("UpgradeButton");
		B.Box(button, 130, 160);
		UpgradeButton script = button.AddComponent<UpgradeButton>();
		script.clickAnimation = B.Anim(button, false, new AnimationClip("UpgradeClick", 0.3f));
		script.commonFrame = B.Sprite(B.Obj("commonFrame", button), "upgrade_frame", 130, 160);
		script.goldFrame = B.Sprite(B.Obj("goldFrame", button), "upgrade_frame_gold", 130, 160);
		script.icon = B.Sprite(B.Obj("icon", button, 0, 10), "upgrade_icon", 80, 80);
		script.max = B.Sprite(B.Obj("max", button, 0, -55), "upgrade_max", 80, 30);
		// max and priceFrame share one spot at y -55 below the icon, as lockTitle and title share
		// y 60 above it.
		script.priceFrame = B.Sprite(B.Obj("priceFrame", button, 0, -55), "upgrade_price", 80, 30);
		script.price = B.Text(script.priceFrame.gameObject, "price");
		script.lockTitle = B.Text(button, "lockTitle", "", 0, 60);
		script.title = B.Text(button, "title", "", 0, 60);
		B.Sprite(B.Obj("tapFXs", button), "upgrade_tap", 130, 160);
		// Six frames, UpgradeLevels_0 to UpgradeLevels_5, 0.1 s apart and not looping; SpriteAnim
		// also gives the level object a sprite showing the first frame.
		exSpriteAnimClip levels = B.Clip("UpgradeLevels", false, 6);
		script.upgradeAnimation = B.SpriteAnim(B.Obj("level", button, 0, -30), levels);
		popup.upgradeButton = button;
		return go;
	}

	static GameObject AchievementsPopupPrefab()
	{
		GameObject go = B.Prefab("AchievementsPopup");
		go.AddComponent<AudioSource>();
		Animation anim = B.Anim(go, false, new AnimationClip("AchievementsOut", 0.4f).Move(V(0, 0, -10), V(0, 1000, -10)));
		AchievementsPopup popup = go.AddComponent<AchievementsPopup>();
		popup.achievementData = B.Data("achievements");
		popup.achievementDescriptionTextField = B.Text(B.Obj("Description", go, 0, -400), "Text");

		GameObject items = B.Obj("AchievementsItems", go);
		GameObject list = B.Obj("Items", items);
		// The collider covers the 450 by 380 list area, and exSoftClip is given the same 380
		// height.
		B.Box(items, 450, 380);
		items.AddComponent<exSoftClip>().height = 380;
		AchievementsScroller scroller = items.AddComponent<AchievementsScroller>();
		scroller.container = list.transform;
		scroller.upButton = B.Button<CommonButton>(go, "Up", 300, 100);
		scroller.downButton = B.Button<CommonButton>(go, "Down", 300, -100);
		AchievementsDragger dragger = items.AddComponent<AchievementsDragger>();
		dragger.container = list.transform;
		// The dragger's height is fixed at 14 rows of 126.66 units, 1773.24 in all, whatever the
		// number of entries in the data.
		dragger.containerHeight = 14 * 126.66f;

		// The upgrades button sits at the bottom left, at -380, -260 inside HUB and
		// ScreenAlignerBL, and is handed this popup's own Animation.
		UpgradesButton upgrades = B.Button<UpgradesButton>(B.Obj("ScreenAlignerBL", B.Obj("HUB", go), -380, -260), "UpgradesButton", 0, 0);
		upgrades.parentAnimation = anim;
		GameObject play = B.Obj("Play", go, 380, -260);
		B.Sprite(play, "play_button");
		B.Box(play, 100, 100);
		play.AddComponent<ContinueButton>();

		GameObject button = B.Prefab("AchievementButton");
		B.Sprite(button, "achievement_icon", 100, 100);
		B.Box(button, 100, 100);
		button.AddComponent<AudioSource>();
		button.AddComponent<AchievementButton>();
		B.Sprite(B.Obj("stars", button, 0, -40), "achievements_stars0001", 80, 20);
		popup.achievementButton = button;
		popup.achievementLine = B.Prefab("AchievementLine");
		B.Sprite(popup.achievementLine, "achievements_line", 420, 4);
		return go;
	}
}
