/*
 * Runs the car selection screen. Start writes default player prefs, shows coin and score, loads
 * the car sprites from Resources, and fills the price, stamina and hp reduce step tables by sprite
 * name. selectorLeft and selectorRight move carIndex inside the sprite array and start changeCar
 * only when the index actually changes. changeCar shows the car, its price or ownership, and
 * animates the stamina bar from the previous car's value to the new one. Instance finds the scene
 * component on first use and caches it.
 */
using UnityEngine;
using System.Collections;

public class NGUISelectCar : MonoBehaviour {
	public UIProgressBar selectedCar_Stamina;
	public UI2DSprite selectedCar_Sprite;
	public UILabel selectedCar_Price;
	public UIButton selectedCar_BuyButton;
	public UILabel playerCoin;
	public UILabel playerScore;
	public UI2DSprite exitWindow;
	private Sprite[] cars_sprite;
	private int[] cars_price = new int[9];
	private float[] cars_stamina = new float[9];
	private float[] cars_hp_reduce_step = new float[9];
	private int carIndex;
	private int carLastIndex;
	private float staminaCounting = 0.3f;
	
	private static NGUISelectCar myInstance;
	public static NGUISelectCar Instance
	{
		get
		{	
			// If no such component is in the scene, this stays null and the next access searches
			// again.
			if( myInstance ==null )
			{
				myInstance = FindObjectOfType(typeof(NGUISelectCar)) as NGUISelectCar;
			}
			return myInstance;
		}
	}
	
	void Start(){	
		// This is read before the default is written, so on a first run it is empty, matches no
		// sprite, and carIndex stays 0.
		string lastPlayCar = PlayerPrefs.GetString("last_play_index_car");
		if(string.IsNullOrEmpty(lastPlayCar)){
			PlayerPrefs.SetString("last_play_index_car", "car_01");
		}
			
		if(!PlayerPrefs.HasKey("player_coin")){
			PlayerPrefs.SetInt("player_coin", 800);
		}
		
		if(!PlayerPrefs.HasKey("car_01_sold")){
			PlayerPrefs.SetInt("car_01_sold", 1);
		}
		
		if(!PlayerPrefs.HasKey("player_score")){
			PlayerPrefs.SetInt("player_score", 0);
		}
	
		// "#,0" groups thousands, so 800 shows as "800" and 12500 as "12,500".
		playerCoin.text = PlayerPrefs.GetInt("player_coin").ToString("#,0");
		// "#,#" would turn zero into an empty string, so zero gets a literal "0".
		if(PlayerPrefs.GetInt("player_score") == 0){
            playerScore.text = "0";
        }else{
			playerScore.text = PlayerPrefs.GetInt("player_score").ToString("#,#");
        }
		
		cars_sprite = Resources.LoadAll<Sprite>("Cars/");
		int counterIndex = 0;
		int price = 0;
		float stamina = 0f;
		float hpReduceStep = 0f;
		foreach ( Sprite s in cars_sprite ) {
			if(lastPlayCar == s.name){
				carIndex = counterIndex;
			}
			
			if(s.name == "car_01"){
				price = 500;
				stamina = 0.2f;
				hpReduceStep = (1/3f);    
			}
			else if(s.name == "car_02"){
				price = 1000;
				stamina = 0.35f;
				hpReduceStep = 0.25f;    
			}
			else if(s.name == "car_03"){
				price = 1800;
				stamina = 0.5f;
				hpReduceStep = 0.2f;    
			}
			else if(s.name == "car_04"){
				price = 2700;
				stamina = 0.58f;  
				hpReduceStep = 0.125f;
			}
			else if(s.name == "car_05"){
				price = 3500;
				stamina = 0.65f; 
				hpReduceStep = 0.1f;
			}
			else if(s.name == "car_06"){
				price = 5000;
				stamina = 0.7f; 
				hpReduceStep = (1/11f);
			}
			else if(s.name == "car_07"){
				price = 11000;
				stamina = 0.8f; 
				hpReduceStep = (1/12f);
			}
			else if(s.name == "car_08"){
				price = 22000;
				stamina = 0.85f; 
				hpReduceStep = (1/14f);
			}
			else if(s.name == "car_09"){
				price = 50000;
				stamina = 1.0f; 
				hpReduceStep = (1/15f);
			}
			// These tables share their indexing with cars_sprite, so one carIndex selects the
			// matching sprite, price, stamina and hp step. Each table holds nine entries.
			cars_price[counterIndex] = price;
			cars_stamina[counterIndex] = stamina;
			cars_hp_reduce_step[counterIndex] = hpReduceStep;
			counterIndex++;
		}
		
		StartCoroutine(changeCar());
    }
	
	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)) {
			exitWindow.gameObject.SetActive(true);
		}
	}
	
	public void selectorLeft(){
		carLastIndex = carIndex;
		carIndex--;
		// At the first car the index is clamped and nothing is redrawn, but carLastIndex is still
		// updated.
		if(carIndex < 0){
			carIndex = 0;
		}else{
			StartCoroutine(changeCar());
		}
	}
	
	public void selectorRight(){
		carLastIndex = carIndex;
		carIndex++;
		if(carIndex > cars_sprite.Length - 1){
			carIndex = cars_sprite.Length-1;
		}else{
			StartCoroutine(changeCar());
		}
	}
	
	public float getStaminaOfSeclectedCar(){
		// Returns the hp reduce step, for example 1/3 for car_01 and 1/15 for car_09.
		return cars_hp_reduce_step[carIndex];
	}
	
	private IEnumerator changeCar(){
		// put sprite for selected car
		selectedCar_Sprite.sprite2D = cars_sprite[carIndex];
		
		// put car stamina
		selectedCar_Stamina.value = cars_stamina[carLastIndex];
	
		// put car price
		selectedCar_Price.text = cars_price[carIndex].ToString("#,#");
		// Ownership depends only on whether the "_sold" key exists, not on its value. Start seeds
		// car_01.
		bool is_sold = PlayerPrefs.HasKey (cars_sprite[carIndex].name + "_sold");
		if(is_sold)
		{
			selectedCar_BuyButton.gameObject.SetActive(false);	
			selectedCar_Price.text = "Ready to Use";
		}else{
			selectedCar_BuyButton.gameObject.SetActive(true);
		}
		
		
		staminaCounting = cars_stamina[carLastIndex];
		audio.Play();
		// Moves 0.01 per pass toward the target and stops once it passes it. For example, going
		// from 0.2 to 0.35 takes about 15 passes.
		while(true){
			if(cars_stamina[carLastIndex] < cars_stamina[carIndex]){
				staminaCounting += 0.01f;
				if(staminaCounting > cars_stamina[carIndex]){
					break;
				}
			}else{
				staminaCounting -=0.01f;
				if(staminaCounting < cars_stamina[carIndex]){
					break;
				}
			}
			
			selectedCar_Stamina.value = staminaCounting;
			
			// Each pass waits at least 5 ms of scaled game time.
			yield return new WaitForSeconds(0.005f);//waits 5 milliseconds	
		}
		
		// Snaps the bar to the exact value, because the loop stops just past the target.
		selectedCar_Stamina.value = cars_stamina[carIndex];
		audio.Stop();
    }
}
