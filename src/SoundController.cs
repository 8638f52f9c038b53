using UnityEngine;

/// <summary>
/// Sound controller.
/// Plays the sound effects through one AudioSource that is kept across scene loads, and keeps the player's mute choice.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class SoundController : MonoBehaviour {

	public AudioClip TapSound;
	public AudioClip ChunChunSound;
	public AudioClip CleanSound;
	public AudioClip ApplauseSound;
	public AudioClip AppearFromWaterSound;
	public AudioClip MoreFunSound;
	public AudioClip LoveYouSound;
	/// <summary>
	/// If the player has switched the sound off; loaded from and saved to the player prefs.
	/// </summary>
	public bool isMute;
	static SoundController sharedController;
	AudioSource audioSource;
	
	const string PREFS_IS_MUTE = "PREFS_IS_MUTE";
	
	void Awake()
	{
		// Every scene holds a sound controller; the first one is kept across scene loads and the
		// later ones remove themselves.
		if(sharedController && sharedController != this)
		{
			Destroy(gameObject);
			return;
		}
		sharedController = this;
		DontDestroyOnLoad(gameObject);
		audioSource = GetComponent<AudioSource>();
		isMute = PlayerPrefs.GetInt(PREFS_IS_MUTE, 0) == 1;
	}
	
	public static SoundController SharedController()
	{
		return sharedController;
	}
	
	public static void PlayFX(AudioClip clip)
	{
		PlayFX(clip, 1);
	}
	
	static void PlayFX(AudioClip clip, float volume)
	{
		if(!sharedController.isMute)
		{
			sharedController.audioSource.PlayOneShot(clip, volume);
		}
	}
	
	public static void PlayTapFX()
	{
		PlayFX(sharedController.TapSound);
	}
	
	public static void PlayChunChunFX(float volume)
	{
		PlayFX(sharedController.ChunChunSound, volume);
	}
	
	public static void PlayApplauseFX(float volume)
	{
		PlayFX(sharedController.ApplauseSound, volume);
	}
	
	/// <summary>
	/// Plays the clean sound, then the applause.
	/// </summary>
	public static void PlayCleanAndApplauseFX(float volume)
	{
		PlayFX(sharedController.CleanSound, volume);
		PlayFX(sharedController.ApplauseSound, volume);
	}
	
	/// <summary>
	/// Switches the sound on or off and saves the choice.
	/// </summary>
	public static void toggleSound(bool isEnabled)
	{
		sharedController.isMute = !isEnabled;
		PlayerPrefs.SetInt(PREFS_IS_MUTE, isEnabled ? 0 : 1);
	}
}
