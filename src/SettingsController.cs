using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings controller.
/// Controls all actions in the Setting flower menu
/// </summary>
public class SettingsController : MonoBehaviour {
	
	/// <summary>
	/// The settings GO.
	/// </summary>
	public GameObject	settingsGO;
	/// <summary>
	/// The replay GO.
	/// </summary>
	public GameObject	replayGO;
	/// <summary>
	/// The home GO.
	/// </summary>
	public GameObject	homeGO;
	/// <summary>
	/// The sound GO.
	/// </summary>
	public GameObject	soundGO;
	/// <summary>
	/// If the flower menu is opened or not
	/// </summary>
	bool	isMenuOpen;
	// Use this for initialization
	void Start () {
		InitSound();
	}
	
	/// <summary>
	/// Raises the click settings event.
	/// Here we define various tween animation based opening and closning animation 
	/// for the settings menu
	/// </summary>
	public void OnClickSettings()
	{
		SoundController.PlayTapFX();
		if(isMenuOpen)
		{
			CloseSettingsMenu();
		}else 
		{	
			OpenSettingsMenu();
		}
		
		// The flag is flipped after the animation call, so it always holds the state the menu has
		// just been put into.
		isMenuOpen = !isMenuOpen;
	}
	
	/// <summary>
	/// Raises the click sound event.
	/// Closes the settings menu and applies the state of the sound toggle
	/// </summary>
	public void OnClickSound()
	{
		CloseSettingsMenu();
		isMenuOpen = false;
		// The toggle's current value is read after the click, so it gives the state the player has
		// just chosen.
		toggleSound(soundGO.GetComponent<Toggle>().isOn);
		SoundController.PlayTapFX();
	}
	
	/// <summary>
	/// Raises the click replay event.
	/// </summary>
	public void OnClickReplay()
	{
		SoundController.PlayTapFX();
		CloseSettingsMenu();
		isMenuOpen = false;
	}
	
	/// <summary>
	/// Raises the click home event.
	/// </summary>
	public void OnClickHome()
	{
		SoundController.PlayTapFX();
		CloseSettingsMenu();
		
		isMenuOpen = false;
	}
	
	/// <summary>
	/// Opens the settings menu.
	/// </summary>
	public void OpenSettingsMenu()
	{
		// Every button rotates, but the settings button itself has no position tween because it
		// stays in place.
		settingsGO.GetComponent<TweenRotation>().PlayForward();
		replayGO.GetComponent<TweenRotation>().PlayForward();
		homeGO.GetComponent<TweenRotation>().PlayForward();
		soundGO.GetComponent<TweenRotation>().PlayForward();
		replayGO.GetComponent<TweenPosition>().PlayForward();
		homeGO.GetComponent<TweenPosition>().PlayForward();
		soundGO.GetComponent<TweenPosition>().PlayForward();
	}
	
	/// <summary>
	/// Closes the settings menu.
	/// </summary>
	public void CloseSettingsMenu()
	{
		settingsGO.GetComponent<TweenRotation>().PlayReverse();
		replayGO.GetComponent<TweenRotation>().PlayReverse();
		homeGO.GetComponent<TweenRotation>().PlayReverse();
		soundGO.GetComponent<TweenRotation>().PlayReverse();
		replayGO.GetComponent<TweenPosition>().PlayReverse();
		homeGO.GetComponent<TweenPosition>().PlayReverse();
		soundGO.GetComponent<TweenPosition>().PlayReverse();
	}
	
	
	/// <summary>
	/// Inits the sound.
	/// Loads the sound toggle button and enables it according to the user selection. 
	/// </summary>
	void InitSound()
	{
		// The toggle shows sound on when the shared controller is not muted, so the saved mute
		// state decides its starting value.
		bool soundIsEnabled = !SoundController.SharedController().isMute;
		soundGO.GetComponent<Toggle>().isOn = soundIsEnabled;
	}
	
	
	/// <summary>
	/// Toggles the sound.
	/// </summary>
	/// <param name="isEnabled">If set to <c>true</c> is enabled.</param>
	void toggleSound(bool isEnabled)
	{
		SoundController.toggleSound(isEnabled);
	}

}
