using UnityEngine;
using Xunit;

public class MenuTests
{
	[Theory]
	[InlineData("EUR", "LinuxPlayer", "GameIntroEur")]
	[InlineData("USA", "LinuxPlayer", "GameIntro")]
	[InlineData("LATAM", "LinuxPlayer", "GameIntroLatam")]
	[InlineData("EUR", "Android", "GameIntroAndroid")]
	public void Job01_BootGoesFromSplashToTheTitleOfTheZone(string zone, string platform, string title)
	{
		Play.Start("--zone", zone, "--platform", platform);
		Play.Do("wait 1");
		Assert.Equal("Splash", Application.loadedLevelName);
		Play.Do("wait 2");
		Assert.Equal(title, Application.loadedLevelName);
		Assert.True(Play.Printed("level: GameStarter"));
		Assert.True(Play.Printed(platform));
	}
}
