using UnityEngine;

/// <summary>
/// Main menu screen.
/// This class will control all the button touches on the Main menu, it will play the sound and initiate the Dress up scene.
/// </summary>
public class MainMenuScreen : MonoBehaviour {

	/// <summary>
	/// The childs for the main menu.
	/// The child elements of the main menu's root object.
	/// </summary>
	public Transform[] childs;
	/// <summary>
	/// The lock touch.
	/// </summary>
	bool lockTouch;

	GoogleMobileAds.Api.BannerView bannerView;
	
	/// <summary>
	/// Buttons are animated in and the top banner is requested once, when the menu first starts.
	/// </summary>
	void Start()
	{
		TweenChildren();
		RequestBanner();
	}
	
	void OnEnable()
	{

	}

	private void RequestBanner()
	{
		bannerView = new GoogleMobileAds.Api.BannerView(AppConfig.Ad_banner, GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Top);
		// Create an empty ad request.
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);
	}
	
	/// <summary>
	/// Raises the click play event.
	/// Initiate the instance of Dress up screen
	/// </summary>
	public void OnClickPlay()
	{
		// Both branches play the tap, hide the menu and open a dress-up screen, so the lock flag
		// does not block repeated taps.
		if(!lockTouch)
		{
			lockTouch = true;
			SoundController.PlayTapFX();
			HideMyself();
			DressupScreen.InstantiateMyself();
		}else 
		{
			SoundController.PlayTapFX();
			HideMyself();
			DressupScreen.InstantiateMyself();
		}
	}

	public void OnClickMoreGames()
	{
		SoundController.PlayFX(SoundController.SharedController().MoreFunSound);
		if(Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL(AppConfig.MoreAppURL);
		}else 
		{
			Application.OpenURL(AppConfig.MoreAppURL);
		}
	}

	public void OnClickFeedback()
	{
		SoundController.PlayFX(SoundController.SharedController().LoveYouSound);
		if(Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + AppConfig.AppPackageName);
		}else 
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + AppConfig.AppPackageName);
		}
	}

	public void OnClickPolicy()
	{
		SoundController.PlayFX(SoundController.SharedController().MoreFunSound);
		if(Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL(AppConfig.PrivacyURL);
		}else 
		{
			Application.OpenURL(AppConfig.PrivacyURL);
		}
	}
	
	
	/// <summary>
	/// Raises the click quit event.
	/// Quit the game.
	/// </summary>
	public void OnClickQuit()
	{
		if(!lockTouch)
		{
			lockTouch = true;
			SoundController.PlayTapFX();
			Application.Quit();
		}else 
		{
			SoundController.PlayTapFX();
			Application.Quit();
		}
	}
	
	/// <summary>
	/// Shows myself.
	/// Bring itself to the front and re initiate the tween animations
	/// </summary>
	public void ShowMySelf()
	{
		lockTouch = false;
		TurnOffButtonAnimations();
		transform.SetAsLastSibling();
		// The menu needs a TweenPosition on its own object; without one this call throws.
		GetComponent<TweenPosition>().ResetAndPlayForward();
		TweenChildren();
	}
	
	/// <summary>
	/// Tweens the children.
	/// Loads the delays in the scaling animation of the button items.
	/// </summary>
	public void TweenChildren()
	{
		// Button scale tweens start after one second and are staggered by 0.3 seconds each,
		// matching the dress-up screen timing.
		float delay = 1f;
		float delayMore = 0.3f;
		foreach (Transform t in childs)
		{	
			TweenScale ts = t.GetComponent<TweenScale>();
			ts.delay = delay;
			ts.duration = 0.35f;
			
			ts.ResetAndPlayForward();
			
			delay += delayMore;
			 
		}
	}

	/// <summary>
	/// Turns the on button animations.
	/// Get animator components and Enable them, so that the animation should work properly
	/// </summary>
	public void TurnOnButtonAnimations()
	{
		foreach (Transform t in childs)
		{
			Animator animator = t.GetComponent<Animator>();
			if(animator)
			{
				animator.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Turns the off button animations.
	/// disable all animations on the childs of the Main menu
	/// </summary>
	void TurnOffButtonAnimations()
	{
		foreach (Transform t in childs)
		{
			Animator animator = t.GetComponent<Animator>();
			if(animator)
			{
				animator.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Hides the myself.
	/// </summary>
	public void HideMyself()
	{
		// Hiding only moves the menu to the back of the sibling order, so it stays active behind
		// the screen in front.
		transform.SetAsFirstSibling();
		TurnOffButtonAnimations();
	}
	
	void OnDestroy()
	{
		// The banner is created in Start, so this relies on Start having run before the object is
		// destroyed.
		bannerView.Destroy();
	}

	void OnDisable()
	{
		bannerView.Hide();
	}
}
