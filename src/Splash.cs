/*
 * One second after start, loads the scene at build index SceneToLoad.
 */
using UnityEngine;

public class Splash : MonoBehaviour {

	public int SceneToLoad= 1;
	
	void Start () {
		Invoke ("GoToMenu", 1);
	}
	
	void GoToMenu()
	{
		Application.LoadLevel(SceneToLoad);
	}
}
