/*
 * Closes the notification window when this button is clicked.
 */
using UnityEngine;

public class NGUINotifyButton : MonoBehaviour {

	public UI2DSprite notificationWindows;

	void OnClick(){
		notificationWindows.gameObject.SetActive(false);
	}
}
