/*
 * Each click spends one saved supply. The PlayerPrefs count under supplyName is decremented, the
 * badge is updated and PowerUpGenerator applies the power-up. At zero the button is dimmed to 40%
 * alpha and clicks do nothing.
 */
using UnityEngine;

public class UsingSupplies : MonoBehaviour
{
	public UISprite supplyButton;
	public UILabel supplyBadge;
	public string supplyName;
	
	void Start ()
	{
		int supplyCount = PlayerPrefs.GetInt(supplyName);
		
		if(supplyCount == 0)
		{
			supplyButton.color  = new Color(1f, 1f, 1f, 0.4f);
		}
	}
	
	void OnClick()
	{
		int supplyCount = PlayerPrefs.GetInt(supplyName);
		
		if(supplyCount > 0)
		{
			supplyCount = supplyCount - 1;
			PlayerPrefs.SetInt(supplyName, supplyCount);

			if(supplyCount == 0)
			{
				supplyButton.color  = new Color(1f, 1f, 1f, 0.4f);
			}
			
			supplyBadge.text = supplyCount.ToString();
			
			PowerUpGenerator.Instance.createAndAppliedPowerUp(supplyName);
		}
	}
}
