using System;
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
		Assert.Equal("Splash", Play.Level);
		Play.Do("wait 2");
		Assert.Equal(title, Play.Level);
		Assert.True(Play.Printed("level: GameStarter"));
		Assert.True(Play.Printed(platform));
	}

	[Fact]
	public void Job02_TitleShowsItsButtonsAndContinueLoadsTheGame()
	{
		Play.Title();
		Assert.Contains("Buttons/NewGame/text: New Game", Play.Screen());
		Assert.Null(Play.Find("Continue"));
		Play.Title(turns: 1);
		Assert.Contains("Buttons/Continue/text: Continue", Play.Screen());
		Play.Do("tap Continue", "wait 0.6");
		Assert.Equal("GameWorldPreloader", Play.Level);
		Play.Do("wait 1.5");
		Assert.Equal("GameWorldBackUp", Play.Level);
	}

	[Fact]
	public void Job03_NewGameAsksFirstWhenThereIsASave()
	{
		Play.Title(turns: 3, money: 50);
		Play.Do("tap NewGame", "wait 0.5");
		Assert.Contains("NewGamePopup/restartText: Start a new game?", Play.Screen());
		Play.Do("tap Continue", "wait 1");
		Assert.Equal("GameIntroEur", Play.Level);
		Play.Do("tap No", "wait 0.5");
		Assert.DoesNotContain("restartText", Play.Screen());
		Play.Do("tap NewGame", "wait 0.5", "tap Yes", "wait 1");
		Assert.Equal("GameIntroComic", Play.Level);
		Assert.False(PlayerPrefs.HasKey("money"));
	}

	[Fact]
	public void Job03_NewGameWithoutASaveGoesStraightToTheComic()
	{
		Play.Title();
		Play.Do("tap NewGame", "wait 1");
		Assert.Equal("GameIntroComic", Play.Level);
	}

	[Fact]
	public void Job03_TitleButtonsAreIdleWhileThePopupIsUp()
	{
		Play.Title(turns: 1);
		Play.Do("tap NewGame", "wait 0.5", "tap No", "wait 0.5", "tap Continue", "wait 1");
		Assert.Equal("GameWorldPreloader", Play.Level);
	}

	[Fact]
	public void Job04_MusicButtonMutesAndUnmutes()
	{
		Play.Title();
		Play.Do("tap Music");
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("Buttons/Music = titleScreen_button_music_off", Play.Screen());
		Play.Do("tap Music");
		Assert.Equal(1, AudioListener.volume);
		Assert.Contains("Buttons/Music = titleScreen_button_music\n", Play.Screen());
	}

	[Fact]
	public void Job05_TitleKeysWipeTheSaveAndQuit()
	{
		Play.Title(turns: 2, money: 10);
		Play.Do("key R");
		Assert.False(PlayerPrefs.HasKey("money"));
		Assert.Equal(2, Game.Lines.FindAll(l => l == "level: GameIntroEur").Count);
		Play.Do("wait 1");
		Assert.Null(Play.Find("Continue"));
		Play.Do("key Escape");
		Assert.True(Play.Printed("quit"));
	}
}
