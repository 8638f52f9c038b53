/*
 * Drives the dish-washing scene from its play button through scrubbing, the countdown and the
 * game-over panels. Each test starts a round the same way, plays scrub and wait commands, then
 * checks labels, sprite names, alphas, positions and printed sounds.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The dish-washing scene, played from the start.
/// </summary>
public class DishWashingTests : GameTest
{
	/// <summary>
	/// These read state by object name: a label's text, an image's sprite name and a graphic's
	/// alpha.
	/// </summary>
	static string Shown(string name) => Find(name).GetComponent<Text>().text;
	static string Sprite(string name) => Find(name).GetComponent<Image>().sprite.name;
	static float Alpha(string name) => Find(name).GetComponent<Graphic>().color.a;

	/// <summary>
	/// Loads scene index 3, presses its play button and waits 1.5 s so the first dish is in.
	/// </summary>
	static void StartRound()
	{
		Application.LoadLevel(3);
		Play("PlayButton", "wait 1.5");
	}

	[Fact]
	public void PlayStartsTheTimerWithScoreZeroAndADirtyWeepingDish()
	{
		StartRound();
		Assert.False(Find("PlayButton"));
		Assert.Equal("0", Shown("Score"));
		Assert.Equal(("39", "52"), (Shown("Seconds"), Shown("Hundredths")));
		// The dish must be Plate1 to Plate5 or Cup1 to Cup3. Trimming the digit gives the dirt
		// prefix, so Plate3 needs a dirt sprite starting with PlateDirt.
		string dish = Regex.Match(Sprite("Dish"), "^(Plate[1-5]|Cup[1-3])$").Value;
		Assert.StartsWith(dish.TrimEnd('1', '2', '3', '4', '5') + "Dirt", Sprite("Dirt"));
		Assert.Equal("WeepingFace", Sprite("Face"));
		Assert.Contains("sound AppearFromWater", Printed());
	}

	[Fact]
	public void ScrubbingFadesTheDirtUntilTheDishIsCleanAndTheNextComesIn()
	{
		StartRound();
		Play("scrub 2");
		Assert.Contains("scrubbing, face HappyFace\nsound ChunChun", Printed());
		Assert.Equal("SmilingFace", Sprite("Face"));
		Assert.Equal(0.4f, Alpha("Dirt"), 2);
		Play("scrub 1.5");
		Assert.Contains("sound Clean\nsound Applause\nreleased, face LaughingFace", Printed());
		// The screen shows a best of 1 while the saved best is still 0. It is saved only at game
		// end, as the game-over test checks.
		Assert.Equal(("1", "Best: 1", 0), (Shown("Score"), Shown("BestScore"), Score.getSavedBestScore()));
		Play("wait 1.5");
		Assert.Equal("WeepingFace", Sprite("Face"));
		Assert.Equal(1, Alpha("Dirt"));
	}

	[Fact]
	public void ADishCompletesOnceForEachInitHoweverLongTheScrub()
	{
		StartRound();
		Play("scrub 10");
		Assert.Equal("2", Shown("Score"));
	}

	[Fact]
	public void CleanDishLeavesFromWhereItCameInWhileTheTimerStandsStill()
	{
		StartRound();
		Play("scrub 3.4");
		DishWashingItem item = Find("Dish").GetComponent<DishWashingItem>();
		// The clean dish leaves from the y where its entry tween stopped.
		Assert.Equal(item.tweenPositionIn.to.y, item.tweenPositionOut.from.y);
		string paused = Shown("Hundredths");
		// The hundredths label stays unchanged for 0.9 s after the clean and moves again within
		// the next second.
		Play("wait 0.9");
		Assert.Equal(paused, Shown("Hundredths"));
		Play("wait 1");
		Assert.NotEqual(paused, Shown("Hundredths"));
	}

	[Fact]
	public void TimerShowsSecondsAndHundredthsAndTimeUpEndsTheGame()
	{
		StartRound();
		Play("wait 19");
		Assert.Equal(("22", "42"), (Shown("Seconds"), Shown("Hundredths")));
		Play("wait 30");
		Assert.Equal(("00", "00"), (Shown("Seconds"), Shown("Hundredths")));
		Assert.Equal("Score : 0", Shown("ScoreLabel"));
	}

	[Fact]
	public void GameOverBringsInThePanelsWithTheJustSavedBestAndBlinksPlayAgain()
	{
		StartRound();
		Play("scrub 3.4", "wait 1.5");
		// GameEnd is called directly after one cleaned dish, so the score is 1. After 1.2 s both
		// panels are still at their start positions; 3 s later the buttons panel is at -200.
		Find("DishWashingController").GetComponent<DishWashingController>().GameEnd();
		Play("wait 1.2");
		Assert.Equal((300, -2000), (Find("ScorePanel").transform.localPosition.y, Find("ButtonsPanel").transform.localPosition.y));
		Play("wait 3");
		Assert.Equal(0, Alpha("Dish"));
		Assert.Equal(("Score : 1", "Best Score : 1", 1), (Shown("ScoreLabel"), Shown("BestScoreLabel"), Score.getSavedBestScore()));
		Assert.Equal(-200, Find("ButtonsPanel").transform.localPosition.y);
		Assert.True(Find("PaintingButton"));
		// Two alpha samples half a second apart must differ, showing the button blinks.
		float alpha = Alpha("PlayAgainButton");
		Play("wait 0.5");
		Assert.NotEqual(alpha, Alpha("PlayAgainButton"));
		Assert.Contains("sound Applause", Printed());
	}

	[Fact]
	public void PaintingButtonLoadsSceneTwoWhichIsNotInThisBuild()
	{
		StartRound();
		Play("wait 50", "PaintingButton");
		Assert.False(Find("GameOver"));
		Assert.Contains("scene 2 is not in this build", Printed());
	}
}
