/*
 * xUnit tests that drive the game through the Play helper and check what ends up in the scene, in
 * audio sources, in component flags and in PlayerPrefs. Each test starts a run with Play.Game or
 * Play.Flight, some with a setup callback that presets PlayerPrefs, missions or Random.seed. It
 * then scripts input through Play.Do (waits, key presses, taps, fire) and polls conditions with
 * Play.Until. Finally it asserts on Play.Screen text or on objects and components looked up by
 * name.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void Job22_MusicAndAmbienceFollowTheGame()
	{
		Play.Flight();
		Play.Do("wait 0.5");
		string screen = Play.Screen();
		Assert.Contains("GameMusic/Game ♪ ingame", screen);
		Assert.Contains("AmbientSoundManager/Sky ♪ amb2", screen);
		// Waits for the crash first, then gives the music three seconds to crossfade, so LevelEnd
		// must rise above 0.5 while Game falls below 0.3.
		Assert.True(Play.Until(() => Play.Finn.hasCrashed()));
		Play.Do("wait 3");
		Assert.True(Play.Find("GameMusic/LevelEnd").GetComponent<AudioSource>().volume > 0.5f);
		Assert.True(Play.Find("GameMusic/Game").GetComponent<AudioSource>().volume < 0.3f);
		Assert.Contains("AmbientSoundManager/Ground ♪ amb1 0.6", Play.Screen());
		// The trailing newline pins the Sky volume to exactly 0, so a value that merely starts
		// with 0, such as 0.6, does not match.
		Assert.Contains("AmbientSoundManager/Sky ♪ amb2 0\n", Play.Screen());
	}

	[Fact]
	public void Job24_CameraFollowsAndTheGroundScrollsWithTheDistance()
	{
		Play.Flight();
		// Each Z press raises Finn's vertical velocity by more than 20, as the developer-key test
		// checks.
		for (int i = 0; i < 40; i++) Play.Do("key Z");
		Play.Do("wait 1");
		Assert.InRange(Camera.main.transform.position.x - Play.Finn.transform.position.x, 0, 200);
		Assert.True(Play.Find("Hills").transform.position.x > 100);
		Assert.True(Play.Until(() => Play.Finn.transform.position.x > 21000, 30));
		Play.Do("wait 1");
		float x = Play.Finn.transform.position.x;
		// Of the two ground pieces, takes whichever is nearer Finn's x; that piece must lie within
		// 1500 of Finn and show the Ground_1 element.
		GameObject ground = new[] { Play.Find("Ground1"), Play.Find("Ground2") }.OrderBy(g => Mathf.Abs(g.transform.position.x - x)).First();
		Assert.InRange(ground.transform.position.x, x - 1500, x + 1500);
		Assert.Equal("Ground_1", ground.GetComponent<exSprite>().elementName);
	}

	[Fact]
	public void Job25_CloudsHandTheirParticlesToFinn()
	{
		Play.Flight();
		for (int i = 0; i < 10; i++) Play.Do("key Z");
		Assert.True(Play.Until(() => Play.Find("CloudParticle(Clone)") != null));
		Assert.Contains("♪ cloudPuff", Play.Screen());
	}

	[Fact]
	public void Job31_DeveloperKeysPushFinnAndGiveMoney()
	{
		Play.Flight();
		float vy = Play.Finn.rigidbody.velocity.y;
		Play.Do("key Z");
		Assert.True(Play.Finn.rigidbody.velocity.y > vy + 20);
		Play.Do("key M");
		Assert.Equal(1000000, PlayerPrefs.GetInt("money"));
	}

	[Fact]
	public void KickerStatesFollowTheFsmGroups()
	{
		Play.Flight();
		GameObject jake = Play.Find("Jake");
		// Each FSM group switches a set of kicker components. Follow enables KickerFollow and
		// leaves KickerLaunch off, while boost enables KickerBoost and KickerJump and turns
		// KickerFollow off.
		Assert.Equal(KickerAI.FOLLOW_STATE, jake.GetComponent<KickerAI>().fsm.currentGroup);
		Assert.True(jake.GetComponent<KickerFollow>().enabled);
		Assert.False(jake.GetComponent<KickerLaunch>().enabled);
		Assert.True(Play.Until(() => Play.Finn.canBeBoosted()));
		Play.Do("tap Finn");
		Assert.True(Play.Until(() => jake.GetComponent<KickerAI>().fsm.currentGroup == KickerAI.BOOST_STATE, 1));
		Assert.True(jake.GetComponent<KickerBoost>().enabled && jake.GetComponent<KickerJump>().enabled);
		Assert.False(jake.GetComponent<KickerFollow>().enabled);
		Assert.True(Play.Until(() => jake.GetComponent<KickerAI>().fsm.currentGroup == KickerAI.FOLLOW_STATE, 5));
		// Right after Jake is back in follow, a tap still reads as follow when checked
		// immediately.
		Play.Do("tap Finn");
		Assert.Equal(KickerAI.FOLLOW_STATE, jake.GetComponent<KickerAI>().fsm.currentGroup);
	}

	[Fact]
	public void KickNeedsTheTutorialReadAndHeight()
	{
		Play.Game(1);
		Play.NoHelpers();
		Play.Launch();
		Assert.False(PlayerPrefs.HasKey("tutorial_kick_ready"));
		Assert.True(Play.Until(() => Play.Finn.transform.position.y > 600));
		Assert.False(Play.Finn.canBeBoosted());
		// Waits up to 3 for the game to pause at timeScale 0, then fires after a second. After
		// that, boosting is allowed exactly when Finn is still above 600.
		Assert.True(Play.Until(() => Time.timeScale == 0, 3));
		Play.Do("wait 1", "fire");
		Assert.Equal(Play.Finn.transform.position.y > 600, Play.Finn.canBeBoosted());
	}

	[Fact]
	public void HelperSlotsFollowTheUpgradesProbabilities()
	{
		Play.Game(3, 0, () => PlayerPrefs.SetInt("CloudUpgrade", 5));
		Play.Do("wait 0.1");
		HelpersSpawner spawner = Play.Get<HelpersSpawner>("HelpersSpawner");
		// The private _alocatedGOIndex array is read by reflection. With CloudUpgrade 5 it holds
		// 15 slots of 0, 6 of 1 and none of 6. The listed counts sum to 47, leaving 100 - 47 = 53
		// slots of 9999.
		int[] slots = (int[])typeof(HelpersSpawner).GetField("_alocatedGOIndex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spawner);
		Assert.Equal(15, slots.Count(i => i == 0));
		Assert.Equal(6, slots.Count(i => i == 1));
		Assert.Equal(0, slots.Count(i => i == 6));
		Assert.Equal(100 - 15 - 6 - 6 - 6 - 5 - 5 - 4, slots.Count(i => i == 9999));
	}

	[Fact]
	public void MissionsNeedTheirRequiredKeys()
	{
		for (int seed = 1; seed <= 3; seed++)
		{
			// Under seeds 1 to 3 the popup shows the achievement_kick text every time. With no
			// missions allowed, no popup exists at all.
			Play.Game(3, 0, () => { Play.SeenTutorials(); Play.OnlyMission("achievement_kick", "achievement_kick2"); Random.seed = seed; });
			Play.Do("wait 2.5");
			Assert.Contains("AchievementPopup/Text: Kick Finn 1 times in one flight", Play.Screen());
		}
		Play.Game(3, 0, () => { Play.SeenTutorials(); Play.OnlyMission(); });
		Assert.Null(Play.Find("AchievementPopup"));
	}

	[Fact]
	public void MissionChecksCountDownAndCompareAsTheirKindSays()
	{
		Play.Game(3, 0, () => { Play.SeenTutorials(); Play.OnlyMission("achievement_kick3"); });
		AchievementsManager manager = Play.Get<AchievementsManager>("AchievementsManager");
		// A failing check with 1 leaves the popup reading 2 kicks for kick3. Checking kick2, which
		// is not the active mission, fails even with 9.
		Assert.False(manager.checkAchivement("achievement_kick3", 1));
		Assert.Equal("Kick Finn 2 times in one flight", Play.Get<TextMesh>("AchievementPopup/Text").text);
		Assert.False(manager.checkAchivement("achievement_kick2", 9));
		// Passing false returns true but stores no PlayerPrefs key.
		Assert.True(manager.checkAchivement("achievement_kick3", 4, false));
		Assert.False(PlayerPrefs.HasKey("achievement_kick3"));
		Play.Game(3, 0, () => { Play.SeenTutorials(); Play.OnlyMission("achievement_birds2"); });
		manager = Play.Get<AchievementsManager>("AchievementsManager");
		// The equality check succeeds only at exactly 3. It then saves the key and leaves
		// achievementScore at 2.
		Assert.False(manager.checkAchivementByEquality("achievement_birds2", 4));
		Assert.True(manager.checkAchivementByEquality("achievement_birds2", 3));
		Assert.True(PlayerPrefs.HasKey("achievement_birds2"));
		Assert.Equal(2, manager.achievementScore);
	}

	[Fact]
	public void SummaryGivesMedalsOnlyForNewRecords()
	{
		// With maxDistance preset to 999999, distance cannot set a record. No DistanceMedal
		// appears and the stored value stays unchanged, while height and speed still earn medals.
		Play.Flight(3, 0, () => PlayerPrefs.SetInt("maxDistance", 999999));
		Assert.True(Play.Until(() => Play.Find("SummaryPopup(Clone)") != null));
		string screen = Play.Screen("SummaryPopup(Clone)");
		Assert.DoesNotContain("DistanceMedal", screen);
		Assert.Contains("HeightMedal = summary_medal", screen);
		Assert.Contains("SpeedMedal = summary_medal", screen);
		Assert.DoesNotContain("StarsMedal", screen);
		Assert.Equal(999999, PlayerPrefs.GetInt("maxDistance"));
	}
}
