/*
 * Checks the timer, score, sound and screen-ratio rules. Each test builds bare objects, calls the
 * game's classes directly and advances time with Engine.Run.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the game rests on, through the game's own classes.
/// </summary>
public class RulesTests : GameTest
{
	static Timer NewTimer()
	{
		Timer timer = new GameObject("Timer").AddComponent<Timer>();
		// The label objects are named Seconds and Hundredths, as in the scene.
		timer.minuteLabel = new GameObject("Seconds").AddComponent<Text>();
		timer.secondsLabel = new GameObject("Hundredths").AddComponent<Text>();
		return timer;
	}

	/// <summary>
	/// Joins both labels into one number, so 31 and 05 read as 31.05. The invariant culture keeps
	/// the dot a decimal point.
	/// </summary>
	static float Shown(Timer timer) => float.Parse(timer.minuteLabel.text + "." + timer.secondsLabel.text, CultureInfo.InvariantCulture);

	static SoundController NewSoundController()
	{
		GameObject go = new GameObject("SoundController");
		go.AddComponent<AudioSource>();
		SoundController sound = go.AddComponent<SoundController>();
		// TapSound is named Tap, so a played tap prints sound Tap.
		sound.TapSound = new AudioClip("Tap");
		return sound;
	}

	[Fact]
	public void ScreenRatioOnTheTallPhoneScalesBothSides()
	{
		// Both sides scale by the ratio: 300 × 1.0667 ≈ 320 and 600 × 1.0667 ≈ 640.
		Assert.Equal(1.0667f, Constants.getAdjustedScreenRatio(), 3);
		Vector2 rect = Constants.getAdjustedScreenRect(new Vector2(300, 600));
		Assert.Equal(320, rect.x, 2);
		Assert.Equal(640, rect.y, 2);
	}

	/// <summary>
	/// At 30, 60 and 20 frames per second the countdown must read the same, within 0.1 s.
	/// </summary>
	[Theory]
	[InlineData(30)]
	[InlineData(60)]
	[InlineData(20)]
	public void TimerCountsDownInLabelsAndStandsStillWhilePaused(int framesPerSecond)
	{
		Engine.FrameTime = 1f / framesPerSecond;
		Timer timer = NewTimer();
		timer.startTimer();
		Engine.Run(1);
		Assert.Equal("40", timer.minuteLabel.text);
		Assert.Equal("00", timer.secondsLabel.text);
		Engine.Run(10);
		Assert.Equal(31, Shown(timer), 0.1f);
		timer.pauseTimer();
		Engine.Run(3);
		Assert.Equal(31, Shown(timer), 0.1f);
		timer.resumeTimer();
		Engine.Run(10);
		Assert.Equal(22, Shown(timer), 0.1f);
	}

	[Fact]
	public void TimeUpFiresOnceAndSetOnTimeCompletedReplacesTheListeners()
	{
		Timer timer = NewTimer();
		int replaced = 0, kept = 0;
		// A listener added with += before SetOnTimeCompleted must not fire. Running 60 s, past the
		// end, fires the kept listener exactly once.
		Timer.onTimeComplete += () => replaced++;
		Timer.SetOnTimeCompleted(() => kept++);
		timer.startTimer();
		Engine.Run(60);
		Assert.Equal((0, 1), (replaced, kept));
		Assert.Equal("00", timer.minuteLabel.text);
		Assert.Equal("00", timer.secondsLabel.text);
	}

	[Fact]
	public void BestScoreIsSavedOnlyWhenBeaten()
	{
		GameObject go = new GameObject("Score");
		go.AddComponent<Text>();
		go.AddComponent<Score>().bestScoreLabel = new GameObject("BestScore").AddComponent<Text>();
		DishWashingController controller = new GameObject("DishWashingController").AddComponent<DishWashingController>();
		Score.score = 3;
		controller.GameEnd();
		Assert.Equal(3, Score.getSavedBestScore());
		// A lower score at the second game end leaves the saved 3 in place.
		Score.score = 2;
		controller.GameEnd();
		Assert.Equal(3, Score.getSavedBestScore());
	}

	[Fact]
	public void MuteIsSavedAndSilencesEverySound()
	{
		SoundController sound = NewSoundController();
		SoundController.toggleSound(false);
		SoundController.PlayTapFX();
		Assert.DoesNotContain("sound", Printed());
		// After the frame finishes the destroy, a new controller must read the mute back from
		// saved state.
		Object.Destroy(sound.gameObject);
		Engine.Frame();
		Assert.True(NewSoundController().isMute);
		SoundController.toggleSound(true);
		SoundController.PlayTapFX();
		Assert.Contains("sound Tap", Printed());
	}
}
