/*
 * On click, the object named Exit_Yes quits the application and the one named Exit_No hides the
 * exit window.
 */
using UnityEngine;

public class gameexit : MonoBehaviour {

	public UI2DSprite exitWindow;

	void OnClick () {
	
		if (name == "Exit_Yes") {
			Application.Quit ();
		} else if (name == "Exit_No") {
			exitWindow.gameObject.SetActive(false);
		}
	}
}
