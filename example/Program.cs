/*
 * Builds every scene and the DressUpScreen prefab from code, loads the build index given as the
 * first argument (0 if none), and then turns each line of standard input into a tap, a wait, a
 * scrub or a printout of the screen. The scene builders run inside Engine.Build, so Awake and
 * OnEnable reach their components only after the whole scene exists. The Add helpers stack up:
 * AddImage and AddText build on Add, and AddButton builds on AddImage. Commands find their targets
 * by object name, so they depend on the names these builders give.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part. Builds the scenes and the DressUpScreen prefab in code, as the
/// editor's scene files held them, loads a scene and plays the commands typed on standard input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Register();
		// int.Parse throws on an argument that is not a number; an index with no registered
		// builder only prints a message once the old scene is gone.
		Application.LoadLevel(args.Length > 0 ? int.Parse(args[0]) : 0);
		// This first frame sends Start to the new scene's behaviours before any command runs.
		Engine.Frame();
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null) Command(line);
	}

	/// <summary>
	/// Registers the scenes by build index and the prefab that Resources.Load builds.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes[0] = SplashScene;
		Engine.Scenes[1] = MenuScene;
		Engine.Scenes[3] = DishWashingScene;
		// Resources.Load calls this builder once for an inactive template, and Instantiate calls
		// it again for each fresh copy.
		Engine.Prefabs["DressUpScreen"] = DressUpScreenPrefab;
	}

	/// <summary>
	/// Plays one command: a button's name taps it and runs a frame, "wait N" runs N seconds, "scrub N"
	/// drags across the dirt for N seconds, "look" prints the screen.
	/// </summary>
	public static void Command(string line)
	{
		// Repeated spaces give no empty words, and a blank line does nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// The invariant culture makes "0.5" parse the same in any locale; at 1/30 s a frame, "wait
		// 2" runs round(2 × 30) = 60 frames.
		if (words[0] == "wait") Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "scrub") Scrub(float.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "look") Look(GameObject.FindGameObjectWithTag("Canvas").transform, "");
		else Tap(words[0]);
	}

	static void Tap(string name)
	{
		// Find returns the newest active object of that name, so a hidden or inactive button
		// prints "no button" instead.
		GameObject go = GameObject.Find(name);
		// The bool test of a Unity object is false for null and for destroyed objects.
		Button button = go ? go.GetComponent<Button>() : null;
		if (!button)
		{
			Console.WriteLine("no button " + name);
			return;
		}
		Toggle toggle = go.GetComponent<Toggle>();
		// The toggle flips before onClick runs, so any listener that reads isOn sees the value
		// after the tap.
		if (toggle) toggle.isOn = !toggle.isOn;
		button.onClick.Invoke();
		// One frame lets objects created by the tap get Start and lets tweens move before the next
		// command.
		Engine.Frame();
	}

	/// <summary>
	/// Drags across the dirt: BeginDrag, OnDrag every frame, EndDrag.
	/// </summary>
	static void Scrub(float seconds)
	{
		// Dirt, and Face under it, exist only in the dish washing scene.
		Dirt dirt = GameObject.Find("Dirt").GetComponent<Dirt>();
		Image face = GameObject.Find("Face").GetComponent<Image>();
		dirt.BeginDrag();
		Console.WriteLine("scrubbing, face " + face.sprite?.name);
		// The frame count is rounded as in Engine.Run: 1.5 s at 1/30 s gives 45 calls to OnDrag,
		// each followed by a frame.
		for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
		{
			dirt.OnDrag();
			Engine.Frame();
		}
		dirt.EndDrag();
		Console.WriteLine("released, face " + face.sprite?.name);
	}

	/// <summary>
	/// Prints each active object in sibling order (the last is in front) with what it shows.
	/// </summary>
	static void Look(Transform parent, string indent)
	{
		foreach (Transform t in parent)
		{
			// An inactive object is skipped together with its whole subtree.
			if (!t.gameObject.activeSelf) continue;
			string line = indent + t.gameObject.name + string.Format(CultureInfo.InvariantCulture, " at ({0:0}, {1:0})", t.localPosition.x, t.localPosition.y);
			// Scale is printed only when x is not 1, so a button halfway through its scale tween
			// shows "scale 0.50".
			if (t.localScale.x != 1) line += string.Format(CultureInfo.InvariantCulture, " scale {0:0.00}", t.localScale.x);
			Graphic graphic = t.GetComponent<Graphic>();
			if (graphic is Text text) line += " \"" + text.text + "\"";
			if (graphic is Image image && image.sprite) line += " " + image.sprite.name;
			if (graphic) line += string.Format(CultureInfo.InvariantCulture, " alpha {0:0.00}", graphic.color.a);
			Animator animator = t.GetComponent<Animator>();
			if (animator && animator.enabled) line += " animating";
			Console.WriteLine(line);
			// Each level of depth indents by two more spaces.
			Look(t, indent + "  ");
		}
	}

	static GameObject Add(Transform parent, string name, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		// A null parent leaves a root object, which the next LoadLevel destroys unless it is kept
		// on load.
		if (parent) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject AddImage(Transform parent, string name, float x, float y, float size)
	{
		GameObject go = Add(parent, name, x, y);
		// The sprite takes the object's name, which is what Look prints for it.
		go.AddComponent<Image>().sprite = new Sprite(name, size, size);
		return go;
	}

	static Sprite[] Sprites(string name, int count, float size)
	{
		Sprite[] sprites = new Sprite[count];
		// Names count from 1: Sprites("Cup", 3, 500) gives Cup1, Cup2 and Cup3.
		for (int i = 0; i < count; i++) sprites[i] = new Sprite(name + (i + 1), size, size);
		return sprites;
	}

	static Text AddText(Transform parent, string name, float x, float y)
	{
		return Add(parent, name, x, y).AddComponent<Text>();
	}

	static GameObject AddButton(Transform parent, string name, float x, float y, params UnityAction[] onClick)
	{
		GameObject go = AddImage(parent, name, x, y, 200);
		Button button = go.AddComponent<Button>();
		// Listeners are added in the order given, and onClick calls them in that order.
		foreach (UnityAction action in onClick) button.onClick.AddListener(action);
		return go;
	}

	static Transform AddCanvas()
	{
		GameObject canvas = Add(null, "Canvas");
		// The tag is how the look command finds the root to print.
		canvas.tag = "Canvas";
		return canvas.transform;
	}

	/// <summary>
	/// Every scene holds the sound controller; the first one is kept, with blank named clips.
	/// </summary>
	static void AddSoundController()
	{
		// Each scene builds its own controller; the copy in a later scene destroys itself in
		// Awake, so only the first one plays sounds.
		GameObject go = Add(null, "SoundController");
		go.AddComponent<AudioSource>();
		SoundController sound = go.AddComponent<SoundController>();
		sound.TapSound = new AudioClip("Tap");
		sound.ChunChunSound = new AudioClip("ChunChun");
		sound.CleanSound = new AudioClip("Clean");
		sound.ApplauseSound = new AudioClip("Applause");
		sound.AppearFromWaterSound = new AudioClip("AppearFromWater");
		sound.MoreFunSound = new AudioClip("MoreFun");
		sound.LoveYouSound = new AudioClip("LoveYou");
	}

	static void SplashScene()
	{
		AddSoundController();
		AddImage(AddCanvas(), "Splash", 0, 0, 1080).AddComponent<Splash>().SceneToLoad = 1;
	}

	static void MenuScene()
	{
		AddSoundController();
		GameObject menu = Add(AddCanvas(), "MainMenuScreen");
		MainMenuScreen screen = menu.AddComponent<MainMenuScreen>();
		menu.AddComponent<TweenPosition>().from = new Vector3(-1500, 0, 0);
		string[] names = { "PlayButton", "MoreGamesButton", "FeedbackButton", "PolicyButton", "QuitButton" };
		UnityAction[] taps = { screen.OnClickPlay, screen.OnClickMoreGames, screen.OnClickFeedback, screen.OnClickPolicy, screen.OnClickQuit };
		screen.childs = new Transform[names.Length];
		// After the loop this holds the QuitButton's tween, so only that last button's finish
		// calls TurnOnButtonAnimations.
		TweenScale tween = null;
		for (int i = 0; i < names.Length; i++)
		{
			// The buttons stack downward at y = 400, 150, -100, -350 and -600.
			GameObject button = AddButton(menu.transform, names[i], 0, 400 - 250 * i, taps[i]);
			tween = button.AddComponent<TweenScale>();
			// Animators start switched off, and look reports "animating" only once they are
			// enabled.
			button.AddComponent<Animator>().enabled = false;
			screen.childs[i] = button.transform;
		}
		tween.onFinished = screen.TurnOnButtonAnimations;
	}

	static GameObject DressUpScreenPrefab()
	{
		GameObject root = Add(null, "DressUpScreen");
		DressupScreen screen = root.AddComponent<DressupScreen>();
		TweenPosition slide = root.AddComponent<TweenPosition>();
		slide.from = new Vector3(1500, 0, 0);
		GameObject model = AddImage(root.transform, "Model", 0, -100, 800);
		GameObject share = AddButton(root.transform, "ShareButton", 400, 800, screen.OnClickMoveForward);
		share.AddComponent<Animator>().enabled = false;
		GameObject flower = Add(root.transform, "SettingsFlower", -400, 800);
		SettingsController settings = flower.AddComponent<SettingsController>();
		// Replay and Home call the settings flower's handler first, then the screen's.
		settings.replayGO = AddFlowerButton(flower, "ReplayButton", 0, -200, settings.OnClickReplay, screen.OnClickReplay);
		settings.homeGO = AddFlowerButton(flower, "HomeButton", 150, -150, settings.OnClickHome, screen.OnClickHome);
		settings.soundGO = AddFlowerButton(flower, "SoundButton", 200, 0, settings.OnClickSound);
		settings.soundGO.AddComponent<Toggle>();
		// Added after the three flower buttons, the settings button is the last sibling, so it is
		// drawn over them while they are folded at (0, 0).
		settings.settingsGO = AddButton(flower.transform, "SettingsButton", 0, 0, settings.OnClickSettings);
		settings.settingsGO.AddComponent<TweenRotation>().to = new Vector3(0, 0, 180);
		// The screen receives its tweens in this order: the slide, then the model, share button
		// and flower scales.
		screen.tweenAnimations = new UITweener[] { slide, model.AddComponent<TweenScale>(), share.AddComponent<TweenScale>(), flower.AddComponent<TweenScale>() };
		return root;
	}

	/// <summary>
	/// A button of the settings flower: folded under the settings button, it turns and moves out to
	/// (x, y) when the flower opens.
	/// </summary>
	static GameObject AddFlowerButton(GameObject flower, string name, float x, float y, params UnityAction[] onClick)
	{
		GameObject go = AddButton(flower.transform, name, 0, 0, onClick);
		go.AddComponent<TweenRotation>().to = new Vector3(0, 0, 360);
		go.AddComponent<TweenPosition>().to = new Vector3(x, y, 0);
		return go;
	}

	static void DishWashingScene()
	{
		AddSoundController();
		Transform canvas = AddCanvas();
		DishWashingController controller = Add(canvas, "DishWashingController").AddComponent<DishWashingController>();
		GameObject dish = Add(canvas, "Dish", 0, -700);
		dish.AddComponent<Image>();
		DishWashingItem item = controller.dishWashingItem = dish.AddComponent<DishWashingItem>();
		item.tweenPositionIn = dish.AddComponent<TweenPosition>();
		item.tweenPositionOut = dish.AddComponent<TweenPosition>();
		// Only the outgoing tween reports its finish to the item.
		item.tweenPositionOut.onFinished = item.OnAnimateOutScreen;
		item.plateSprites = Sprites("Plate", 5, 700);
		item.cupSprites = Sprites("Cup", 3, 500);
		GameObject dirt = Add(dish.transform, "Dirt");
		dirt.AddComponent<Image>();
		item.dirt = dirt.AddComponent<Dirt>();
		item.dirt.plateDirts = Sprites("PlateDirt", 3, 500);
		item.dirt.cupDirts = Sprites("CupDirt", 3, 350);
		Add(dirt.transform, "Particles").AddComponent<ParticleSystem>();
		GameObject faceObject = Add(dirt.transform, "Face");
		faceObject.AddComponent<Image>();
		Face face = item.dirt.face = faceObject.AddComponent<Face>();
		face.weepingFace = new Sprite("WeepingFace", 200, 200);
		face.happyFace = new Sprite("HappyFace", 200, 200);
		face.smilingFace = new Sprite("SmilingFace", 200, 200);
		face.laughingFace = new Sprite("LaughingFace", 200, 200);
		Text scoreLabel = AddText(canvas, "Score", -350, 850);
		Score score = controller.score = scoreLabel.gameObject.AddComponent<Score>();
		score.bestScoreLabel = AddText(scoreLabel.transform, "BestScore", 0, -80);
		Timer timer = Add(canvas, "Timer", 350, 850).AddComponent<Timer>();
		timer.minuteLabel = AddText(timer.transform, "Seconds", -40, 0);
		timer.secondsLabel = AddText(timer.transform, "Hundredths", 40, 0);
		GameObject play = null;
		// The lambda reads play when the button is tapped, after AddButton has assigned it, so the
		// button hides itself after the timer and the controller's handler have run.
		play = AddButton(canvas, "PlayButton", 0, 0, timer.startTimer, controller.OnClickPlay, () => play.SetActive(false));
		GameOverScreen gameOver = Add(canvas, "GameOver").AddComponent<GameOverScreen>();
		string[] panels = { "ScorePanel", "BestScorePanel", "ButtonsPanel" };
		gameOver.tweenAnimations = new TweenPosition[panels.Length];
		for (int i = 0; i < panels.Length; i++)
		{
			// Each panel starts off screen at y = -2000 and slides to y = 300, 50 or -200.
			TweenPosition tween = gameOver.tweenAnimations[i] = Add(gameOver.transform, panels[i], 0, -2000).AddComponent<TweenPosition>();
			tween.from = new Vector3(0, -2000, 0);
			tween.to = new Vector3(0, 300 - 250 * i, 0);
		}
		gameOver.scoreLabel = AddText(gameOver.tweenAnimations[0].transform, "ScoreLabel", 0, 0);
		gameOver.bestScoreLabel = AddText(gameOver.tweenAnimations[1].transform, "BestScoreLabel", 0, 0);
		Transform buttons = gameOver.tweenAnimations[2].transform;
		// Play again runs the same two listeners as the first play button but does not hide
		// itself.
		gameOver.playAgainButton = AddButton(buttons, "PlayAgainButton", -200, 0, timer.startTimer, controller.OnClickPlay);
		gameOver.paintingButton = AddButton(buttons, "PaintingButton", 200, 0, controller.OnClickPainting);
		// While it is inactive, Find cannot see it, so tapping it prints "no button".
		gameOver.paintingButton.SetActive(false);
	}
}
