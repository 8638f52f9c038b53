/*
 * Swaps the face sprite by washing stage: weeping after Init, happy when a drag begins, smiling
 * when it ends, and laughing once the dish is clean.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (Image))]
public class Face : MonoBehaviour 
{
	public Sprite happyFace;
	public Sprite smilingFace;
	public Sprite weepingFace;
	public Sprite laughingFace;
	Image image;

	// Use this for initialization
	void Awake () {
		image = GetComponent<Image>();
	}
	
	public void OnInit()
	{
		image.sprite = weepingFace;
	}
	
	public void OnDragBegin()
	{
		image.sprite = happyFace;
	}
	
	public void OnDragEnd()
	{
		image.sprite = smilingFace;
	}
	
	public void OnDishWashingComplete()
	{
		image.sprite = laughingFace;
	}
}
