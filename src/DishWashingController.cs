/*
 * Starts and ends a dishwashing round through two static events that other components handle. The
 * round ends when Timer runs out, and OnClickPainting loads the scene at build index 2.
 */
using UnityEngine;

public class DishWashingController : MonoBehaviour 
{
	public delegate void OnDishWashingGameStart();
	public static event OnDishWashingGameStart onGameStart;
	public delegate void OnDishWashingGameEnd();
	public static event OnDishWashingGameEnd onGameEnd;
	public Score score;		
	public DishWashingItem dishWashingItem;
	
	public void OnClickPlay()
	{
		GameStart();	
	}
	
	void OnEnable()
	{
		Timer.onTimeComplete += Timer_onTimeComplete;
	}
	
	void OnDisable()
	{
		Timer.onTimeComplete -= Timer_onTimeComplete;
	}
	
	void Timer_onTimeComplete ()
	{
		GameEnd();
	}
	
	public void OnClickPainting()
	{
		Application.LoadLevel(2);
	}
	
	public void GameStart()
	{
		if(onGameStart != null)
		{
			// Fires before the dish is set up, so Score resets and Dirt accepts drags first.
			onGameStart();
		}

		dishWashingItem.Init();		
		StartCoroutine(dishWashingItem.AnimateInScreen());
	}
	
	public void GameEnd()
	{
		if(onGameEnd != null)
		{
			onGameEnd();	
		}
	}
}
