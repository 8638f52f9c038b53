/*
 * Counts the round down from DISHWASHING_GAME_TIME and shows the time each frame. A repeating
 * scheduler subtracts time only while isRunning is set; the timer pauses when a wash completes and
 * resumes when the next dish starts coming in. At zero the timer stops and raises onTimeComplete.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour 
{
	public delegate void OnComplete();
	 public static event OnComplete onTimeComplete;
	
	public Text minuteLabel;
	public Text secondsLabel;
	public bool isRunning = true;
	float timeRemaining;
	const string TIME_SCHEDULER_NAME = "timeScheduler";
	const float TIME_SCHEDULER_INTERVAL = 0.033333333f;
	
	
	void OnEnable () 
	{
		Dirt.onDishWashComplete += Dirt_onDishWashComplete;
		DishWashingItem.onAnimatingIn += DishWashingItem_onAnimatingIn;
	}
	
	void OnDisable()
	{
		Dirt.onDishWashComplete -= Dirt_onDishWashComplete;
		DishWashingItem.onAnimatingIn -= DishWashingItem_onAnimatingIn;		
	}
	
	void Dirt_onDishWashComplete ()
	{
		pauseTimer();
	}
	
	void DishWashingItem_onAnimatingIn ()
	{
		resumeTimer();
	}
	
	public void startTimer()
	{
		timeRemaining = Constants.DISHWASHING_GAME_TIME;
		isRunning = true;
		// The first tick comes after one second, then about 30 per second.
		InvokeRepeating(TIME_SCHEDULER_NAME, 1, TIME_SCHEDULER_INTERVAL);
	}
	
	public void resumeTimer()
	{
		isRunning = true;
	}
	
	public void pauseTimer()
	{
		isRunning = false;
	}
	
	void Update()
	{
		string time = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:00.00}" , timeRemaining);
		string[] components = time.Split('.');
		
		// For 7.5 the text is "07.50", so minuteLabel shows the whole seconds, 07, and
		// secondsLabel the hundredths, 50.
		string minutes = components[0];
		string seconds = components[1];
		
		minuteLabel.text = minutes;
		secondsLabel.text = seconds;
	}
	
	void timeScheduler()
	{
		if(isRunning)
		{
			// Each run takes off 0.9 of its own interval, so at any frame rate the 40-second round
			// lasts about 44 real seconds when nothing pauses it.
			timeRemaining -= TIME_SCHEDULER_INTERVAL * 0.9f;
			
			if(timeRemaining < 0 )
			{
				// Clamped so the display never shows a negative value.
				timeRemaining = 0;
				CancelInvoke(TIME_SCHEDULER_NAME);
				pauseTimer();
				if(onTimeComplete != null)
				{
					onTimeComplete();
				}
			}	
		}
	}
	
	public static void SetOnTimeCompleted(OnComplete callback)
	{
		// Assignment replaces every handler added with +=, including DishWashingController's.
		onTimeComplete = callback;
	}
	
}
