/*
 * Shows the results panel when the game ends. It fills in the score labels, slides each panel
 * piece in one after another, shows the painting button and later starts the play-again button
 * blinking.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverScreen : MonoBehaviour 
{
	public TweenPosition[] tweenAnimations;
	
	public Text scoreLabel;
	public Text bestScoreLabel;
	public GameObject playAgainButton;
	public GameObject paintingButton;
	
	void OnEnable()
	{
		DishWashingController.onGameEnd += DishWashingController_onGameEnd;
	}
	
	void OnDisable()
	{
		DishWashingController.onGameEnd -= DishWashingController_onGameEnd;
	}
	
	void DishWashingController_onGameEnd ()
	{
		ShowMyself();
		SoundController.PlayApplauseFX(1);
	}
	
	public void ShowMyself()
	{	
		scoreLabel.text = "Score : " + Score.score;
		bestScoreLabel.text = "Best Score : " + Score.getSavedBestScore();
		
		float delay = 0.5f;
		float delayMore = 0.5f;
		foreach (TweenPosition ut in tweenAnimations)
		{
			ut.delay = delay;
		    ut.duration = 0.50f;
			ut.PlayForward();
			delay += delayMore;
		}
		
		// With three tweens the delays are 0.5, 1.0 and 1.5 seconds and delay ends at 2.0, so
		// blinking starts at 3.0 seconds.
		Invoke("BlinkPlayAgain", delay + 1);
		
		paintingButton.gameObject.SetActive(true);
	}	
	
	public void BlinkPlayAgain()
	{
		TweenAlpha tweenAlphaLoop = TweenAlpha.Begin (playAgainButton, 1.2f, 1.0f);
        tweenAlphaLoop.from = 0.1f;
        tweenAlphaLoop.method = UITweener.Method.EaseOut;
        // PingPong keeps the alpha swinging between 0.1 and 1.0, taking 1.2 seconds each way.
        tweenAlphaLoop.style = UITweener.Style.PingPong;
	}
	
	public void HideMyself()
	{
		gameObject.SetActive(false);	
	}
}
