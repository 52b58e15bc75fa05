/*
 * Checks the popups around a flight: the upgrades shop, missions and the achievements screen,
 * tutorials, pause, play again and the win at the castle. Upgrades flies a turn-3 flight with the
 * given money and save, waits for the summary, presses through its count and taps Continue. Each
 * shop test therefore starts on the upgrades popup, with the flight's earnings added to the money.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PopupTests
{
	static void Upgrades(int money = 0, System.Action save = null)
	{
		Play.Flight(3, money, save);
		Assert.True(Play.Until(() => Play.Find("SummaryPopup(Clone)") != null));
		Play.Do("wait 2.5");
		for (int i = 0; i < 6; i++) Play.Do("fire", "wait 0.1");
		Play.Do("tap Continue", "wait 1");
	}

	[Fact]
	public void Job15_BuyingRaisesTheLevelUntilMaxedAndUnlocksTheExtras()
	{
		// With 5000 money, JakeKickUpgrade at 4 and 43 upgrades bought, one launch purchase and
		// one kick purchase max the kick and unlock the extras.
		Upgrades(5000, () => { PlayerPrefs.SetInt("JakeKickUpgrade", 4); PlayerPrefs.SetInt("upgradesBought", 43); });
		int money = PlayerPrefs.GetInt("money");
		Assert.Contains("Items/JakeLaunchUpgrade/priceFrame/price: 100", Play.Screen());
		Play.Do("tap JakeLaunchUpgrade");
		// Level 0 costs 100 and moves to level 1, whose price then reads 250.
		Assert.Equal(money - 100, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("JakeLaunchUpgrade"));
		Assert.Contains("Items/JakeLaunchUpgrade/priceFrame/price: 250", Play.Screen());
		Assert.Contains("Items/JakeLaunchUpgrade/title: JakeLaunch", Play.Screen());
		Assert.DoesNotContain("ExtraItems/LordMonochromicornUpgrade", Play.Screen());
		Play.Do("tap JakeKickUpgrade", "wait 0.5");
		Assert.True(PlayerPrefs.HasKey("JakeKickUpgradeMaxed"));
		Assert.Contains("Items/JakeKickUpgrade/max = upgrade_max", Play.Screen());
		Assert.Equal(1, PlayerPrefs.GetInt("extraUnlocked"));
		Assert.Contains("ExtraItems/LordMonochromicornUpgrade/priceFrame/price: 5000", Play.Screen());
	}

	[Fact]
	public void Job15_TooDearAnUpgradeCantBeBought()
	{
		// With no starting money and the launch at level 4, the tap must leave money and level
		// unchanged and play cantBuy.
		Upgrades(0, () => PlayerPrefs.SetInt("JakeLaunchUpgrade", 4));
		int money = PlayerPrefs.GetInt("money");
		Play.Do("tap JakeLaunchUpgrade");
		Assert.Equal(money, PlayerPrefs.GetInt("money"));
		Assert.Equal(4, PlayerPrefs.GetInt("JakeLaunchUpgrade"));
		Assert.Contains("UpgradesPopup(Clone) ♪ cantBuy", Play.Screen());
	}

	[Fact]
	public void Job16_MissionIsShownAndCompletedInFlight()
	{
		Play.Game(3, 0, () => { Play.SeenTutorials(); Play.OnlyMission("achievement_distance"); });
		Play.Do("wait 2.5");
		Assert.Contains("AchievementPopup/Text: Fly 500 more meters\n", Play.Screen());
		Play.NoHelpers();
		Play.Launch();
		// Completing the mission in flight sets its key, shows the complete icon and adds a star.
		Assert.True(Play.Until(() => PlayerPrefs.HasKey("achievement_distance")));
		Assert.Contains("AchievementPopup/CompleteIcon = achievement_complete", Play.Screen());
		Assert.Contains("Top/Stars: 1", Play.Screen());
	}

	[Fact]
	public void Job16_AchievementsScreenShowsTipsAndScrolls()
	{
		Upgrades(0, () => PlayerPrefs.SetString("achievement_kick", "true"));
		Play.Do("tap Achievements", "wait 0.5");
		string screen = Play.Screen("AchievementsItems");
		Assert.Contains("Items/AchievementButton(Clone) = achievements_kick\n", screen);
		Assert.Contains("Items/AchievementButton(Clone) = achievements_kick_off", screen);
		Play.Do("tap AchievementButton(Clone)", "wait 1");
		Assert.Contains("Description/Text: Kick Finn 1 times in one flight", Play.Screen());
		Transform items = Play.Find("AchievementsItems/Items").transform;
		float y = items.localPosition.y;
		Play.Do("drag AchievementsItems 100");
		Assert.True(items.localPosition.y > y + 10);
		Play.Do("tap Up", "wait 3");
		// Up followed by a three-second settle moves the list between 100 and 130 above its start.
		Assert.InRange(items.localPosition.y, y + 100, y + 130);
		AchievementsScroller scroller = Play.Get<AchievementsScroller>("AchievementsItems");
		// One Up per line, then five seconds, must leave the list between lines - 1 and lines line
		// heights above its start.
		for (int i = 0; i < scroller.lines; i++) Play.Do("tap Up");
		Play.Do("wait 5");
		Assert.InRange(items.localPosition.y, y + (scroller.lines - 1) * scroller.lineHeight, y + scroller.lines * scroller.lineHeight);
		Play.Do("tap UpgradesButton", "wait 1");
		// UpgradesButton leaves two UpgradesPopup objects in the scene.
		Assert.Equal(2, Engine.SceneObjects().Count(g => g.name == "UpgradesPopup(Clone)"));
	}

	[Fact]
	public void Job17_TutorialsShowOnceAndPauseAsTheirDataSays()
	{
		Play.Game();
		Play.Do("wait 2");
		Assert.Equal(0, Time.timeScale);
		Play.Do("fire");
		Assert.Equal(1, Time.timeScale);
		TutorialsManager tutorials = Play.Get<TutorialsManager>("TutorialsManager");
		// Asking again for the punt tutorial, which is already shown, must not add a second popup.
		tutorials.showTutorial("tutorial_punt");
		Assert.Single(Engine.SceneObjects(), g => g.name == "TutorialPopup(Clone)");
		tutorials.showTutorial("tutorial_summary");
		Play.Do("wait 1.5");
		// tutorial_summary keeps timeScale at 1, and its popup sits under Top at local position
		// (0, -320, 0).
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Top/TutorialPopup(Clone)/Text: Stars and records", Play.Screen());
		Assert.Equal(new Vector3(0, -320, 0), Play.Find("Top/TutorialPopup(Clone)").transform.localPosition);
	}

	[Fact]
	public void Job17_LaterTurnsSkipTheEarlyTutorials()
	{
		Play.Game(2);
		// Turn 2 marks the kick tutorial ready but has not shown the penguin one; turn 3 marks the
		// penguin tutorial ready.
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial_kick_ready"));
		Assert.False(PlayerPrefs.HasKey("tutorial_penguin"));
		Play.Do("wait 2");
		Assert.Contains("TutorialPopup(Clone)/Text: Complete the mission", Play.Screen());
		Play.Game(3);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial_penguin_ready"));
	}

	[Fact]
	public void Job18_PauseStopsTheGameUntilResumed()
	{
		Play.Flight();
		Play.Do("tap Pause", "wait 0.5");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("PausePopup/Resume = resume_button", Play.Screen());
		// Escape closes the pause popup; a second Escape followed by Reset reloads
		// GameWorldBackUp, and Home from a new pause returns to the title.
		Play.Do("key Escape", "wait 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("PausePopup/Resume", Play.Screen());
		Play.Do("key Escape", "wait 0.5", "tap Reset");
		Assert.Equal(2, Game.Lines.Count(l => l == "level: GameWorldBackUp"));
		Play.Do("wait 1", "tap Pause", "wait 0.5", "tap Home");
		Assert.Equal("GameIntroEur", Play.Level);
	}

	[Fact]
	public void Job19_PlayAgainReloadsTheGameForTheNextTurn()
	{
		Upgrades();
		Play.Do("tap Play");
		Assert.Equal(2, Game.Lines.Count(l => l == "level: GameWorldBackUp"));
		// Play reloads the game scene, and the save moves to turn 4, one past the flight's turn 3.
		Assert.Equal(4, PlayerPrefs.GetInt("turnNum"));
	}

	[Fact]
	public void Job20_ReachingTheCastleWinsTheGame()
	{
		Play.Flight();
		// After W, the iceKing sound plays and LevelWiner turns on; the outro comic then loads
		// through its preloader, and the princess achievement is saved.
		Play.Do("key W");
		Assert.Contains("GameOut(Clone) ♪ iceKing", Play.Screen());
		Assert.True(Play.Finn.GetComponent<LevelWiner>().enabled);
		Assert.True(Play.Until(() => Play.Level == "GameOutroComic", 5));
		Play.Do("wait 0.1");
		Assert.True(Play.Printed("level: GameOutroComicPreloader"));
		Assert.True(PlayerPrefs.HasKey("achievement_princess"));
	}
}
