/*
 * Moves the dish up onto the screen for washing and then off it again. Init picks a plate or cup,
 * its sprite and its matching dirt; AnimateInScreen raises the dish, and AnimateOutScreen sends it
 * off the top. After a completed wash, a new dish comes in once OnAnimateOutScreen runs. At game
 * end the dish leaves and fades without a replacement. The AnimatingInAgain flag carries that
 * choice between the two steps.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent (typeof (Image))]
public class DishWashingItem : MonoBehaviour 
{
	public Constants.DishWashingItemType itemType;
	Image image;
	public TweenPosition tweenPositionIn;
	public TweenPosition tweenPositionOut;
	public Dirt dirt;
	public float delayBetweenAnimationSwitch = 0.1f;
	
	public Sprite[] plateSprites;
	public Sprite[] cupSprites;
	
	public delegate void OnAnimatingIn();
	public static event OnAnimatingIn onAnimatingIn;
	bool AnimatingInAgain = true;
	
	// Use this for initialization
	void Awake () 
	{
		image = GetComponent<Image>();
	}
	
	void OnEnable()
	{
		Dirt.onDishWashComplete += Dirt_onDishWashComplete;
		DishWashingController.onGameEnd += DishWashingController_onGameEnd;
	}
	
	void OnDisable()
	{
		Dirt.onDishWashComplete -= Dirt_onDishWashComplete;
		DishWashingController.onGameEnd -= DishWashingController_onGameEnd;		
	}
	
	void Dirt_onDishWashComplete ()
	{
		AnimatingInAgain = true;
		AnimateOutScreen();
	}
	
	void DishWashingController_onGameEnd ()
	{
		AnimatingInAgain = false;
		AnimateOutScreen();
		TweenAlpha.Begin(gameObject, 1.5f, 0);
	}
		
	public void Init()
	{
		itemType = getRandomDishWashingItemType();
		image.sprite = getRandomDishWashingItemSprite();
		dirt.Init(itemType);
	}
	
	public IEnumerator AnimateInScreen()
	{
		yield return new WaitForSeconds(delayBetweenAnimationSwitch);
		
		Vector2 toPosition = tweenPositionIn.to;
		// The target height scales with the screen ratio. For 1080 wide by 1920 tall, the ratio is
		// 1.7778 / 1.6667 ≈ 1.067, so the dish stops near y 843.
		toPosition.y = 790 * Constants.getAdjustedScreenRatio();
		tweenPositionIn.to = toPosition;
		
		Vector2 fromPosition = tweenPositionIn.from;
		fromPosition.y = -700;
		tweenPositionIn.from = fromPosition;		
	
		tweenPositionIn.ResetAndPlayForward();
		
		// Raising this resumes Timer, which paused when the last wash completed.
		if(onAnimatingIn != null)
		{
			onAnimatingIn();
		}
		
		SoundController.PlayFX(SoundController.SharedController().AppearFromWaterSound);
	}
	
	public void AnimateOutScreen()
	{
		Vector2 toPosition = tweenPositionOut.to;
		toPosition.y = 1700;
		tweenPositionOut.to = toPosition;
		
		
		// The exit starts from the entry target as it is.
		Vector2 fromPosition = tweenPositionIn.to;
		tweenPositionOut.from = fromPosition;		
	
		tweenPositionOut.ResetAndPlayForward();
	}
	
	public void OnAnimateOutScreen()
	{
		// Puts the dish back below the screen, at the same y the entry tween starts from.
		transform.localPosition = new Vector3(0,-700,0);
		
		if(AnimatingInAgain)
		{
			Init();
			StartCoroutine(AnimateInScreen());
			
			// Cleared so that the next exit brings in a new dish only after another completed
			// wash.
			AnimatingInAgain = false;
		}
	}
	
	
	Constants.DishWashingItemType getRandomDishWashingItemType()
	{
		int random = Random.Range(0, Constants.TOTAL_DISH_WASHING_ITEM_TYPES);
		// The upper bound is exclusive, so with two types 0 gives PLATE and 1 gives CUP, each
		// about half the time.
		return random == 0 ? Constants.DishWashingItemType.PLATE : Constants.DishWashingItemType.CUP;
	}
		
	Sprite getRandomDishWashingItemSprite()
	{
		Sprite[] items = plateSprites;
		
		if(itemType == Constants.DishWashingItemType.CUP)
		{
			items = cupSprites;
		}
		
		int random = Random.Range(0, items.Length);
		return items[random];
	}
}
