/*
 * The in-game copy of the badge updater writes the stored hp, magnetic and superspeed supply
 * counts into its own three labels. A missing prefs key shows as 0. Instance looks up the
 * component in the scene once and then reuses it.
 */
using UnityEngine;

public class NGUIUpdateItemBadgeInGame : MonoBehaviour {
	public UILabel hpBadge;
	public UILabel magneticBadge;
	public UILabel superspeedBadge;

	private static NGUIUpdateItemBadgeInGame myInstance;
	public static NGUIUpdateItemBadgeInGame Instance
	{
		get
		{	
			if( myInstance ==null )
			{
				myInstance = FindObjectOfType(typeof(NGUIUpdateItemBadgeInGame)) as NGUIUpdateItemBadgeInGame;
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
