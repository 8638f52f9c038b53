/*
 * Fades dirt off a dish as the player drags. Init picks a random plate or cup dirt sprite and
 * makes it fully opaque, and each OnDrag call lowers its alpha until it falls below zero. At that
 * point the wash counts as done: the face laughs, and the static onDishWashComplete fires, which
 * Score, Timer and DishWashingItem handle. Dragging has an effect only between
 * DishWashingController's start and end events.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dirt : MonoBehaviour {

	public Face face;
	public Constants.DishWashingItemType itemType;
	ParticleSystem particles;
	Image image;
	bool isDragActive;
	bool isPlayingGame;
	
	public Sprite[] plateDirts;
	public Sprite[] cupDirts;
	
	public delegate void OnDishWashComplete();
	public static event OnDishWashComplete onDishWashComplete;
	
	void Awake () {
		image = GetComponent<Image>();
		// Needs a child named Particles with a ParticleSystem; the effect stays hidden until a
		// drag begins.
		particles = transform.FindChild("Particles").GetComponent<ParticleSystem>();
		particles.gameObject.SetActive(false);
	}
	
	void OnEnable()
	{
		DishWashingController.onGameStart += DishWashingController_onGameStart;
		DishWashingController.onGameEnd += DishWashingController_onGameEnd;
	}
	
	void OnDisable()
	{
		DishWashingController.onGameStart -= DishWashingController_onGameStart;
		DishWashingController.onGameEnd -= DishWashingController_onGameEnd;
	}
	
	void DishWashingController_onGameStart()
	{
		isPlayingGame = true;
	}
	
	void DishWashingController_onGameEnd()
	{
		isPlayingGame = false;
	}
	
	public void Init(Constants.DishWashingItemType itemType)
	{
		this.itemType = itemType;
		image.sprite = getRandomDirtSprite();
		Color color = image.color;
		color.a = 1;
		image.color = color;
		image.SetNativeSize();
		// The sprite is set to its native size first, then both sides are scaled by the screen
		// ratio so the dirt keeps pace with the dish.
		image.rectTransform.sizeDelta = Constants.getAdjustedScreenRect(image.rectTransform.sizeDelta);
		isDragActive = true;
		face.OnInit();
	}
	
	Sprite getRandomDirtSprite()
	{
		Sprite[] dirts = plateDirts;
		
		if(itemType == Constants.DishWashingItemType.CUP)
		{
			dirts = cupDirts;
		}
		
		// The upper bound is exclusive, so the index runs from 0 to Length - 1; the chosen array
		// needs at least one sprite.
		int random = Random.Range(0, dirts.Length);
		return dirts[random];
	}
	
	public void OnDrag()
	{
		if(isDragActive && isPlayingGame)
		{
			Color color = image.color;
			// Alpha drops by 0.3 per second, so from 1 it takes a little over 3.3 seconds of
			// per-frame drag calls to go below 0.
			color.a -= 0.3f * Time.deltaTime;
			image.color = color;
			if(color.a < 0)
			{
				particles.gameObject.SetActive(false);
				face.OnDishWashingComplete();
				// Clearing this stops later fading, face changes and scrub sounds until the next
				// Init.
				isDragActive = false;
			
				if(onDishWashComplete != null)
				{
					onDishWashComplete();
				}
				
				SoundController.PlayCleanAndApplauseFX(1);
			}
			else 
			{
				particles.gameObject.SetActive(true);
			}	
		}
	}
	
	public void BeginDrag()
	{
		particles.gameObject.SetActive(true);
		if(isDragActive)
		{
			face.OnDragBegin();
		}
		
		InvokeRepeating("PlayChunChunSound", 0.1f, 1.25f);
	}
	
	public void EndDrag()
	{
		particles.gameObject.SetActive(false);
		if(isDragActive)
		{
			face.OnDragEnd();
		}
		
		CancelInvoke("PlayChunChunSound");
	}
	
	void PlayChunChunSound()
	{
		if(isDragActive)
		SoundController.PlayChunChunFX(1);
	}
}
