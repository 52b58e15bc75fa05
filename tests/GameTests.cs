/*
 * Checks what happens during and after a flight: bouncing off Jake, helpers and the riders they
 * start, penguins counted as stars, and the crash summary that pays out money. Play.Flight leaves
 * the helper spawner inactive, so helper tests turn it back on and move one helper onto Finn by
 * hand. RiderTests wraps that in Touch and Ride, which pick a helper by its index in the spawner's
 * gameObjects list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void Job11_TapInTheZoneBouncesFinnOffJake()
	{
		Play.Flight();
		BounceController zone = Play.Get<BounceController>("BounceZone");
		// The tap only counts while Finn is inside the bounce zone's collider, so the test waits
		// for that first.
		Assert.True(Play.Until(() => zone.isInsideTheCollider()));
		Play.Do("fire");
		Assert.True(zone.isReady());
		// Waits up to three seconds for Jake's reboundsAmount to reach zero, after which Finn must
		// be moving up.
		Assert.True(Play.Until(() => Play.Get<KickerFollow>("Jake").reboundsAmount == 0, 3));
		Assert.True(Play.Finn.rigidbody.velocity.y > 0);
		Assert.Contains("Finn ♪ bounce", Play.Screen());
		Assert.NotNull(Play.Find("Jake"));
	}

	[Fact]
	public void Job11_MissedBounceCrashesFinnIntoJake()
	{
		Play.Flight();
		// Firing right after the launch, before Finn is in the zone, leaves the zone not ready, so
		// Finn crashes and Jake's object is removed.
		Play.Do("fire");
		Assert.False(Play.Get<BounceController>("BounceZone").isReady());
		Assert.True(Play.Until(() => Play.Find("Jake") == null));
		Assert.True(Play.Finn.isCrashing());
		Assert.Contains("Finn/Sprite = FinnJakeCrash1", Play.Screen("Finn"));
		Assert.NotNull(Play.Find("BounceMissExplosion(Clone)"));
	}

	[Fact]
	public void Job12_TouchingAHelperStartsItsAction()
	{
		Play.Flight();
		Play.Do("wait 0.5");
		Play.Helpers.SetActive(true);
		HelpersSpawner helpers = Play.Get<HelpersSpawner>("HelpersSpawner");
		GameObject cloud = helpers.gameObjects[0];
		float vy = Play.Finn.rigidbody.velocity.y;
		// The cloud's ActionContainer is reset before it is placed on Finn, and 0.1 seconds later
		// Finn's vertical speed must be at least 200 higher.
		cloud.GetComponent<ActionContainer>().reset();
		cloud.transform.position = Play.Finn.transform.position;
		Play.Do("wait 0.1");
		Assert.True(Play.Finn.rigidbody.velocity.y >= vy + 200);
		Assert.Contains("Finn ♪ cloud", Play.Screen());
		Assert.False(Play.Finn.GetComponent<CloudForce>().enabled);
	}

	[Fact]
	public void Job12_BirdsAreGatheredByTaps()
	{
		Play.Flight();
		Play.Do("wait 0.5");
		Play.Finn.GetComponent<BirdsRider>().enabled = true;
		Play.Do("wait 0.8", "tap Bird(Clone)", "wait 0.1");
		Assert.Contains("Finn/Sprite = Finn1Birds", Play.Screen("Finn"));
		Assert.True(Play.Until(() => !Play.Finn.GetComponent<BirdsRider>().enabled, 4));
		Assert.NotNull(Play.Find("Feather(Clone)"));
	}

	[Fact]
	public void Job13_TappedPenguinIsCountedAsAStar()
	{
		Play.Flight();
		for (int i = 0; i < 10; i++) Play.Do("key Z");
		Assert.True(Play.Until(() => Play.Find("Penguin(Clone)") != null, 10));
		Play.Do("wait 1", "tap Penguin(Clone)", "wait 0.1");
		Assert.Equal(1, Play.Get<BeesCounter>("BeesCounter").count);
		Assert.Contains("Top/Stars: 1", Play.Screen("Top"));
	}

	[Fact]
	public void Job13_MissedPenguinDivesAndFliesOff()
	{
		Play.Flight();
		for (int i = 0; i < 10; i++) Play.Do("key Z");
		Assert.True(Play.Until(() => Play.Find("Penguin(Clone)") != null, 10));
		EnemyAI penguin = Play.Get<EnemyAI>("Penguin(Clone)");
		// An untapped penguin must enter GO_STATE or GO_BACK_STATE within six seconds, then
		// LIMBO_STATE within two, where its object is inactive and no star is counted.
		Assert.True(Play.Until(() => penguin.fsm.currentGroup == EnemyAI.GO_STATE || penguin.fsm.currentGroup == EnemyAI.GO_BACK_STATE, 6));
		Assert.True(Play.Until(() => penguin.fsm.currentGroup == EnemyAI.LIMBO_STATE, 2));
		Assert.False(penguin.gameObject.activeSelf);
		Assert.Equal(0, Play.Get<BeesCounter>("BeesCounter").count);
	}

	[Fact]
	public void Job30_TouchOnAPenguinTapsIt()
	{
		Play.Flight();
		for (int i = 0; i < 10; i++) Play.Do("key Z");
		Assert.True(Play.Until(() => Play.Find("Penguin(Clone)") != null, 10));
		Play.Do("wait 1");
		// A touch on the penguin counts the same as a tap.
		Play.Do("touch Penguin(Clone)");
		Assert.Equal(1, Play.Get<BeesCounter>("BeesCounter").count);
	}

	[Fact]
	public void Job14_CrashShowsTheSummaryAndAddsTheMoney()
	{
		Play.Flight(money: 100);
		Assert.True(Play.Until(() => Play.Find("SummaryPopup(Clone)") != null));
		int distance = PlayerPrefs.GetInt("maxDistance");
		Assert.True(distance > 0);
		Assert.Contains("SummaryPopup(Clone)/Distance: " + distance, Play.Screen());
		int total = PlayerPrefs.GetInt("money") - 100;
		// The money gained equals the sum of the maxDistance, maxHeight and maxSpeed records; with
		// 100 to start and records of 300, 40 and 60, money ends at 500.
		Assert.Equal(distance + PlayerPrefs.GetInt("maxHeight") + PlayerPrefs.GetInt("maxSpeed"), total);
		Play.Do("wait 2.5");
		for (int i = 0; i < 6; i++) Play.Do("fire", "wait 0.1");
		Assert.Contains("SummaryPopup(Clone)/TotalScore: " + total, Play.Screen());
		Assert.Contains("Money/Value: " + (100 + total), Play.Screen());
		Play.Do("tap Continue", "wait 1");
		Assert.NotNull(Play.Find("UpgradesPopup(Clone)"));
		Assert.True(Play.Until(() => Play.Finn.rigidbody.velocity.x == 0, 5));
	}

	[Fact]
	public void Job14_ContinueDuringTheCountStopsIt()
	{
		Play.Flight();
		Assert.True(Play.Until(() => Play.Find("SummaryPopup(Clone)") != null));
		Play.Do("tap Continue", "wait 3");
		Assert.NotNull(Play.Find("UpgradesPopup(Clone)"));
		// Continue during the count must still reach the upgrades popup, with the results
		// page-view line never printed.
		Assert.False(Play.Printed("Unity3D Android: BGO_APP_PAGEVIEW | Game Results | Game |  | AYAKM | CN"));
	}
}

public class RiderTests
{
	/// <summary>
	/// Touches Finn with the helper at the given index after the given wait and no offset, checks
	/// that the rider component T on Finn is enabled, and returns it.
	/// </summary>
	static T Ride<T>(int helper, float after = 0.5f) where T : Rider
	{
		Touch(helper, after, Vector3.zero);
		Play.Do("wait 0.1");
		Assert.True(Play.Finn.GetComponent<T>().enabled);
		return Play.Finn.GetComponent<T>();
	}

	// A flight in which the helper meets Finn at the given offset from him.
	static void Touch(int helper, float after, Vector3 offset)
	{
		Play.Flight();
		Play.Do("wait " + after);
		Play.Helpers.SetActive(true);
		GameObject h = Play.Get<HelpersSpawner>("HelpersSpawner").gameObjects[helper];
		h.GetComponent<ActionContainer>().reset();
		h.transform.position = Play.Finn.transform.position + offset;
	}

	[Fact]
	public void Job12_BlastronautAimsItsLaserByTheSideFinnComesFrom()
	{
		foreach (float dx in new[] { 100f, -40f })
		{
			// Helper 2 is placed 50 above Finn and to his right or left; the laser's up vector
			// must point along x the same way as the offset, and each pass starts a fresh flight.
			Touch(2, 0.5f, new Vector3(dx, 50, 0));
			Play.Do("wait 0.02");
			Assert.Equal(Mathf.Sign(dx), Mathf.Sign(Play.Find("Laser(Clone)").transform.up.x));
		}
	}

	[Fact]
	public void Job12_CometIsGrippedByTapsThenRidden()
	{
		Ride<CometRider>(5);
		Assert.NotNull(Play.Find("CometBall(Clone)"));
		// Four taps move Finn to the comet-gripping sprite, and three more to the riding one.
		Play.Do("fire", "fire", "fire", "fire", "wait 0.1");
		Assert.Contains("Finn/Sprite = FinnComet_", Play.Screen("Finn")); // each tap counts once, whatever the frame's physics steps
		Play.Do("fire", "fire", "fire", "wait 0.1");
		Assert.Contains("Finn/Sprite = FinnCometRide_", Play.Screen("Finn"));
		Assert.Contains("Finn ♪ cometRide", Play.Screen());
	}

	[Fact]
	public void Job12_FrozenFinnBreaksFreeByTaps()
	{
		IceRider ice = Ride<IceRider>(7);
		Assert.True(Play.Finn.isFrozen());
		Assert.Contains("Finn/Sprite = FinnFrozen_0", Play.Screen("Finn"));
		for (int i = 0; i < 6 && ice.enabled; i++) Play.Do("tap Finn");
		Assert.False(ice.enabled);
		Assert.NotNull(Play.Find("IceParticle(Clone)"));
	}

	[Fact]
	public void Job14_FrozenFallIsBuried()
	{
		// With the touch at 1.5 seconds, the frozen Finn must crash within three seconds and show
		// the buried sprite.
		Ride<IceRider>(7, 1.5f);
		Assert.True(Play.Until(() => Play.Finn.hasCrashed(), 3));
		Assert.Contains("Finn/Sprite = FinnBurried", Play.Screen("Finn"));
		Assert.NotNull(Play.Find("IceExplosion(Clone)"));
	}

	[Fact]
	public void Job12_RainicornClimbsWhileTapped()
	{
		Ride<RainicornRider>(4);
		Assert.Contains("Finn/Sprite = FinnRainicorn_", Play.Screen("Finn"));
		for (int i = 0; i < 10; i++) Play.Do("fire");
		Vector3 v = Play.Finn.rigidbody.velocity;
		// After ten taps, the flight angle atan2(vy, vx) must lie between 0.3 and 0.45 radians,
		// and two seconds without taps must bring it below 0.3.
		Assert.InRange(Mathf.Atan2(v.y, v.x), 0.3f, 0.45f);
		Play.Do("wait 2");
		v = Play.Finn.rigidbody.velocity;
		Assert.True(Mathf.Atan2(v.y, v.x) < 0.3f);
	}
}
