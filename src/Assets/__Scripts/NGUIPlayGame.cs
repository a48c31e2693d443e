/*
 * Starts a race with the selected car if it has been bought. It records the car's name and stamina
 * in PlayerPrefs, then loads scene index 1. Otherwise it shows a must-buy notice.
 */
using UnityEngine;

public class NGUIPlayGame : MonoBehaviour {

	public UI2DSprite selectedCarSprite;
	public UI2DSprite notificationHavetoBuyWindows;

	void OnClick(){

		// Checks only that the "_sold" key exists, not its value.
		bool haveSold = PlayerPrefs.HasKey(selectedCarSprite.sprite2D.name+"_sold");
		
		if(haveSold) {
			// Resets the time scale to normal before the scene loads.
			Time.timeScale = 1;

			float stamina = NGUISelectCar.Instance.getStaminaOfSeclectedCar();
			
			PlayerPrefs.SetString("last_play_index_car",selectedCarSprite.sprite2D.name);
			PlayerPrefs.SetFloat("last_play_stamina_car",stamina);
			
			Application.LoadLevel (1);
		} else {
			notificationHavetoBuyWindows.gameObject.SetActive(true);
		}
	}
}
