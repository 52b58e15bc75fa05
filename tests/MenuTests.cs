/*
 * Checks the menus and screens outside the flight: boot through the splash to the zone's title,
 * title buttons and save handling, the intro and outro comics, loading, language and screen-size
 * setup, and the services menu, sounds and analytics lines. The --zone, --platform and --screen
 * arguments to Play.Start choose the title level and layout the boot ends on. Play.InLanguage sets
 * LANG only around its test.
 */
using System;
using System.IO;
using System.Linq;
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
		// At 0.3 seconds the splash is still up; by 1.3 seconds the title level for the zone and
		// platform has loaded.
		Play.Do("wait 0.3");
		Assert.Equal("Splash", Play.Level);
		Play.Do("wait 1");
		Assert.Equal(title, Play.Level);
		Assert.True(Play.Printed("level: GameStarter"));
		Assert.True(Play.Printed(platform));
	}

	[Fact]
	public void Job02_TitleShowsItsButtonsAndContinueLoadsTheGame()
	{
		Play.Title();
		Assert.Contains("Buttons/NewGame/text: New Game", Play.Screen());
		// Without a save the title has no Continue button; Title(turns: 1) restarts with turnNum
		// 1, and the button appears.
		Assert.Null(Play.Find("Continue"));
		Play.Title(turns: 1);
		Assert.Contains("Buttons/Continue/text: Continue", Play.Screen());
		// Continue goes through GameWorldPreloader first and reaches GameWorldBackUp about two
		// seconds after the tap.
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
		// Only Yes starts a new game: the comic loads and the money key is gone from the save.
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
	public void Job03_NoGivesTheButtonsBack()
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
		// The Music button toggles the listener volume between 0 and 1 and swaps the button image.
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("Buttons/Music = titleScreen_button_music_off", Play.Screen());
		Play.Do("tap Music");
		Assert.Equal(1, AudioListener.volume);
		// The trailing \n makes the match exact, so that titleScreen_button_music_off cannot
		// satisfy it.
		Assert.Contains("Buttons/Music = titleScreen_button_music\n", Play.Screen());
	}

	[Fact]
	public void Job05_TitleKeysWipeTheSaveAndQuit()
	{
		Play.Title(turns: 2, money: 10);
		// R deletes the save and reloads the title, so its level line is printed a second time.
		Play.Do("key R");
		Assert.False(PlayerPrefs.HasKey("money"));
		Assert.Equal(2, Game.Lines.FindAll(l => l == "level: GameIntroEur").Count);
		Play.Do("wait 1");
		Assert.Null(Play.Find("Continue"));
		Play.Do("key Escape");
		Assert.True(Play.Printed("quit"));
	}

	[Fact]
	public void Job01_StartReportsACommandItCantReadAndGoesOn()
	{
		Play.Title(turns: 1);
		TextReader stdin = Console.In;
		// The script reaches Program.Main through standard input; it must report the drag with no
		// amount and the lower-case key, and still end on the title level.
		Console.SetIn(new StringReader("wait 3\nwait\ntap\ndrag Continue\ndrag Continue up\nkey r\nwait 0.1\n"));
		// Standard input is restored in finally so that later tests read the real console.
		try { Program.Main(new string[0]); }
		finally { Console.SetIn(stdin); }
		Assert.True(Play.Printed("missing argument: drag Continue"));
		Assert.True(Play.Printed("bad command: key r"));
		Assert.Equal("GameIntroEur", Play.Level);
	}
}

public class ScreenTests
{
	[Fact]
	public void Job06_ComicStopsAtEachPanelUntilNext()
	{
		Play.Title();
		Play.Do("tap NewGame", "wait 2");
		Animation comic = Play.Get<Animation>("Comic");
		// The intro animation stands at speed 0 while a panel waits for Next.
		Assert.Equal(0, comic["Intro"].speed);
		// Two Next taps, each followed by 1.2 seconds, stay on the comic; the third loads
		// GameWorldPreloader.
		Play.Do("tap Next", "wait 1.2", "tap Next", "wait 1.2");
		Assert.Equal("GameIntroComic", Play.Level);
		Play.Do("tap Next", "wait 1.2");
		Assert.Equal("GameWorldPreloader", Play.Level);
	}

	[Theory]
	[InlineData("EUR", "LinuxPlayer", "GameIntroEur")]
	[InlineData("USA", "LinuxPlayer", "GameIntro")]
	[InlineData("LATAM", "Android", "GameIntroAndroid")]
	public void Job06_OutroComicEndsOnTheTitleOfTheZone(string zone, string platform, string title)
	{
		Play.Start("--zone", zone, "--platform", platform);
		Application.LoadLevel("GameOutroComicPreloader");
		Play.Do("wait 0.2");
		Assert.Equal("GameOutroComic", Play.Level);
		Assert.Contains("Comic/endText: The End", Play.Screen());
		Play.Do("wait 1.2", "tap Next", "wait 1.2", "tap Next", "wait 1.2", "tap Next", "wait 1.2");
		Assert.Equal(title, Play.Level);
	}

	[Fact]
	public void Job07_LoadingScreenShowsItsTextThenTheGame()
	{
		Play.Title(turns: 1);
		Play.Do("tap Continue", "wait 0.6");
		Assert.Contains("LoadingScreen/loaderText: Loading...", Play.Screen());
		Play.Do("wait 1.2");
		Assert.Equal("GameWorldBackUp", Play.Level);
	}

	[Theory]
	[InlineData("es_ES.UTF-8", "Nuevo juego", "Finn", "titleSpanish")]
	[InlineData("ar_EG.UTF-8", "ةديدج ةبعل", "araFinn", "title")]
	[InlineData("fr_FR.UTF-8", "New Game", "Finn", "title")]
	public void Job21_TitleSpeaksTheSystemLanguage(string lang, string newGame, string font, string image)
	{
		// LANG is set only for the lambda and is restored afterwards, even if an assertion fails.
		Play.InLanguage(lang, () =>
		{
			Play.Title();
			Assert.Contains("Buttons/NewGame/text: " + newGame, Play.Screen());
			Assert.Equal(font, Play.Get<TextMesh>("NewGame/text").font.name);
			Assert.Equal(image, Play.Get<MeshRenderer>("Logo").material.mainTexture.name);
		});
	}

	[Fact]
	public void Job21_LanguageManagerFallsBackAndReversesArabicLines()
	{
		Play.InLanguage("ar_EG.UTF-8", () =>
		{
			Play.Title();
			LanguageManager language = Play.Get<LanguageManager>("LanguageManager");
			// An unknown key gives "?", and Arabic text comes back reversed line by line, so
			// theEnd reads dnE ehT.
			Assert.Equal("?", language.getText("no_such_text"));
			Assert.Equal("dnE ehT", language.getText("theEnd"));
			Assert.Equal("؟ةديدج ةبعل ءدب\nكمدقت عيضيس", language.getText("restart"));
		});
	}

	[Fact]
	public void Job21_UsaIsNotLocalized()
	{
		Play.InLanguage("es_ES.UTF-8", () =>
		{
			// The USA zone keeps the English New Game text even under a Spanish LANG.
			Play.Start("--zone", "USA");
			Play.Do("wait 3");
			Assert.Contains("Buttons/NewGame/text: New Game", Play.Screen());
		});
	}

	[Theory]
	[InlineData("1024x768", 1024, 768, 16, -384)]
	[InlineData("1136x640", 1137, 640, 960, -320)]
	public void Job23_ScreenSizeSetsTheViewAndTheImages(string screen, float width, float height, int textureWidth, float barY)
	{
		Play.Start("--screen", screen);
		Play.Do("wait 3");
		CameraSizeAdapter adapter = Play.Get<CameraSizeAdapter>("Main Camera");
		Assert.Equal(new Vector2(width, height), adapter.getCurrentSize());
		Assert.Equal(height / 2, Camera.main.orthographicSize);
		Assert.Equal(textureWidth, Play.Get<MeshRenderer>("Logo").material.mainTexture.width);
		Assert.Equal(width, Play.Get<exSprite>("Logo").width);
		Assert.Equal(barY, Play.Find("Buttons").transform.localPosition.y);
		Assert.Equal(width / 960, Play.Find("Buttons").transform.localScale.x, 3);
	}
}

public class ServiceTests
{
	[Fact]
	public void Job26_GameCenterNeverSignsIn()
	{
		Play.Start("--zone", "USA");
		Play.Do("wait 3");
		// In the USA zone the failed sign-in is printed, and tapping Menu, then Achievements and
		// LeaderBoard, ends on CNMenu.
		Assert.True(Play.Printed("Failed to authenticate"));
		Play.Do("tap Menu", "tap Achievements", "tap LeaderBoard");
		Assert.Equal("CNMenu", Play.Level);
	}

	[Fact]
	public void Job27_CnMenuOpensPagesAndCloses()
	{
		Play.Title();
		Play.Do("tap Menu");
		Assert.Equal("CNMenu", Play.Level);
		Play.Do("tap Instructions", "tap Close");
		Assert.True(Play.Printed("level: CNInstructions"));
		Play.Do("tap Credits", "tap Close2");
		Assert.True(Play.Printed("level: CNCredits"));
		Play.Do("tap Rate", "tap More", "tap Privacy", "tap Terms");
		Assert.Equal(4, Game.Lines.FindAll(l => l.StartsWith("url: http")).Count);
		Play.Do("tap Close");
		Assert.Equal("GameIntro", Play.Level);
	}

	[Theory]
	[InlineData("USA", true)]
	[InlineData("LATAM", true)]
	[InlineData("EUR", false)]
	public void Job28_MoreGamesOpensTheZonesPage(string zone, bool opens)
	{
		Play.Start("--zone", zone);
		Play.Do("wait 3", "tap More");
		// More prints a url line in USA and LATAM but not in EUR.
		Assert.Equal(opens, Game.Lines.Exists(l => l.StartsWith("url: http")));
	}

	[Fact]
	public void Job29_AnalyticsEventsArePrinted()
	{
		Play.Title();
		Play.Do("tap Music");
		Assert.True(Play.Printed("Unity3D Android: BGO_APP_PAGEVIEW | Home | Home |  | AYAKM | CN"));
		Assert.True(Play.Printed("Unity3D Android: Click | Music off | Home, Game |  | YOUR_APP_ID | CN"));
	}

	[Fact]
	public void Job22_MenuMusicAndTheFreeChannel()
	{
		Play.Title();
		Assert.Contains("GameMusic/Menu ♪ menu 0.8", Play.Screen());
		AudioSource source = Play.Find("Music").GetComponent<AudioSource>();
		SoundManager.Instance.playSound("mouseClick", source);
		Assert.True(source.isPlaying);
		// An unknown sound name leaves the source not playing, even though the click was playing
		// before.
		SoundManager.Instance.playSound("no_such_sound", source);
		Assert.False(source.isPlaying);
		SoundManager.Instance.playFreeSound("kick", Vector3.zero);
		// A bounce played right after kick leaves the one-shot channel on kick, but after 0.2
		// seconds bounce plays.
		SoundManager.Instance.playFreeSound("bounce", Vector3.zero);
		Assert.Contains("One shot audio 0 ♪ kick 1", Play.Screen());
		Play.Do("wait 0.2");
		SoundManager.Instance.playFreeSound("bounce", Vector3.zero);
		Assert.Contains("One shot audio 0 ♪ bounce 1", Play.Screen());
		// The menu sound's volume must still read 0.8 under the de-DE culture set by Play.German.
		Play.German();
		SoundManager.Instance.playSound("menu", source);
		Assert.Equal(0.8f, source.volume);
	}

	[Fact]
	public void Job31_TextureWatcherAndSpawnerTester()
	{
		Play.Title();
		GameObject tools = new GameObject("Tools");
		tools.AddComponent<TextureRamWatcher>();
		SpawnerTester tester = tools.AddComponent<SpawnerTester>();
		tester.go = Play.Find("Logo");
		Play.Do("wait 0.1");
		Assert.Contains("label: Device " + SystemInfo.deviceModel + " - Textures ", Play.Screen());
		Assert.Contains(" - R: 960 640", Play.Screen());
		// A SpawnerTester whose go is the Logo is expected to leave 500 Logo clones after 0.1
		// seconds.
		Assert.Equal(500, Engine.SceneObjects().Count(g => g.name == "Logo(Clone)"));
	}
}
