/*
 * Holds the round's score in a static field that GameOverScreen reads; the score resets on game
 * start and goes up by one for each completed wash. The best-score label rises along with the
 * score, but PlayerPrefs is written only at game end and only for a higher value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {
	Text scoreLabel;
	public Text bestScoreLabel;
	public static int score;
	int bestScore;
	
	const string PREFS_BEST_SCORE = "PREFS_BEST_SCORE";
	
	void Awake()
	{
		score = 0;	
		scoreLabel = GetComponent<Text>();
	}
	void Start () {
		bestScore = getSavedBestScore();
		updateBestScoreLabel();
	}
	
	void OnEnable()
	{
		DishWashingController.onGameStart += DishWashingController_onGameStart;
		DishWashingController.onGameEnd += DishWashingController_onGameEnd;
		Dirt.onDishWashComplete += Dirt_onDishWashComplete;
	}
	
	void OnDisable()
	{
		DishWashingController.onGameStart -= DishWashingController_onGameStart;
		DishWashingController.onGameEnd -= DishWashingController_onGameEnd;
		Dirt.onDishWashComplete -= Dirt_onDishWashComplete;
	}
	
	void Dirt_onDishWashComplete ()
	{
		score++;
		updateScoreLabel();
	}
	
	void DishWashingController_onGameStart ()
	{
		score = 0;
		updateScoreLabel();
	}
	
	void DishWashingController_onGameEnd ()
	{
		int savedBestScore = getSavedBestScore();
		// GameOverScreen reads the saved best in its own onGameEnd handler, so the value it shows
		// depends on which handler was subscribed first.
		if(savedBestScore < score)
		{
			PlayerPrefs.SetInt(PREFS_BEST_SCORE, score);
		}
	}
	
	
	
	void updateScoreLabel()
	{
		scoreLabel.text = string.Empty + score;
		
		if(score > bestScore)
		{
			bestScore = score;
			updateBestScoreLabel();
		}
	}
	
	void updateBestScoreLabel()
	{
		bestScoreLabel.text = "Best: " + bestScore;	
	}
	
	public static int getSavedBestScore()
	{
		return PlayerPrefs.GetInt(PREFS_BEST_SCORE, 0);
	}
}
