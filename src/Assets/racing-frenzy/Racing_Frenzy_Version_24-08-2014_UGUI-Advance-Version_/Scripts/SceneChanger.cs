/*
 * On click, loads scene number nextSceneId and resets the time scale to normal speed.
 */
using UnityEngine;

public class SceneChanger : MonoBehaviour {
	public int nextSceneId;


	void OnClick () {
		Application.LoadLevel (nextSceneId);
		Time.timeScale = 1.0f;
	}
}
