/*
 * Plays the splash, main menu and dress-up screens by scene index and presses buttons by name. It
 * checks tween timing, the canvas order of screens, printed sounds and platform calls, and the
 * saved share image. OpenDressUp is the common path: load the menu, wait for its buttons, press
 * play, then wait for the dress-up screen.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The splash, the menu and the dress-up screen, played from the start's scenes.
/// </summary>
public class MenuAndDressUpTests : GameTest
{
	static void OpenDressUp()
	{
		Application.LoadLevel(1);
		Play("wait 3", "PlayButton", "wait 3");
	}

	[Fact]
	public void SplashLoadsTheMenuAfterOneSecond()
	{
		Application.LoadLevel(0);
		// The menu must not exist at 0.9 s and must exist by 1.1 s.
		Play("wait 0.9");
		Assert.False(Find("MainMenuScreen"));
		Play("wait 0.2");
		Assert.True(Find("MainMenuScreen"));
	}

	[Fact]
	public void MenuButtonsScaleInOneByOneThenIdleAnimationsSwitchOn()
	{
		Application.LoadLevel(1);
		// At 1.45 s the play button is fully scaled while quit has not started. By about 2.95 s
		// every button is in and the idle animators are on.
		Play("wait 1.45");
		Assert.Equal(1, Find("PlayButton").transform.localScale.x);
		Assert.Equal(0, Find("QuitButton").transform.localScale.x);
		Assert.False(Find("PlayButton").GetComponent<Animator>().enabled);
		Play("wait 1.5");
		Assert.Equal(1, Find("QuitButton").transform.localScale.x);
		Assert.True(Find("PlayButton").GetComponent<Animator>().enabled);
		Assert.Contains("ad request: banner " + AppConfig.Ad_banner, Printed());
	}

	[Fact]
	public void PlayTapsAndBringsTheDressUpScreenInFrontOfTheMenu()
	{
		Application.LoadLevel(1);
		Play("wait 3", "PlayButton");
		Assert.Contains("sound Tap", Printed());
		// Siblings lists the front screen last, so dress-up is added in front of the menu. It
		// starts at x 1500 and reaches 0 within 3 s.
		Assert.Equal(new[] { "MainMenuScreen", "DressUpScreen" }, Siblings());
		Assert.Equal(1500, Find("DressUpScreen").transform.localPosition.x);
		Play("wait 3");
		Assert.Equal(0, Find("DressUpScreen").transform.localPosition.x);
		Assert.Equal(1, Find("SettingsFlower").transform.localScale.x);
	}

	[Fact]
	public void MoreGamesFeedbackAndPolicyPlayTheirSoundAndOpenTheirAddress()
	{
		Application.LoadLevel(1);
		Play("wait 3", "MoreGamesButton", "FeedbackButton", "PolicyButton");
		// Each button prints its sound and then the address it opens, in press order. Feedback
		// opens the store page built from the package name.
		Assert.Contains("sound MoreFun\nopen " + AppConfig.MoreAppURL
			+ "\nsound LoveYou\nopen https://play.google.com/store/apps/details?id=" + AppConfig.AppPackageName
			+ "\nsound MoreFun\nopen " + AppConfig.PrivacyURL, Printed());
	}

	[Fact]
	public void QuitTapsAndEndsTheGame()
	{
		Application.LoadLevel(1);
		// HasQuit is reset first because it is a static Engine field and GameTest's constructor
		// does not clear it.
		Engine.HasQuit = false;
		Play("wait 3", "QuitButton");
		Assert.True(Engine.HasQuit);
		Assert.Contains("sound Tap\nquit", Printed());
	}

	[Fact]
	public void HomeWithNoAdBringsTheMenuBackAndHidesTheScreenAfterTwoSeconds()
	{
		OpenDressUp();
		Play("HomeButton");
		// Home moves the menu in front, starting beyond x -1000. Both screens remain until past 2
		// s, and then the dress-up screen is removed.
		Assert.Equal(new[] { "DressUpScreen", "MainMenuScreen" }, Siblings());
		Assert.True(Find("MainMenuScreen").transform.localPosition.x < -1000);
		Play("wait 1.9");
		Assert.Equal(0, Find("MainMenuScreen").transform.localPosition.x);
		Assert.Equal(2, Siblings().Length);
		Play("wait 0.2");
		Assert.Equal(new[] { "MainMenuScreen" }, Siblings());
	}

	[Fact]
	public void ShareSavesAScreenSizedPngAndSendsTheShareIntent()
	{
		OpenDressUp();
		Play("ShareButton");
		// Single needs exactly one PNG, which holds because each test gets a new data folder.
		string file = Directory.GetFiles(Application.persistentDataPath, "*.png").Single();
		byte[] png = File.ReadAllBytes(file);
		Assert.Equal("\x89PNG", new string(png.Take(4).Select(b => (char)b).ToArray()));
		// Width and height are read from the big-endian IHDR fields at offsets 16 and 20. The
		// pixels are black, so only the size is checked.
		Assert.Equal((1080, 1920), (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))));
		Assert.Contains("startActivity setAction(ACTION_SEND) putExtra(EXTRA_STREAM, parse(file://" + file + ")) putExtra(EXTRA_TEXT, ", Printed());
		Assert.Contains("setType(image/png)", Printed());
	}

	[Fact]
	public void ReplayReversesTheTweensAndLeavesOneFreshScreen()
	{
		OpenDressUp();
		GameObject old = Find("DressUpScreen");
		Play("ReplayButton");
		// Replay adds a fresh dress-up screen in front while the old one reverses its tweens, and
		// the old one is destroyed by 2.1 s.
		Assert.Equal(new[] { "MainMenuScreen", "DressUpScreen", "DressUpScreen" }, Siblings());
		Play("wait 1.5");
		Assert.Equal(0, old.transform.FindChild("SettingsFlower").localScale.x);
		Play("wait 0.6");
		Assert.False(old);
		Assert.Equal(new[] { "MainMenuScreen", "DressUpScreen" }, Siblings());
	}

	[Fact]
	public void FlowerOpensAndClosesAndItsSoundToggleMutes()
	{
		OpenDressUp();
		Transform replay = Find("ReplayButton").transform;
		Play("SettingsButton", "wait 1");
		Assert.Equal(-200, replay.localPosition.y);
		// Output length is marked here so the final check covers only sounds played after muting.
		int before = Printed().Length;
		Play("SoundButton", "wait 1");
		Assert.Equal(0, replay.localPosition.y);
		Assert.True(SoundController.SharedController().isMute);
		Play("SettingsButton", "wait 1");
		Assert.Equal(-200, replay.localPosition.y);
		Play("ReplayButton", "wait 1");
		Assert.Equal(0, replay.localPosition.y);
		Assert.DoesNotContain("sound", Printed()[before..]);
	}

	[Fact]
	public void MuteChoiceSurvivesANewSceneLoad()
	{
		OpenDressUp();
		Play("SettingsButton", "SoundButton");
		int before = Printed().Length;
		// Reloading the menu keeps the mute: the new screen's sound toggle is off and nothing is
		// heard.
		Application.LoadLevel(1);
		Play("wait 3", "PlayButton", "wait 1");
		Assert.False(Find("SoundButton").GetComponent<Toggle>().isOn);
		Assert.DoesNotContain("sound", Printed()[before..]);
	}
}
