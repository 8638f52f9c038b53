using UnityEngine;

/// <summary>
/// Constants
/// Contains all constants used through out the game. Single reference for all if required.
/// </summary>
public static class Constants
{
	/// <summary>
	/// Gets the adjusted screen ratio.
	/// </summary>
	/// <returns>The adjusted screen ratio.</returns>
	public static float getAdjustedScreenRatio ()
	{
		// The reference shape is height over width of 10 to 6; a 1920 by 1080 screen gives about
		// 1.78 / 1.667, a scale of roughly 1.07.
		float constAspect = 10.0f / 6.0f;
		float currentRatio = (float)Screen.height / (float)Screen.width;
		return currentRatio / constAspect;
	}
	
	public static Vector2 getAdjustedScreenRect(Vector2 rect)
	{
		float screenRatio = Constants.getAdjustedScreenRatio();
		rect.x *= screenRatio;
		rect.y *= screenRatio;
		return rect;
	}
	
	public const int TOTAL_DRESSUP_ITEM_TYPES = 5;
	public const int TOTAL_DISH_WASHING_ITEM_TYPES = 2;
	public const int DISHWASHING_GAME_TIME = 40;
	public const int DISHES_TO_UNLOCK_ITEM = 10;
	
	public enum DressUpItemType{
		DRESS,
		EYES,
		GLASSES,
		HAIRS,
		SHOES
	}
	
	/// <summary>
	/// These arrays are indexed by DressUpItemType, so each must keep five entries in the enum's
	/// order.
	/// </summary>
	public static int[] DRESSUP_ITEM_IMAGE_HEIGHTS = {316, 60, 60, 282, 159};
	public static int[] DRESSUP_ITEM_TOTAL_IMAGES = { 10, 6, 3, 7, 9};
	public static int[] GRID_SPACING = { 0, 40, 80, 5, 10};
	public static float[] GRID_ITEM_LOCK_SCALE = {0.9f, 0.5f, 0.5f, 0.5f , 0.5f};
	
	public static int[] selectedDressUpImageIndices = new int[TOTAL_DRESSUP_ITEM_TYPES];
	
	public enum DishWashingItemType{
		PLATE,
		CUP
	}
	
	/// <summary>
	/// These arrays are indexed by DishWashingItemType, with plates first and cups second.
	/// </summary>
	public static int[] DISHWASHING_ITEM_TOTAL_IMAGES = {5, 3};
	public static int[] DISHWASHING_ITEM_TOTAL_DIRT_IMAGES = {3, 3};

}
