/*
 * Swaps MainCamera's culling mask when a 2D trigger is entered and restores all layers (-1) on
 * exit.
 */
using UnityEngine;

public class culingMaskArea : MonoBehaviour {

	public Camera MainCamera;

	void OnTriggerEnter2D(){
		MainCamera.cullingMask = -15361;
	}

	void OnTriggerExit2D(){
		MainCamera.cullingMask = -1;
		//-1
	}
}
