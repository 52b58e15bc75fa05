/*
 * Checks the flight part of a turn: the punt from the power meter, the HUD while Finn is airborne,
 * the cosmos and fire states, and the kick. Each test builds a save through Play.Game or
 * Play.Flight and drives the game with typed commands. It then reads the screen text, printed
 * lines, PlayerPrefs and Finn's rigidbody, and uses Play.Until so that physics checks wait for a
 * state instead of a fixed delay.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests
{
	[Fact]
	public void Job08_PuntWaitsForTheTutorialThenFlingsFinn()
	{
		// Play.German runs as the save callback, after Title has booted, so the comma-decimal
		// culture stays in effect through the whole punt.
		Play.Game(1, 0, Play.German);
		Play.Do("wait 2");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("TutorialPopup(Clone)/Text: Tap the power meter", Play.Screen());
		// fire closes the paused tutorial; the first tap starts the needle and the second, 0.3
		// seconds later, punts.
		Play.Do("fire", "tap PowerCharger", "wait 0.3", "tap PowerCharger");
		float ratio = Play.Get<PowerCharger>("PowerCharger").currentRatio;
		Play.Do("wait 0.3");
		Assert.True(Play.Finn.isFlying());
		// For ratio 0.5 this gives (100 + 100) * 10 * cos 45° ≈ 1414, which is then checked within
		// 3% either way.
		float expected = (100 + ratio * 200) * 10 * Mathf.Cos(Mathf.PI / 4);
		Assert.InRange(Play.Finn.rigidbody.velocity.x, expected * 0.97f, expected * 1.03f);
		Assert.True(Play.Printed("Unity3D Android: Click | Kick Finn | Home or Game |  | AYAKM | CN"));
	}

	[Fact]
	public void Job08_MaxedLaunchAtFullPowerIsASuperPunt()
	{
		Play.Game(3, 0, () => { PlayerPrefs.SetInt("JakeLaunchUpgradeMaxed", 1); Play.OnlyMission("achievement_maxPower"); });
		Play.Launch(0.96f);
		Assert.True(Play.Printed("Unity3D Android: Click | Kick Finn | Home or Game |  | AYAKM | CN"));
		Assert.True(PlayerPrefs.HasKey("achievement_maxPower"));
		Assert.NotNull(Play.Find("LaunchCut(Clone)"));
		Play.Do("wait 1");
		Assert.Null(Play.Find("LaunchCut(Clone)"));
	}

	[Fact]
	public void Job09_HudFollowsTheFlight()
	{
		Play.Game(3, 0, () => { Play.SeenTutorials(); PlayerPrefs.SetInt("JakeLaunchUpgrade", 4); PlayerPrefs.SetInt("upgradesBought", 45); });
		Play.Launch(1);
		Play.Do("wait 1");
		Transform finn = Play.Finn.transform;
		Assert.True(finn.position.y > 2000);
		string screen = Play.Screen("HUD/Top");
		// The HUD shows the position divided by 10 and rounded, so x = 23456 reads 2346.
		Assert.Contains("Top/Distance: " + Mathf.Round(finn.position.x / 10), screen);
		Assert.Contains("Top/Height: " + Mathf.Round(finn.position.y / 10), screen);
		Assert.True(Play.Get<Transform>("FinnMark").localPosition.x > -311);
		// Ten X presses must not push the horizontal speed past maxSpeed.
		for (int i = 0; i < 10; i++) Play.Do("key X");
		Assert.True(Play.Finn.rigidbody.velocity.x <= Play.Finn.maxSpeed);
	}

	[Fact]
	public void Job09_CosmosGivesAHelmAndAFastFallSetsFinnOnFire()
	{
		Play.Flight();
		for (int i = 0; i < 25; i++) Play.Do("key Z");
		Assert.True(Play.Until(() => Play.Finn.transform.position.y > 4000));
		Play.Do("wait 0.1");
		Assert.Contains("Finn/Sprite = FinnCosmonaut", Play.Screen("Finn"));
		Assert.True(Play.Until(() => Play.Finn.isOnFire()));
		Assert.True(Play.Finn.rigidbody.velocity.y < -2200);
		Assert.NotNull(Play.Find("Helm(Clone)"));
		Assert.False(Play.Finn.canCollideWithHelpers());
	}

	[Fact]
	public void Job10_KickAddsSpeedAndStartsTheCooldown()
	{
		Play.Flight(save: () => { Play.German(); PlayerPrefs.SetInt("JakeKickUpgrade", 1); });
		Assert.True(Play.Until(() => Play.Finn.canBeBoosted()));
		float vx = Play.Finn.rigidbody.velocity.x;
		Play.Do("tap Finn");
		// The kick must add over 300 to the speed read before the tap, within two seconds.
		Assert.True(Play.Until(() => Play.Finn.rigidbody.velocity.x > vx + 300, 2));
		Assert.False(Play.Get<CommonButton>("KickIcon").enabled);
		Play.Do("tap KickIcon");
		Assert.Contains("KickIcon ♪ disabledMouseClick", Play.Screen());
		Assert.True(Play.Until(() => Play.Get<CommonButton>("KickIcon").enabled, 6));
	}

	[Fact]
	public void Job10_KickOnFireIsAnUberKick()
	{
		Play.Flight();
		for (int i = 0; i < 10; i++) Play.Do("key Z");
		Assert.True(Play.Until(() => Play.Finn.transform.position.y > 2000));
		Play.Do("key C", "key C", "key C", "key C");
		Assert.True(Play.Finn.isOnFire());
		Play.Do("tap Finn");
		Assert.True(Play.Until(() => !Play.Finn.isOnFire(), 2));
		Assert.True(Play.Finn.rigidbody.velocity.x > 2000);
		Assert.Contains("Finn ♪ uberKick", Play.Screen());
	}
}
