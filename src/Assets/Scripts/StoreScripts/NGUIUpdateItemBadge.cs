/*
 * Copies the stored hp, magnetic and superspeed supply counts into three badge labels each time
 * updateItemBadge is called. A missing key shows as 0. Instance finds the scene component on first
 * access and caches it.
 */
using UnityEngine;

public class NGUIUpdateItemBadge : MonoBehaviour {
	public UILabel hpBadge;
	public UILabel magneticBadge;
	public UILabel superspeedBadge;

	private static NGUIUpdateItemBadge myInstance;
	public static NGUIUpdateItemBadge Instance
	{
		get
		{	
			if( myInstance ==null )
			{
				myInstance = FindObjectOfType(typeof(NGUIUpdateItemBadge)) as NGUIUpdateItemBadge;
			}
			return myInstance;
		}
	}
	
	public void updateItemBadge(){
		hpBadge.text = PlayerPrefs.GetInt("supply_hp").ToString();
		magneticBadge.text = PlayerPrefs.GetInt("supply_magnetic").ToString();
		superspeedBadge.text = PlayerPrefs.GetInt("supply_superspeed").ToString();
	}
}
