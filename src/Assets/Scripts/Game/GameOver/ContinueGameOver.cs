/*
 * On click, stops the game-over window's music, restores a time scale of 1 and loads scene index
 * 2.
 */
using UnityEngine;

public class ContinueGameOver : MonoBehaviour {
	public UISprite gameOverWindow;
	private AudioSource gameOverMusic;

	void OnClick () {
		gameOverMusic = gameOverWindow.gameObject.GetComponent<AudioSource>();
		gameOverMusic.Stop();
		Time.timeScale = 1;
		Application.LoadLevel(2);
	}
}
