/*
 * Handles the shop buttons. Which purchase a click makes depends on the name of the object the
 * script is on: a car, or one of three supply items. Coins are read from PlayerPrefs, spent by a
 * coroutine that counts the on-screen total down, and saved back at the end. Ownership and supply
 * counts are also kept in PlayerPrefs, and the item badges are refreshed after every click.
 */
using UnityEngine;
using System.Collections;

public class NGUIBuyCar : MonoBehaviour {

	public UILabel selectedCarPrice;
	public UI2DSprite selectedCar_Sprite;
	public UI2DSprite notificationWindows;
	public UILabel playerCoinIndicator;

	private int carPrice;
	private int playerCoin;

	// Use this for initialization
	void Start () {
		// Every supply starts at 2 the first time the shop runs.
		if (!PlayerPrefs.HasKey("supply_hp")) {
			PlayerPrefs.SetInt("supply_hp", 2);
		}

		if (!PlayerPrefs.HasKey("supply_superspeed")) {
			PlayerPrefs.SetInt("supply_superspeed", 2);
		}

		if (!PlayerPrefs.HasKey("supply_magnetic")) {
			PlayerPrefs.SetInt("supply_magnetic", 2);
		}

		NGUIUpdateItemBadge.Instance.updateItemBadge();
	}

	void OnClick(){

		playerCoin = PlayerPrefs.GetInt ("player_coin");

		if (this.gameObject.name=="BuyCar") {

			//change format to interger
			int index = selectedCarPrice.text.IndexOf(',');

			if(index==-1) {
				carPrice = int.Parse(selectedCarPrice.text, System.Globalization.NumberStyles.AllowThousands);
			} else {
				// Removes only the first comma: "1,500" becomes "1500", which parses to 1500.
				string output = selectedCarPrice.text.Remove(index,1);

				carPrice = int.Parse(output);
			}

			if(playerCoin>=carPrice) {
				audio.Play();
				// Ownership is stored under the car sprite's name plus "_sold"; the play button
				// checks this key.
				PlayerPrefs.SetInt(selectedCar_Sprite.sprite2D.name+"_sold",1);
				selectedCarPrice.text = "ready to use";
				// The coins are saved only when the coroutine finishes, not here.
				StartCoroutine( playerCoinDecrease(carPrice,1) );
			} else {
				notificationWindows.gameObject.SetActive(true);
			}

		} else if (this.gameObject.name=="Store - HP") {

			if(playerCoin>=100) {
				audio.Play();
				int tempHP = PlayerPrefs.GetInt("supply_hp");

				tempHP = tempHP + 1;
				// Supply counts stop at 9; when the count is already 9, nothing is saved and no
				// coins are taken, though the sound has played.
				if (tempHP<=9) {
					PlayerPrefs.SetInt("supply_hp",tempHP);
					StartCoroutine( playerCoinDecrease(100,2) );
				}
			} else {
				notificationWindows.gameObject.SetActive(true);
			}

		} else if (this.gameObject.name=="Store - Super Speed") {

			if(playerCoin>=130) {
				audio.Play();
				int temp = PlayerPrefs.GetInt("supply_superspeed");

				temp = temp + 1;
				if (temp<=9) {
					PlayerPrefs.SetInt("supply_superspeed",temp);
					StartCoroutine( playerCoinDecrease(130,2) );
				}
			} else {
				notificationWindows.gameObject.SetActive(true);
			}

		} else if (this.gameObject.name=="Store - Magnetic") {

			if(playerCoin>=150) {
				audio.Play();
				int temp = PlayerPrefs.GetInt("supply_magnetic");
				
				temp = temp + 1;
				if (temp<=9) {
					PlayerPrefs.SetInt("supply_magnetic",temp);
					StartCoroutine( playerCoinDecrease(150,2) );
				}
			} else {
				notificationWindows.gameObject.SetActive(true);
			}
			
		}

		NGUIUpdateItemBadge.Instance.updateItemBadge();
	}

	/// <summary>
	/// Takes coins off in steps set by the price: 10 below 200, 50 below 1000, 100 below 10000, and
	/// 1000 below 60000. For example, 130 takes 13 steps of 10, and 1500 takes 15 steps of 100.
	/// Each step waits 0.01 s and makes the label font a size smaller or larger.
	/// </summary>
	private IEnumerator playerCoinDecrease(int buyingPrice,int buywhat=0) {
		
		int thisDecrease = 0;
		
		while (true) {
			
			if(buyingPrice < 200) {
				playerCoin = playerCoin-10;
				thisDecrease = thisDecrease+10;
			} else if(buyingPrice < 1000) {
				playerCoin = playerCoin-50;
				thisDecrease = thisDecrease+50;
			} else if(buyingPrice < 10000) {
				playerCoin = playerCoin-100;
				thisDecrease = thisDecrease+100;
			} else if(buyingPrice < 60000) {
				playerCoin = playerCoin-1000;
				thisDecrease = thisDecrease+1000;
			}

			playerCoinIndicator.text = playerCoin.ToString("#,0");
			 
			if(playerCoinIndicator.fontSize>18) {
				playerCoinIndicator.fontSize=playerCoinIndicator.fontSize-1; 
			} else {
				playerCoinIndicator.fontSize=playerCoinIndicator.fontSize+1;
			}
			
			yield return new WaitForSeconds (0.01f);

			// Stops only when the amount taken off equals the price exactly; then it restores font
			// size 15 and saves the new coin total.
			if(thisDecrease==buyingPrice) {
				playerCoinIndicator.fontSize = 15;
				PlayerPrefs.SetInt ("player_coin", playerCoin);

				break;
			}
		}

		if (buywhat==1) {
			// A buywhat of 1 (a car purchase) hides the button the script is on once the payment
			// ends.
			this.gameObject.SetActive(false);
		}
	}
}
