/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class uGUITools : MonoBehaviour {

	
}
