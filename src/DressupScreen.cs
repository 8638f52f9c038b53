using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dressup screen.
/// Shows the dress up components with animations, offers sharing a screenshot and shows interstitial ads.
/// </summary>
public class DressupScreen : MonoBehaviour 
{
	/// <summary>
	/// The tween animations.
	/// Tween animator to make the components appear one by one on the screen
	/// </summary>
	public UITweener[] tweenAnimations;
	/// <summary>
	/// The mainmenuscreen.
	/// </summary>
	MainMenuScreen mainmenuscreen;
	private GoogleMobileAds.Api.InterstitialAd interstitial;
	
	void Start()
	{
		// The main menu is looked up as a sibling under the same parent; if it is missing only a
		// message is printed and the field stays null.
		Transform mainmenu = this.gameObject.transform.parent.FindChild("MainMenuScreen");
		if(mainmenu)
		{
			mainmenuscreen = mainmenu.GetComponent<MainMenuScreen>();
		}else 
		{
		     print("Can't find Main Menu");	
		}
		
		// The interstitial is requested once per screen instance, so each new dress-up screen
		// loads its own ad.
		interstitial = new GoogleMobileAds.Api.InterstitialAd(AppConfig.Ad_interstitial);		
		
		// Create an empty ad request.
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	
	void OnEnable()
	{
				
	}
	
	void OnDisable()
	{
		
	}
	
	/// <summary>
	/// Instantiates the myself.
	/// loade itself from the resources and allign it to the center of the parent's canvas
	/// </summary>
	/// <returns>The myself.</returns>
	public static DressupScreen InstantiateMyself()
	{
		DressupScreen ds = Resources.Load<DressupScreen>("DressUpScreen");
		DressupScreen dsInstance = Instantiate(ds);
		RectTransform rt = dsInstance.GetComponent<RectTransform>();
		
		rt.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
		rt.localScale = Vector3.one;
		// The screen starts 1500 units to the right of the canvas centre, off screen, and its
		// tweens bring the components in.
		rt.anchoredPosition = new Vector2(1500, 0);
		dsInstance.ShowMyself();
		return dsInstance;
	}
	
	/// <summary>
	/// Shows the myself.
	/// Loads animation on itself and moves to the parent in the hierarchy
	/// </summary>
	public void ShowMyself()
	{
		transform.SetAsLastSibling();
		// The first tween starts after one second and each next one 0.3 seconds later, so with
		// four tweens the delays are 1.0, 1.3, 1.6 and 1.9.
		float delay = 1f;
		float delayMore = 0.3f;
		
		foreach (UITweener ut in tweenAnimations)
		{
			ut.delay = delay;
			ut.duration = 0.35f;
			ut.ResetAndPlayForward();
			delay += delayMore;
		}
		
		// After the loop the delay already points one step past the last tween, so the button
		// animators switch on once every item has begun appearing.
		Invoke("TurnOnButtonAnimations", delay);
	}
	
	/// <summary>
	/// Hides the myself after 2 seconds
	/// </summary>
	public void HideMyself()
	{
		// The two-second delay leaves time for the reverse tweens started by replay to play before
		// the object goes away.
		Destroy(gameObject, 2);
	}
	
	/// <summary>
	/// Raises the click home event.
	/// </summary>
	public void OnClickHome()
	{
		mainmenuscreen.ShowMySelf();
		// The close and failure handlers are attached only when an ad is shown; with no loaded ad
		// the screen hides at once.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
			interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
			interstitial.OnAdClosed += HandleOnAdClosed;
		}else {
			HideMyself();
		}
	}
	
	/// <summary>
	/// Raises the ad failed to load event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="args">Arguments.</param>
	public void HandleOnAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleFailedToReceiveAd event received with message: "
			+ args.Message);
		HideMyself();
	}
	
	/// <summary>
	/// Raises the ad closed event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="args">Arguments.</param>
	public void HandleOnAdClosed(object sender, System.EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosed event received");
		HideMyself();
	}

	/// <summary>
	/// Raises the click move forward event.
	/// </summary>
	public void OnClickMoveForward()
	{
		StartCoroutine(ShareScreenshot());
	}
	
	/// <summary>
	/// Shares the screenshot.
	/// Take the current screenshot, save it and share it through the Android share intent.
	/// </summary>
	/// <returns>The screenshot.</returns>
	public IEnumerator ShareScreenshot()
	{
	
	    // Pixels can only be read once the frame has finished rendering, so the capture waits for
	    // the end of the frame.
	    yield return new WaitForEndOfFrame();
    
	    var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true );
	    texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
	    texture.Apply();
	    byte[] data = texture.EncodeToPNG(); 
	    Destroy(texture);
	    // The file name carries the time down to the second, so two shares within the same second
	    // write to the same file.
	    string destination = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
	    System.IO.File.WriteAllBytes(destination, data);// save the image to a destination        
	    // The share intent uses Android classes, so it is skipped in the editor, where only the
	    // file is written.
	    if (!Application.isEditor)
	    	{ 			
	        	string shareMessage = "Body of message to be shared"; //text we want to appear when posting the image
	       		 string shareSubject = "Subject of message"; // these words will appear when sharing via some apps like email.
	
	       		 
	       		 AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
	       		 AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
	       		 intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
	       		 
	       		 AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
	       		 AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://"+destination);
	       		 
	       		 intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
	      		 intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareMessage);
	      		 intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), shareSubject);
	       		 intentObject.Call<AndroidJavaObject>("setType", "image/png");
	       		 
	       		 AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	       		 AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
	       		 
	       		 // finally call the Share Intent
	       		 currentActivity.Call("startActivity", intentObject);

		   		if (interstitial.IsLoaded()) {
					interstitial.Show();
				}
	    }
	}
	
	/// <summary>
	/// Raises the click replay event.
	/// Destroy it self with the animations if available, then initiate it self via script
	/// </summary>
	public void OnClickReplay()
	{
		TurnOffButtonAnimations();
		
		float delay = 1f;
		float delayMore = 0.3f;
		
		// Tweens are reversed from last to first, so components leave in the opposite order to the
		// one they arrived in.
		for (int i = tweenAnimations.Length - 1; i >=0; i--)
		{
			UITweener ut = tweenAnimations[i];
			ut.delay = delay;
			ut.duration = 0.35f;
			ut.PlayReverse();
			delay += delayMore;
		}
		
		HideMyself();
		
		// A fresh instance is created straight away while the old one is still fading out over its
		// two-second destroy delay.
		InstantiateMyself();
	}
	
	/// <summary>
	/// Turns the on button animations.
	/// </summary>
	public void TurnOnButtonAnimations()
	{
		foreach (UITweener ut in tweenAnimations)
		{
			// Only tween objects that also carry an Animator are switched; the rest are passed
			// over.
			Animator animator = ut.GetComponent<Animator>();
			if(animator)
			{
				animator.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Turns the off button animations.
	/// </summary>
	void TurnOffButtonAnimations()
	{
		foreach (UITweener ut in tweenAnimations)
		{
			Animator animator = ut.GetComponent<Animator>();
			if(animator)
			{
				animator.enabled = false;
			}
		}
	}
}
