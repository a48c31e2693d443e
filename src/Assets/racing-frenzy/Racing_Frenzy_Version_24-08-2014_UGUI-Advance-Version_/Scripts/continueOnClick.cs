/*
 * Resumes on click: it shows all camera layers, hides the instruction window, swaps the play
 * button for the pause button and restores time scale 1.
 */
using UnityEngine;

public class continueOnClick : MonoBehaviour {

	public GameObject pauseButton;
	public GameObject playButton;
	public UISprite windowInstruction;

	public Camera MainCamara;
	
	void OnClick () {
		
		MainCamara.cullingMask = -1;

		windowInstruction.gameObject.SetActive(false);

		playButton.SetActive(false);
		pauseButton.SetActive(true);

		Time.timeScale = 1.0f;
	}
}
