/*
 * Pauses and resumes play, and one component serves both icons: the GameObject's name decides what
 * a click does. Pausing narrows the camera culling mask, shows the instructions, swaps the icons
 * and sets timeScale to 0. Resuming restores every layer (-1) and timeScale 1. A first run,
 * detected by a missing prefs key, starts paused.
 */
using UnityEngine;

public class PauseAndPlayManager : MonoBehaviour {		
    public GameObject pauseButton;
    public GameObject playButton;
    public UISprite windowInstruction;
	public Camera MainCamara;
    
    void Start () {
        if (!PlayerPrefs.HasKey("first_time_play")) {            
			PlayerPrefs.SetInt("first_time_play", 1);
            MainCamara.cullingMask = -15361;
            windowInstruction.gameObject.SetActive(true);
            playButton.SetActive(true);
            pauseButton.SetActive(false);
            Time.timeScale = 0;
        }
    }
      
    void Update() {
       
    }
	 
    void OnClick() {
        if (gameObject.name == "Pause-Icon") {
            MainCamara.cullingMask = -15361;
            windowInstruction.gameObject.SetActive(true);
            playButton.SetActive(true);
            pauseButton.SetActive(false);
            Time.timeScale = 0;
        }

        // The name is checked after pausing, so each icon name triggers only its own branch.
        if (gameObject.name == "Play-Icon") {
			MainCamara.cullingMask = - 1 ;
            windowInstruction.gameObject.SetActive(false);
            playButton.SetActive(false);
            pauseButton.SetActive(true);
            Time.timeScale = 1;
        }

    }
}
